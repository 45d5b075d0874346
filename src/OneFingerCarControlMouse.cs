using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using RGSK;
using UnityEngine.UI.Extensions;
using ControlFreak2;

/// <summary>
/// One finger car control (SINGLE TOUCH).
/// </summary>
public class OneFingerCarControlMouse : MonoBehaviour {

	#region OneFingerSteeringVariables

	[Tooltip("Car Game Object")]
	public GameObject Car;
	public Transform refCar2Dpos;
	Transform pivot;
	//If the player is touching the screen
	private bool holding;
	//How long the player have hold the finger in the screen
	private float holdTime;

	//Car Controller component
	Car_Controller CarControl;

	[Tooltip("How fast it will gain target rotation")]
	public float RotationSpeed = 200f;
	[Tooltip("How fast it will gain acceleration")]
	public float AccelerationSpeed = 2f;

	public Camera CarInputCam;

	float Acceleration;
	Vector3 Touch3dPos;
	Vector2 HoldingTouchPos;
	Vector2 Car2DPos;
	Vector3 TargetDir;
	Quaternion TargetRot;
	public bool Holding
	{
		get {return holding;}
		set {holding = value;}
	}
	#endregion

	public GameObject DebugCube;
	UILineTextureRenderer ControlLine;
	List<Vector2> ControlLinePoints = new List<Vector2>();

	/// <summary>
	/// Steers the player car toward the point under a single finger while the line UI shows finger
	/// to car.
	/// </summary>
	void Awake ()
	{
		CarInputCam = GameObject.FindGameObjectWithTag("InputCam").GetComponent<Camera>();
		ControlLine = FindObjectOfType<UILineTextureRenderer>();
		ControlLinePoints.Clear();
		ControlLine.CrossFadeAlpha(0,0.1f, true);
		// Delayed one second so the tagged player and reference objects exist before lookup.
		Invoke("Initialize",1);
	}

	void Initialize()
	{
		
			Car = GameObject.FindGameObjectWithTag("Player");
			refCar2Dpos = GameObject.FindGameObjectWithTag("Car2DPos").transform;

			pivot = Car.transform;
			Car2DPos = Camera.main.WorldToScreenPoint(pivot.position);
			CarControl = Car.GetComponent<Car_Controller>();
	}

	void FixedUpdate()
	{

		// After the race ends one touch input is turned off, which then routes into the reset
		// branch below.
		if (RaceManager.instance.raceCompleted)
		{
			CarControl.OneTouchInput = false;
		}

		if (Car == null || refCar2Dpos == null || CarControl.OneTouchInput == false)
		{
			ControlLine.CrossFadeAlpha(0,0.1f, true);
			ResetPoints();
			return;
		}

		//Player is touching the screen
		if (CF2Input.GetMouseButton(0) && !holding)
		{
			holding = true;
			ControlLinePoints.Clear();
			ControlLine.CrossFadeAlpha(0.5f,2, true);
		}
		if (!CF2Input.GetMouseButton(0))
		{
			ControlLine.CrossFadeAlpha(0,0.15f, true);
			ResetPoints();
		}
		//We are holding our finger on the screen
		if (holding)
		{
			HoldingTouchPos = CF2Input.mousePosition;
			Touch3dPos = CarInputCam.ScreenToWorldPoint( new Vector3(CF2Input.mousePosition.x, CF2Input.mousePosition.y, 0));
			Car2DPos = Camera.main.WorldToScreenPoint(refCar2Dpos.position); 

			//switch from Y axis to Z axis to aling tapPos and Car pos on X axis, then we can rotate them with still
			Touch3dPos = new Vector3(Touch3dPos.x, 0, Touch3dPos.z);
			ControlLinePoints.Clear();
			ControlLinePoints.Add(HoldingTouchPos);
			ControlLinePoints.Add(Car2DPos);

			ControlLine.Points = ControlLinePoints.ToArray();
			if (DebugCube)
			{
				DebugCube.transform.position = Touch3dPos;
				Debug.DrawLine(pivot.position, Touch3dPos);
			}


			//Rotate
			TargetDir = Car.transform.position - Touch3dPos;// I dont know why but looks it needs to be inverted
			// Adding the velocity biases the heading toward the current motion and damps sharp
			// turns.
			TargetDir += pivot.GetComponent<Rigidbody>().velocity;
			TargetRot = Quaternion.LookRotation(TargetDir, Vector3.up);
			// Rotation step per fixed frame, e.g. 200 × 0.5 × 0.02 gives 2 degrees.
			Quaternion rotStep = Quaternion.RotateTowards(pivot.rotation, TargetRot, 0.5f * RotationSpeed * Time.deltaTime);
			Quaternion diffQuat = TargetRot * Quaternion.Inverse(pivot.rotation);

			// The body is only rotated on the ground; steerAngle is sent either way.
			if (CarControl.isGrounded)
			{
				pivot.rotation = rotStep;   
			}

			Acceleration = Mathf.Clamp01(CF2Input.GetAxis("Vertical"));

			//Send what we did to the Car
			CarControl.motorInput = Acceleration;
			// Yaw of the remaining turn, signed: negative to the left.
			CarControl.steerAngle = Mathf.DeltaAngle(0, diffQuat.eulerAngles.y);
		}
		else //Player is not touching the screen
		{
			ControlLine.CrossFadeAlpha(0,0.5f, true);
			ControlLinePoints.Clear();

			CarControl.steerAngle = 0;
		}
	}
	void OnDisable()
	{
		ResetPoints();
	}
	/// <summary>
	/// Collapses the line and target onto the car and ends the hold.
	/// </summary>
	void ResetPoints()
	{	
		HoldingTouchPos = Car2DPos;

		if (refCar2Dpos)
			Touch3dPos = refCar2Dpos.position;

		holding = false;
		ControlLinePoints.Clear();
	}
}
