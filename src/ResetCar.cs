/*
 * Holds one inspector timeout, 10 by default, and has no behaviour of its own.
 */
using UnityEngine;

public class ResetCar : MonoBehaviour {

	public float TimeOut = 10f;
}
