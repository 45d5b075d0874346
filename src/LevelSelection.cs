/*
 * Drives the level-select screen for the current theme. On each enable it resets every level
 * button to a locked look, then reopens as many buttons as the saved progress for
 * Themeselection.themeselected allows, and labels each with its best finishing place. A tap on an
 * open button stores the level number in the static clevel, which Levelcomplete reads later to
 * save the result, and loads the Loading scene half a second later. Update lets the player drag
 * the button holder sideways.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.EventSystems;

public class LevelSelection : MonoBehaviour {
    public GameObject[] _levels;
    public Sprite lockimg;
    public Sprite openimg;
    public GameObject _previouspage;
    /// <summary>
    /// Shared across scenes. LevelActions sets it, and saving a mode-2 result reads it, so it must
    /// hold the level just played.
    /// </summary>
    public static int clevel = 1;
    public Text coinstext;
    public AudioClip buttonsound;

    public static LevelSelection ins;

    void Awake() {
        ins = this;
        Debug.Log("aaaaaaaaaaaaa"+PlayerPrefs.GetInt("ThemeSelected1"));
    }

    void OnEnable() {
        UpdateCoins();
        // AllLocks must run before ShowLevels. It resets every button to lockimg and the "Lock"
        // label, and ShowLevels then overwrites only the unlocked ones.
        AllLocks();
        ShowLevels();
    }
    public void UpdateCoins() {
        coinstext.text = PlayerPrefs.GetInt("Coins").ToString();
    }

    void ShowLevels() {
        // A theme with no saved progress starts with its first level open, so the key is created
        // as 1.
        if (!PlayerPrefs.HasKey("ThemeSelected" + Themeselection.themeselected))
        {
            PlayerPrefs.SetInt("ThemeSelected" + Themeselection.themeselected, 1);
        }
        int setlevel = PlayerPrefs.GetInt("ThemeSelected" + Themeselection.themeselected);
        // Progress can pass 15 because finishing level 15 stores 16, but at most 15 buttons are
        // opened. A stored 7 opens buttons 0 to 6, and a stored 16 opens all 15.
        if (setlevel >= 15) {
            setlevel = 15;
        }

        for (int i = 0; i < setlevel; i++) {
            _levels[i].gameObject.GetComponent<Image>().sprite = openimg;
            _levels[i].gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(openimg.rect.width, openimg.rect.height);
            // The key joins the theme and the one-based level, so theme 2, level 11 gives
            // "Position211". A stored 1, 2 or 3 shows that place's localized text; 0 (not yet
            // finished) or any other value shows "select".
            if (PlayerPrefs.GetInt("Position" + Themeselection.themeselected + (i + 1)) == 1)
            {
					_levels [i].transform.GetChild (0).gameObject.GetComponent<Text> ().text = LanguageHandler.GetCurrentLanguageText ("first");
            }

            else if (PlayerPrefs.GetInt("Position" + Themeselection.themeselected + (i + 1)) == 2)
            {
					_levels [i].transform.GetChild (0).gameObject.GetComponent<Text> ().text = LanguageHandler.GetCurrentLanguageText ("second");
            }

            else if (PlayerPrefs.GetInt("Position" + Themeselection.themeselected + (i + 1)) == 3)
            {
					_levels [i].transform.GetChild (0).gameObject.GetComponent<Text> ().text = LanguageHandler.GetCurrentLanguageText ("third");
            }

            else
            {
					_levels [i].transform.GetChild (0).gameObject.GetComponent<Text> ().text = LanguageHandler.GetCurrentLanguageText ("select");
            }
        }
    }

    public void LevelActions(int num) {
        GameObject currentSelectedButton = EventSystem.current.currentSelectedGameObject;
        // The sprite is the lock test. Only buttons that ShowLevels gave openimg start a level,
        // and taps on locked ones do nothing.
        if (currentSelectedButton.GetComponent<Image>().sprite == openimg) {
            PlayButtonSound();
            clevel = num;
            Invoke("NextPage", 0.5f);
        }
    }

    public void LActions(string name1) {
        if (name1 == "Back") {
            PlayButtonSound();
            Invoke("PreviousPage", 0.5f);
        }
    }

    void PreviousPage() {
        _previouspage.SetActive(true);
        this.gameObject.SetActive(false);
    }
    void NextPage() {
        Application.LoadLevel("Loading");
    }

    void AllLocks() {
        for (int i = 0; i < _levels.Length; i++) {
            _levels[i].gameObject.GetComponent<Image>().sprite = lockimg;
            _levels[i].gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(lockimg.rect.width, lockimg.rect.height);
            // Child 0 is the status label and child 1 the one-based level number, so button index
            // 0 reads "1".
            _levels[i].transform.GetChild(1).gameObject.GetComponent<Text>().text = (i + 1).ToString();
            _levels[i].transform.GetChild(0).gameObject.GetComponent<Text>().text = "Lock";
            _levels[i].transform.GetChild(0).gameObject.transform.localPosition = new Vector3(2, -29, 0);
        }
    }

    private void PlayButtonSound() {
				this.GetComponent<AudioSource>().clip = buttonsound;
				this.GetComponent<AudioSource>().Play();
			}
    Vector3 startpos;
    Vector3 endpos;
    float diff;
    public GameObject holder;

    void Update() {
        // Swipe scrolling. diff is the horizontal distance from the press point and keeps its
        // value between frames while the button is held. The holder therefore keeps moving at a
        // speed set by how far the finger has travelled.
        if (Input.GetMouseButtonDown(0)) {
            startpos = Input.mousePosition;
        }
        if (Input.GetMouseButton(0)) {
            endpos = Input.mousePosition;
            diff = endpos.x - startpos.x;
            print(diff);
        }
        if (Input.GetMouseButtonUp(0)) {
            startpos = Vector3.zero;
            endpos = Vector3.zero;
            diff = 0;
        }
        // With diff = -50 at 60 frames per second, the holder moves about -8.3 units per frame.
        // After release diff is 0 and the holder stops.
        holder.transform.Translate((diff * 10) * Time.deltaTime, 0, 0);
        // Clamps the holder's local x to the range -1050 to 0. Either reset also sets local y and
        // z to 0.
        if (holder.transform.localPosition.x <= -1050) {
            holder.transform.localPosition = new Vector3(-1050, 0, 0);
        }
        if (holder.transform.localPosition.x >= 0) {
            holder.transform.localPosition = Vector3.zero;
        }
    }
}
