/*
 * Shows one mobile control layout, either basic or steering wheel, and stores the choice in
 * PlayerPrefs under "MobileControlType". Every layout change first hides the steering, basic and
 * button panels. Start also sets the audio volume and asks the settings page to apply quality.
 */
using UnityEngine;

public class CarControlHandler : MonoBehaviour
{

    public GameObject SteeringControl, BasicControl;
    public static CarControlHandler instance;
    public GameObject buttoncontrol;
    public GameObject tilt;
    private void Awake()
    {

        // If several handlers wake, the last one becomes the shared instance.
        instance = this;
    }
    void Start()
    {
       
        // Full volume until the slider is saved; silent while the sound toggle is off.
        AudioListener.volume = SettingsPage.sound ? PlayerPrefs.GetFloat("SoundValue", 1) : 0;
        if(SettingsPage.instance!=null)
        SettingsPage.instance.Setquality();
    }

    void Initialize()
    {
        ResetControls();
    }

    /// <summary>
    /// The tilt object is not hidden here.
    /// </summary>
    public void ResetControls()
    {
        SteeringControl.SetActive(false);
        BasicControl.SetActive(false);
        buttoncontrol.SetActive(false);
    }
    

    public void SetControlType(string ControlName)
    {
        // Any other name, including null, falls to the basic layout.
        switch (ControlName)
        {
            case "Basic":
                SetBasicControlType();
               
                break;
            case "Wheel":
                SetSteeringControlType();
                break;
            default:
                SetBasicControlType();

                break;
        }
    }
    
    //Set the Control Type to Basic
    public void SetBasicControlType()
    {

        ResetControls();
        // steervalue 1 shows tilt and 2 shows the button panel. Any other value leaves all three
        // panels hidden.
        if (RGSK.DataLoader.steervalue == 1)
        {
            tilt.SetActive(true);

        }
        if (RGSK.DataLoader.steervalue == 2)
        {
            buttoncontrol.SetActive(true);
        }
        PlayerPrefs.SetString("MobileControlType", "Basic");
        PlayerPrefs.Save();

    }

    //Set the Control Type to Steering Wheel, enable touch controls
    public void SetSteeringControlType()
    {

        ResetControls();
        // No Save follows, so the choice reaches disk only when PlayerPrefs are next saved.
        PlayerPrefs.SetString("MobileControlType", "Wheel");
        SteeringControl.SetActive(true);
    }


   
   
}
