/*
 * Runs a nitro boost every frame for a car. A player car keeps its charge in a UI slider found by
 * the name "Nitro Slider", while an AI car keeps it in a private fraction from 0 to 1. While
 * boosting, the charge drains, the car is pushed forward and the flames and audio objects are
 * shown; otherwise the charge refills.
 */
using ControlFreak2;
using UnityEngine;
using UnityEngine.UI;


public class CarBoost : MonoBehaviour
{
    public GameObject flames, audioObj;
    public Slider bar;

    [SerializeField] public bool isAI;
    private bool boosting;
    private WheelCollider[] wcs;
    public float boostPower = 50f;
    public float consumptionRate = 0.5f;
    public float regenerationRate = 0.2f;
   private float barfillamount;
    void Awake()
    {
        if (!isAI)
        {
            bar = GameObject.Find("Nitro Slider").GetComponent<Slider>();
        }
    }

    void Start()
    {
        wcs = gameObject.GetComponentsInChildren<WheelCollider>();
        audioObj.SetActive(false);
        if (!isAI)
        {
            bar.value = bar.maxValue;
        }
        else
        {
            barfillamount = 1;
        }
        flames.SetActive(false);

    }


    // Update is called once per frame
    void Update()
    {
        Boost();
    }



    void Boost()
    {
        if (!isAI)
        {
            // Turns the slider into a fraction, so 50 of a maxValue of 100 gives 0.5 for the 0.025
            // checks below.
            barfillamount = bar.value / bar.maxValue;
        }
      
        if (CF2Input.GetButton("Fire1") && barfillamount > 0.025f  && !isAI)
        {
            boosting = true;      
        }
        // This is the only place boosting is cleared, so a started boost keeps going after Fire1
        // is released until the charge falls below 2.5%.
        if(barfillamount < 0.025)
        {
            audioObj.SetActive(false);
            boosting = false;
        }

        if (boosting)
        {
            if (!isAI)
            {
                // Scaling by maxValue makes the rate a fraction per second, so 0.5 empties a full
                // bar in 2 seconds.
                bar.value -= consumptionRate * Time.deltaTime * bar.maxValue;
            }
            else
            {
                barfillamount -= consumptionRate * Time.deltaTime;
            }
           
            // Force is added once per grounded wheel, so four grounded wheels push four times
            // boostPower.
            foreach (var wc in wcs)
            {
                if (wc.isGrounded)
                {
                    GetComponent<Rigidbody>().AddForce(transform.forward * boostPower, ForceMode.Acceleration);

                }
            }
            audioObj.SetActive(true);
            flames.SetActive(true);
           

        }
        else if (!boosting)
        {
            audioObj.SetActive(false);
            if (!isAI)
            {
                // At 0.2 an empty bar refills in 5 seconds; the Slider clamps value at maxValue.
                bar.value += regenerationRate * Time.deltaTime * bar.maxValue;
            }
            else
            {
                barfillamount += regenerationRate * Time.deltaTime;
            }
            flames.SetActive(false);
        }
    }
}
