/*
 * Handles the mode-choice screen and holds the static modeselected and level values that Loading
 * and Levelcomplete read later. On each enable it hides mainobjs and drops them back in one by
 * one. Choosing a mode waits 0.5 s, then loads the Loading scene for modes 1 and 3 or opens the
 * level panel for mode 2.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.EventSystems;

public class ModeSelection : MonoBehaviour {

    public static int modeselected = 1;
    public GameObject _levelspanel;
    /// <summary>
    /// 0 means no level chosen. In modes 1 and 3, Loading replaces any value of 0 or less with a
    /// random 1 to 15.
    /// </summary>
    public static int level = 0;
    public Text coinstext;
    public AudioClip buttonsound;
    public GameObject vehiclepanel;

    public static ModeSelection ins;
    public GameObject[] mainobjs;
    public void HideAll()
    {
        for (int z = 0; z < mainobjs.Length; z++)
        {
            mainobjs[z].SetActive(false);
        }
        StartCoroutine("ShowAnim");
    }

    IEnumerator ShowAnim()
    {
        // With three objects they appear at 0.2, 0.4 and 0.6 s, each sliding in from local y 500
        // over 0.5 s.
        for(int z=0;z<mainobjs.Length;z++)
        {
            yield return new WaitForSeconds(0.2f);
            mainobjs[z].SetActive(true);
            iTween.MoveFrom(mainobjs[z].gameObject, iTween.Hash("y", 500, "islocal", true, "time", 0.5f, "easeType", iTween.EaseType.spring));
        }
    }
    void Awake() {
        ins = this;
    }
    void OnEnable() {
        UpdateCoins();
        HideAll();
    }
    public void UpdateCoins() {
        coinstext.text = PlayerPrefs.GetInt("Coins").ToString();
    }

    void Update() {

    }

    public void ModeActions(int num) {
        modeselected = num;
        PlayButtonSound();
        Invoke("NextPage", 0.5f);

    }

    public void Back() {
        PlayButtonSound();
        Invoke("PreviousPage", 0.5f);
    }
    void PreviousPage() {
        print("show previous page");
        vehiclepanel.SetActive(true);
        this.gameObject.SetActive(false);
    }
    void NextPage() {
        // Only mode 2 goes through level selection, which sets LevelSelection.clevel before
        // loading.
        if (modeselected == 1) {
            Application.LoadLevel("Loading");

        }
        if (modeselected == 2) {
            _levelspanel.SetActive(true);
            this.gameObject.SetActive(false);
        }
        if (modeselected == 3) {
            Application.LoadLevel("Loading");

        }
    }

    private void PlayButtonSound() {
        this.GetComponent<AudioSource>().clip = buttonsound;
        this.GetComponent<AudioSource>().Play();
    }
}
