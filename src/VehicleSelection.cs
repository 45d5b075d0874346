using UnityEngine;

public class VehicleSelection : MonoBehaviour
{
    public static VehicleSelection ins;
    /// <summary>
    /// Numbered from 1, as the "Vehicle{n}" keys are.
    /// </summary>
    public static int vehicleselected = 1;
    public GameObject[] vehicles;
    /// <summary>
    /// Each vehicle's base top speed, given where no "CarSpeed{n}" is saved.
    /// </summary>
    public int[] speeds;

    void Awake()
    {
        ins = this;
        for (int i = 0; i < speeds.Length; i++)
        {
            if (!PlayerPrefs.HasKey("CarSpeed" + (i + 1)))
            {
                PlayerPrefs.SetInt("CarSpeed" + (i + 1), speeds[i]);
            }
        }
    }

    public void ShowVehicle()
    {
        for (int i = 0; i < vehicles.Length; i++)
        {
            vehicles[i].SetActive(i == vehicleselected - 1);
        }
    }
}
