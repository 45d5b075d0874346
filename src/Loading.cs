/*
 * Picks a location scene for the chosen mode and loads it in the background behind a random
 * loading picture. The scene is held back from activating until Unity reports 0.9 progress, and
 * then Update lets it switch. Half a second in, Check shows the caption that matches
 * ModeSelection.modeselected.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Loading : MonoBehaviour {

    public GameObject loadingpanel;
    public Sprite[] loadingimg;
    public AsyncOperation async;
    public Text loadingtext;
    public Text t1;
    public Text t2;
    public Text t3;

    void Check() {
        if (ModeSelection.modeselected == 1) {
            t1.gameObject.SetActive(true);
        }
        if (ModeSelection.modeselected == 2) {
            t2.gameObject.SetActive(true);
        }
        if (ModeSelection.modeselected == 3) {
            t3.gameObject.SetActive(true);
        }

    }

    void Start() {

        // Random.Range with ints excludes the upper bound, giving 0 to 3, so loadingimg needs at
        // least four sprites.
        int ranimg = Random.Range(0, 4);
        loadingpanel.GetComponent<Image>().sprite = loadingimg[ranimg];

        if (ModeSelection.modeselected == 1) {
            // Modes 1 and 3 pick any of Location_1 to Location_6. If no level number is set, they
            // also pick a random level from 1 to 15.
            int range = Random.Range(1, 7);
            if (ModeSelection.level <= 0) {
                ModeSelection.level = Random.Range(1, 16);
            }
            Invoke("Check", 0.5f);
            async = SceneManager.LoadSceneAsync("Location_" + range);
        }
            if (ModeSelection.modeselected == 3) {
                int range = Random.Range(1, 7);
                if (ModeSelection.level <= 0) {
                    ModeSelection.level = Random.Range(1, 16);
                }
                Invoke("Check", 0.5f);
                async = SceneManager.LoadSceneAsync("Location_" + range);
        }
        if (ModeSelection.modeselected == 2) {
            Invoke("Check", 0.5f);
            // Mode 2 ties each theme to a pair of scenes: theme 1 to Location_1 or 2, theme 2 to 3
            // or 4, theme 3 to 5 or 6.
            if (Themeselection.themeselected == 1) {
                int range = Random.Range(1, 3);
                async = SceneManager.LoadSceneAsync("Location_" + range);
            }
            if (Themeselection.themeselected == 2) {
                int range = Random.Range(3, 5);
                async = SceneManager.LoadSceneAsync("Location_" + range);
            }
            if (Themeselection.themeselected == 3) {
                int range = Random.Range(5, 7);
                async = SceneManager.LoadSceneAsync("Location_" + range);
            }
        }
        async.allowSceneActivation = false;
    }


    void Update() {

        // An async load with activation disabled stops at 0.9 progress, so this check is what lets
        // the scene finally activate.
        if (async != null && async.progress >= 0.9f) {
            async.allowSceneActivation = true;
        }
    }

}
