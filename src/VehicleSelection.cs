using UnityEngine;

public class VehicleSelection : MonoBehaviour
{
    public static VehicleSelection ins;
    /// <summary>
    /// Numbered from 1, as the "Vehicle{n}" keys are.
    /// </summary>
    public static int vehicleselected = 1;
    public GameObject[] vehicles;

    void Awake()
    {
        ins = this;
    }

    public void ShowVehicle()
    {
        for (int i = 0; i < vehicles.Length; i++)
        {
            vehicles[i].SetActive(i == vehicleselected - 1);
        }
    }
}
