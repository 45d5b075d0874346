/*
 * Runs the player's nitro button during a race. Start shows the button that matches
 * RGSK.DataLoader.steervalue and sets a countdown from the car's saved nitro level. A press calls
 * Check, which triggers the car's boost, widens the camera FOV for five seconds and starts a
 * one-second Timer. When the countdown reaches zero, Timer sets the car's top speed from its saved
 * speed and calls CheckNitro again so the button can be used once more.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Nitro : MonoBehaviour {

    public GameObject nitroobj;
    public GameObject nitroobj2;
    public static bool nitopressed = false;
    public int nitrotime = 0;
    public int requiredtime;
    public static Nitro ins;
    public GameObject cam;
    public GameObject effect;
    public GameObject rcccam;
    public GameObject nitrodummy;
    public GameObject nitrodummy1;
    void Awake() {
        ins = this;
    }
    void Start() {
        CheckNitro();
        CloseDummy();
    }

    void CheckNitro() {
        effect.SetActive(false);
        if (RGSK.DataLoader.steervalue == 1)
        {
            nitroobj.SetActive(true);
        }
        else
        {
            nitroobj2.SetActive(true);
        }
        nitroUsed = false;
        nitopressed = false;
        nitrotime = PlayerPrefs.GetInt("Nitro" + VehicleSelection.vehicleselected);
        BlinkNitro();
        // Higher saved nitro values shorten the wait: a saved 10 gives 15 seconds. A saved 25 or
        // more gives 0 or less, so the first tick ends it.
        requiredtime = 25 - nitrotime;
        // This also hides nitrodummy1 half a second after Timer shows it, so that marker only
        // flashes.
        Invoke("CloseDummy", 0.5f);

    }

    void CloseDummy() {
        nitrodummy.SetActive(false);
        nitrodummy1.SetActive(false);
    }

    void BlinkNitro() {
        iTween.PunchScale(nitroobj.gameObject, iTween.Hash("x", 0.1, "y", 0.1, "delay", 0.5f, "easetype", iTween.EaseType.spring, "loopType", iTween.LoopType.loop));
        iTween.PunchScale(nitroobj2.gameObject, iTween.Hash("x", 0.1, "y", 0.1, "delay", 0.5f, "easetype", iTween.EaseType.spring, "loopType", iTween.LoopType.loop));

    }

    bool nitroUsed;
    void Update() {

    }

    public void Check() {
        // nitroUsed blocks repeated presses until the countdown ends and CheckNitro clears it.
        if (!nitroUsed) {
            RGSK.RaceManager.instance.playerCar.GetComponent<OpponentControl1>().NitroUsed();
            nitrodummy.SetActive(true);
            nitrodummy1.SetActive(false);
            effect.SetActive(true);
            nitroobj.SetActive(false);
            nitroobj2.SetActive(false);
            nitroUsed = true;
            // The first tick comes one second after the press, then one per second until Timer
            // cancels it.
            InvokeRepeating("Timer", 1, 1);
            rcccam.GetComponent<RCC_Camera>().maximumFOV = 90;
            // Check2 runs after 5 seconds whatever the countdown's state, returning the FOV to 60.
            Invoke("Check2",5);
        }
    }

    void Check2() {
        
        rcccam.GetComponent<RCC_Camera>().maximumFOV = 60;
        effect.SetActive(false);
        cam.GetComponent<UnityStandardAssets.ImageEffects.CameraMotionBlur>().enabled = false;
    }

    void Timer() {
        requiredtime -= 1;
        if (requiredtime<=0)
        {
            // Top speed becomes 1.25 times the stored CarSpeed for this vehicle, so 200 becomes
            // 250.
            RGSK.RaceManager.instance.playerCar.GetComponent<RCC_CarControllerV3>().maxspeed = (PlayerPrefs.GetInt("CarSpeed" + VehicleSelection.vehicleselected)) * 1.25f;
            nitrodummy1.SetActive(true);
            iTween.ScaleFrom(nitrodummy1,iTween.Hash("x",10,"y",10,"time",0.5f));

            CancelInvoke("Timer");
            CheckNitro();
        }
    }
}
