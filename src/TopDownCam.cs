/*
 * Follow camera that, on each physics step, moves a moveSpeed × deltaTime fraction of the way
 * toward the target plus its offset; at 2 and 0.02 it closes 4% of the gap per step.
 */
using UnityEngine;

public class TopDownCam : MonoBehaviour {

	public Transform followTarget;
	public Vector3 targetOffset;

	Transform myTransform;

	public float moveSpeed = 2f;

	// Use this for initialization
	void Start () {
		myTransform = transform;
	}
	
	void FixedUpdate () {

		myTransform.position = Vector3.Lerp(myTransform.position, followTarget.position + targetOffset, moveSpeed * Time.deltaTime);	
	}
}
