/*
 * Shows a three-stage start countdown by switching groups of objects on. Each call first turns
 * every light off, then 3 lights every red, 2 every yellow and 1 every green.
 */
using UnityEngine;

public class StartingLights : MonoBehaviour
{
    public GameObject[] red;
    public GameObject[] yellow;
    public GameObject[] green;

    private void Awake()
    {
        StopAllLights();
    }

    void StopAllLights()
    {
        // Loops over exactly three entries, so each array needs at least three.
        for(int i =0;i<3;i++)
        {
            red[i].SetActive(false);
            yellow[i].SetActive(false);
            green[i].SetActive(false);
        }
    }

    public void CheckCountDown(int no)
    {
        StopAllLights();
        // Any other number, such as 0, leaves every light off.
        if(no == 3)
        {
            for(int i =0; i< red.Length; i++)
            {
                red[i].SetActive(true);
            }
        }
        if (no == 2)
        {
            // The yellow and green loops are bounded by red.Length, so those arrays need at least
            // as many entries as red.
            for (int i = 0; i < red.Length; i++)
            {
                yellow[i].SetActive(true);
            }
        }
        if (no == 1)
        {
            for (int i = 0; i < red.Length; i++)
            {
                green[i].SetActive(true);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
