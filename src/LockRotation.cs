using UnityEngine;

public class LockRotation : MonoBehaviour {

	public Vector3 LockAxis;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		Vector3 euler = transform.eulerAngles;
		// Each axis is multiplied by LockAxis, so 0 pins that angle to zero and 1 keeps it.
		transform.eulerAngles = new Vector3 (euler.x * LockAxis.x, euler.y * LockAxis.y, euler.z * LockAxis.z);
	}
}
