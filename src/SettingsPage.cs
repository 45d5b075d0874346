/*
 * Drives the settings screen: the coin display, a sound toggle, a volume slider, quality buttons,
 * and switching between the About and quality tabs. The static sound flag is applied by CheckSound
 * to AudioListener.volume and the on/off objects. Update keeps saving the slider under
 * "SoundValue" and, while sound is on, uses it as the master volume every frame. The quality
 * buttons set Unity quality levels 3, 4 or 5 and store the level under "graphics", which
 * Setquality reads back.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsPage : MonoBehaviour
{
    public Text coinstext;
    public GameObject soundobj;

    /// <summary>
    /// Static, so the choice survives scene loads and is shared by every instance of this page.
    /// </summary>
    public static bool sound = true;
    public GameObject son, soff;
    public GameObject _controls;
    public GameObject Aboutpanel;
    public GameObject qualitypanel;
    public GameObject AboutButton;
    public GameObject optionsButton;
    public static SettingsPage ins;
    public Button GrapLow;
    public Button GrapMed;
    public Button GrapHigh;
    /// <summary>
    /// ins is set in Awake but instance only in Start, so instance is still unset for code that
    /// runs between the two.
    /// </summary>
    public static SettingsPage instance;
    public GameObject Sliderz;
    int i;
    /// <summary>
    /// Switches to the About tab and disables the About button while re-enabling the options
    /// button; Qlty_Btn does the reverse.
    /// </summary>
    public void About_Btn()
    {
        {
            print("abt");
            qualitypanel.SetActive(false);
            Aboutpanel.SetActive(true);
            optionsButton.gameObject.GetComponent<Button>().interactable = true;
            AboutButton.gameObject.GetComponent<Button>().interactable = false;
        }
       
    }

    public void Qlty_Btn()
    {
        {
            print("Qlty_Btn");
            qualitypanel.SetActive(true);
            Aboutpanel.SetActive(false);
            AboutButton.gameObject.GetComponent<Button>().interactable = true;
            optionsButton.gameObject.GetComponent<Button>().interactable = false;
        }
            }
    private void Awake()
    {
        ins = this;
        // Running CheckSound in Awake sets the icons and volume before the first frame; Start runs
        // it again afterwards.
        CheckSound();
    }
    private void OnEnable()
    {
        UpdateCoins();
    }

    public void UpdateCoins()
    {
        coinstext.text = PlayerPrefs.GetInt("Coins").ToString();
    }


    void Start()
    {
        instance = this;
        // Full volume until the slider is saved.
        Sliderz.gameObject.GetComponent<Slider>().value = PlayerPrefs.GetFloat("SoundValue", 1);
        
        // CheckSound on the next line overwrites this with 1 or 0. While sound is on, Update
        // restores the slider value on the following frame.
        AudioListener.volume = PlayerPrefs.GetFloat("SoundValue", 1);
        CheckSound();
    }


    /// <summary>
    /// Saves the slider every frame and uses it as the master volume while sound is on.
    /// </summary>
    void Update()
    {
        PlayerPrefs.SetFloat("SoundValue", Sliderz.gameObject.GetComponent<Slider>().value);
        if (sound) AudioListener.volume = PlayerPrefs.GetFloat("SoundValue");
    }

 
    
    public void SettingsActions(string name1)
    {
        // Relies on Menu.ins being set by a Menu in the scene.
        Menu.ins.PlayButtonSound();

        if (name1 == "Back")
        {
            // Back, Sound and Controls act 0.5 seconds later through Invoke, after the click sound
            // has started.
            Invoke("PreviousPage", 0.5f);
        }
        if (name1 == "Moregames")
        {
            AdsManager.Instance.ShowMoreGames();
        }
        if (name1 == "Sound")
        {
            // Update sees the flipped flag at once, but the icons and the 1-or-0 volume change
            // only when CheckSound runs half a second later.
            sound = !sound;
            Invoke("CheckSound", 0.5f);
        }
        if (name1 == "Controls")
        {
            Invoke("ShowControls", 0.5f);
        }
        if(name1=="Promo")
        {
            AdsManager.Instance.ShowPromoPopup();
        }
    }

    
    
    void ShowControls()
    {
        _controls.SetActive(true);
    }
    void PreviousPage()
    {
        this.gameObject.SetActive(false);
    }
    

    void CheckSound()
    {
        if (sound)
        {
            // Sound on activates soff and deactivates son; sound off does the reverse.
            AudioListener.volume = 1;
            soff.SetActive(true);
            son.SetActive(false);
        }
        if (!sound)
        {
            AudioListener.volume = 0;
            son.SetActive(true);
            soff.SetActive(false);
        }
    }


    public void Low_vol()
    {
        GrapLow.GetComponent<Button>().interactable = false;
        GrapMed.GetComponent<Button>().interactable = true;
        GrapHigh.GetComponent<Button>().interactable = true;
        print("medium_vol");
        // Low_vol uses quality index 3, Medium_vol 4 and High_vol 5, each an index into the
        // project's quality levels. The button for the active level is disabled.
        QualitySettings.SetQualityLevel(3, true);
        PlayerPrefs.SetInt("graphics", 3);
    }
    public void Setquality()
    {
        // With no saved "graphics" value the read gives 0. Quality level 0 is then applied, and
        // none of the three branches below matches, so the buttons keep their current state.
        QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("graphics"), true);

        if(PlayerPrefs.GetInt("graphics") == 3)
        {
            GrapLow.GetComponent<Button>().interactable = false;
            GrapMed.GetComponent<Button>().interactable = true;
            GrapHigh.GetComponent<Button>().interactable = true;
        }
        if (PlayerPrefs.GetInt("graphics") == 4)
        {
            GrapLow.GetComponent<Button>().interactable = true;
            GrapMed.GetComponent<Button>().interactable = false;
            GrapHigh.GetComponent<Button>().interactable = true;
        }
        if (PlayerPrefs.GetInt("graphics") == 5)
        {
            GrapLow.GetComponent<Button>().interactable = true;
            GrapMed.GetComponent<Button>().interactable = true;
            GrapHigh.GetComponent<Button>().interactable = false;
        }

    }
    public void Medium_vol()
    {
        print("medium_vol");
        QualitySettings.SetQualityLevel(4, true);
        GrapLow.GetComponent<Button>().interactable = true;
        GrapMed.GetComponent<Button>().interactable = false;
        GrapHigh.GetComponent<Button>().interactable = true;
        PlayerPrefs.SetInt("graphics", 4);
    }
    public void High_vol()
    {
        print("medium_vol");
        QualitySettings.SetQualityLevel(5, true);
        GrapLow.GetComponent<Button>().interactable = true;
        GrapMed.GetComponent<Button>().interactable = true;
        GrapHigh.GetComponent<Button>().interactable = false;
        PlayerPrefs.SetInt("graphics", 5);
    }


}
