/*
 * Handles the pause panel. When the panel is enabled, it sets the two control-type toggles from
 * the stored "MobileControlType" preference, which defaults to "OneTouch". PauseActions maps a
 * button name string to retry, resume, more games or home. When the panel is disabled, it rebinds
 * the pause button so its click toggles pause.
 */
using UnityEngine;
using UnityEngine.UI;
using RGSK;
using UnityEngine.SceneManagement;

public class PausePanelHandler : MonoBehaviour
{
    public Button b_Home;
    public Button b_Resume;
    public Button b_Restart;
    public Button b_Pause;

    public Toggle OneTouch;
    public Toggle Basic;

    public GameObject _btns;
    public GameObject t1;
    public GameObject t2;
 
    void OnEnable()
    {
		if(OneTouch)
        	OneTouch.isOn = PlayerPrefs.GetString("MobileControlType", "OneTouch") == "OneTouch";
		
		if(Basic)
        	Basic.isOn = PlayerPrefs.GetString("MobileControlType", "OneTouch") == "Basic";
    }

    public void PauseActions(string name1)
    {
        if (name1 == "Retry")
        {
            // Time scale is set back to 1 before loading so the next scene runs at normal speed,
            // whatever the pause left it at.
            Time.timeScale = 1;
            Application.LoadLevel("Loading");

            print("Retry");
        }

        if (name1 == "Resume")
        {
            RaceUI.instance.PauseResume();
            RaceUI.instance.racecanvas.SetActive(true);
            print("Retry");
        }
        if (name1 == "Moregames")
        {
            AdsManager.Instance.ShowMoreGames();
        }
        if (name1 == "Home")
        {
            Time.timeScale = 1;
            // Menu.menuopen is set before loading the vehicle-selection scene.
            Menu.menuopen = 1;
            Application.LoadLevel("VehicleSelection");
        }
    }

	void OnDisable()
	{
		if(b_Pause)
		{
			// Clearing before adding leaves exactly one pause listener, however often the panel is
			// disabled.
			b_Pause.onClick.RemoveAllListeners();
			b_Pause.onClick.AddListener (() => RaceUI.instance.PauseResume());
		}
	}
}
