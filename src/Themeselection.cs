/*
 * Runs the theme selection page. Each refresh counts gold, silver and bronze finishes across 45
 * saved position keys. Start then uses the gold count, together with results stored under the
 * level-15 keys, to enable or lock the second and third theme buttons. Picking a theme stores it
 * in the static themeselected and opens the levels page. NextZone opens a purchase panel for a
 * locked theme, and several actions start in-app purchases by product index.
 */
using UnityEngine;
using UnityEngine.UI;

public class Themeselection : MonoBehaviour
{
    /// <summary>
    /// Static, so the chosen theme and level survive scene loads for other code to read.
    /// </summary>
    public static int themeselected = 1;
    public static int levelselected =1;
    public Text coinstext;
    public AudioClip buttonsound;
    public GameObject modepanel, levelspanel,theme2,theme3;
    public static Themeselection ins;

    public GameObject _nextzone, _unlockalllevels;

    public Text goldtext, silvertext, bronztext;

    public int gold, silver, bronze;

    public GameObject _zonepanel,_zonepanel2;
    public Text buy2, buy3;

    private void Awake()
    {
        ins = this;
    }
    private void OnEnable()
    {
        UpdateCoins();
    }
    public void UpdateCoins()
    {
        coinstext.text = PlayerPrefs.GetInt("Coins").ToString();        
        CheckTotalGold();
    }
    void CheckTotalGold()
    {
        gold = 0;
        silver = 0;
        bronze = 0;
        // Reads keys built as "Position" + i + level, with i from 1 to 3 and level from 1 to 15;
        // for example i=2, j=4 gives "Position25". A stored 1, 2 or 3 counts as gold, silver or
        // bronze. Any other value, including 0 for a missing key, counts as nothing.
        for (int j=0;j<15;j++)
        {
            for (int i = 1; i < 4; i++)
            {
                if (PlayerPrefs.GetInt("Position" + i + (j + 1)) == 1)
                {
                    gold++;
                }
                if (PlayerPrefs.GetInt("Position" + i + (j + 1)) == 2)
                {
                    silver++;
                }
                if (PlayerPrefs.GetInt("Position" + i + (j + 1)) == 3)
                {
                    bronze++;
                }
            }
        }
       
        goldtext.text = gold.ToString();
        silvertext.text = silver.ToString();
        bronztext.text = bronze.ToString();
        print(gold);
    }
    /// <summary>
    /// Uses gold as counted by the latest UpdateCoins call. On first enable Start runs after
    /// OnEnable, so the count is current when Start calls this.
    /// </summary>
    public void CheckThemes()
    {
        if (gold < 10)
        {
            theme2.GetComponent<Button>().interactable = false;
            theme3.GetComponent<Button>().interactable = false;
        }

        // The blocks run in order, so with 25 or more gold this 10-gold block runs first. With 12
        // gold and a 1 to 3 stored under "Position115", theme2 is enabled and theme3 stays locked.
        if (gold >= 10)
        {
            print("reached here");
            if (PlayerPrefs.GetInt("Position" + 1 + 15) == 1 || PlayerPrefs.GetInt("Position" + 1 + 15) == 2 || PlayerPrefs.GetInt("Position" + 1 + 15) == 3)
            {
                theme2.GetComponent<Button>().interactable = true;
            }
            theme3.GetComponent<Button>().interactable = false;
        }
        // At 25 gold theme3 is enabled and the next-zone and unlock-all objects are hidden. theme2
        // can also be enabled here by a 1 to 3 stored under "Position215".
        if (gold >= 25)
        {
            if (PlayerPrefs.GetInt("Position" + 2 + 15) == 1 || PlayerPrefs.GetInt("Position" + 2 + 15) == 2 || PlayerPrefs.GetInt("Position" + 2 + 15) == 3)
            {
                theme2.GetComponent<Button>().interactable = true;
            }
            theme3.GetComponent<Button>().interactable = true;
            _nextzone.SetActive(false);
            _unlockalllevels.SetActive(false);
        }
    }
    void Start()
    {
        buy2.text = PlayerPrefs.GetString(AdsManager.Instance.productIds[11].id);
        buy3.text = PlayerPrefs.GetString(AdsManager.Instance.productIds[12].id);

        CheckThemes();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Back()
    {
        PlayButtonSound();
        Invoke("PreviousPage", 0.5f);
    }

    void PreviousPage()
    {
        print("show previous page");
        modepanel.SetActive(true);
        this.gameObject.SetActive(false);
    }

    public void ThemeActions(int num)
    {
        PlayButtonSound();
        // themeselected is set at once, while the page switch waits 0.5 seconds.
        themeselected = num;
        print("reached here");
        Invoke("Nextpage", 0.5f);
    }

    public void unloccklevels()
    {
        // Buys product 8, the same purchase as Unlockalllevels in NextActions.
        Purchaser.Instance.BuyProductID(8);
    }

    public void NextActions(string name1)
    {
        if (name1 == "NextZone")
        {
            
            Invoke("NextZone", 0.5f);
        }
        if(name1=="ZoneBuy2")
        {
            Purchaser.Instance.BuyProductID(11);
        }
        if (name1 == "ZoneBuy3")
        {
            Purchaser.Instance.BuyProductID(12);
        }
        if (name1 == "CloseZone2")
        {
            Invoke("Zone2Close", 0.5f);
        }
        if (name1 == "CloseZone3")
        {
            Invoke("Zone3Close", 0.5f);
        }
        if (name1 == "Unlockalllevels")
        {
            Purchaser.Instance.BuyProductID(8);
        }
    }

    void Zone2Close()
    {
        _zonepanel.SetActive(false);
    }
    void Zone3Close()
    {
        _zonepanel2.SetActive(false);
    }

    /// <summary>
    /// Opens the panel for the first locked theme only; with both themes enabled it does nothing.
    /// </summary>
    void NextZone()
    {
        if (!theme2.GetComponent<Button>().interactable)
        {
            _zonepanel.SetActive(true);
            return;
        }
        if (!theme3.GetComponent<Button>().interactable)
        {
            {
                _zonepanel2.SetActive(true);
                return;
            }
        }
    }

    void Nextpage()
    {
        print("reached here");
        levelspanel.SetActive(true);
        this.gameObject.SetActive(false);
    }

    void PlayButtonSound()
    {
        this.GetComponent<AudioSource>().clip = buttonsound;
        this.GetComponent<AudioSource>().Play();
    }
}
