/*
 * Counts laps for the car this is attached to by reading ProgressNum from the
 * WaypointProgressTracker on the same object, and drives the lap, lap-time and wrong-way texts.
 * Update closes a lap when progress has returned to 0 after the first lap began and then reaches
 * 1. A timed WrongWayDetection sets a flag that Update reads. Once TotalLaps laps are counted,
 * Update stops the car every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using UnityStandardAssets.Vehicles.Car;

public class LapTracker : MonoBehaviour {

	WaypointProgressTracker TrackProgress;

	[SerializeField]
	int Lapcount;
	[SerializeField]
	int currentLap;
	bool isFinishingLap;

	bool AllLapsComplete;

	bool isCarOnWrongWay;

	public Text WrongWayText;
	public Text LapText;
	public Text LapTimesText;

	public int TotalLaps = 3;

	CarController m_CarControl;

	float TotalTime;
	float StartTime;
	float LapStartTime;
	float CurrentTime;
	float LastLapTime;
	/// <summary>
	/// Starts very high so the first finished lap under that value becomes the best.
	/// </summary>
	float BestLapTime = 9999;

	string TotalTimeText = string.Empty;
	string LastLapTimeText = string.Empty;
	string BestTimeText = string.Empty;
	// Use this for initialization
	void Start () 
	{
		Lapcount = 0;
		m_CarControl = GetComponent<CarController>();
		isFinishingLap = false;
		TrackProgress = GetComponent<WaypointProgressTracker>();
		WrongWayText.enabled = false;
		WrongWayText.CrossFadeAlpha(0, 0.1f, true);
		// First check after 3 seconds, then every 1.5 seconds.
		InvokeRepeating("WrongWayDetection", 3, 1.5f);
	}

	string GetTimeFormat(float time)
	{
		// For example, 125.7 gives "02:05"; minutes are not capped, so 6000 gives "100:00".
		string timeFormat = string.Format("{0:00}:{1:00}", Mathf.FloorToInt(time / 60), Mathf.FloorToInt(time % 60));

		return timeFormat;
	}

	void WrongWayDetection()
	{
		WrongWayText.enabled = true;

		//Compare the Car Fwd direction and Track Waypoint direction. Dot returns negative if both vectors are towards different directions
		if (Vector3.Dot(TrackProgress.progressPoint.direction, transform.forward) < 0)
		{
			isCarOnWrongWay = true;
		}
		else
		{
			isCarOnWrongWay = false;
		}
	}
	// Update is called once per frame
	void Update ()
	{
		if (!AllLapsComplete)
		{
			// Waypoint 0 seen after lap 1 has started marks the lap as finishing, so the next
			// frame at waypoint 1 counts it.
			if (TrackProgress.ProgressNum == 0 && currentLap > 0)
			{
				isFinishingLap = true;
			}

			if (TrackProgress.ProgressNum == 1)
			{
				// This runs on every frame spent at waypoint 1, so lap timing effectively starts
				// when the car leaves that point.
				LapStartTime = Time.time;
				currentLap = Lapcount + 1;
				LapText.text = "Lap: " + currentLap.ToString();
				if (isFinishingLap)
				{
					Lapcount++;
					isFinishingLap = false;

					// When the final lap ends, TotalTime is frozen, and the last and best lap
					// texts are not updated for that lap.
					if (Lapcount == TotalLaps)
					{
						AllLapsComplete = true;
						TotalTime = CurrentTime;
						LapText.CrossFadeAlpha(0,0.5f, false);
					}
					else
					{
						// LastLapTime still holds the previous frame's value, measured before
						// LapStartTime was reset above, so it is the duration of the lap just
						// finished.
						LastLapTimeText = "Last Lap Time: " + GetTimeFormat(LastLapTime);
						
						if (LastLapTime < BestLapTime)
						{
							BestLapTime = LastLapTime;
						}
						BestTimeText = "Best Lap Time: " + GetTimeFormat(BestLapTime);
					}
				}
				else
				{
					if (Lapcount == 0)
					{
						StartTime = Time.time;
					}
					LapText.CrossFadeAlpha(1,0.5f, false);
				}
			}

			CurrentTime = Time.time - StartTime;
			LastLapTime = Time.time - LapStartTime;

			TotalTimeText = "Total Time: " + GetTimeFormat(CurrentTime);
			LapTimesText.text = TotalTimeText + "\n" + LastLapTimeText + "\n" + BestTimeText;

			if (isCarOnWrongWay)
			{
				WrongWayText.CrossFadeAlpha(1, 0.5f, false);
			}
			else
			{
				WrongWayText.CrossFadeAlpha(0, 0.5f, false);
			}
		}
		else
		{
			m_CarControl.StopTheCar();
		}
	}
}
