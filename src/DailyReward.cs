/*
 * Runs a seven-slot daily coin reward kept in PlayerPrefs. Start sets first-run keys (FF opens the
 * menu once; Daily seeds PlayDate, TotalDays 1 and RewardClaimed 0) and then calls dayCheck.
 * dayCheck compares now with the saved PlayDate: on the same day it either shows the panel or, if
 * the reward was already claimed, skips it; after one whole day it adds one to the streak, and
 * after two or more it resets the streak to 1. GiveGift then caps TotalDays at 7 and shows that
 * day's slot and amount. DailyClaim and FClaim add totalcoinsadded[totaldays - 1] through
 * AdsManager when it exists, otherwise straight into the Coins pref.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using ExtraLives;



public class DailyReward : MonoBehaviour
{
    public GameObject menuobj, thisobj;

    /// <summary>
    /// daytex, coinstexts and totalcoinsadded are all indexed by totaldays - 1, so each needs an
    /// entry for every day from 1 to 7.
    /// </summary>
    public Image[] daytex;
    public Text[] coinstexts;

    public DateTime current;
    public int totaldays;
    public bool rewardclaimed;
    public int[] totalcoinsadded;

    /// <summary>
    /// Blocks a second tap during the 0.5 s wait before Claim from adding the coins again.
    /// </summary>
    bool claiming;


    public Text coinstext;
    public GameObject maincam;
    public GameObject[] mainobjs;
    public GameObject _vehiclese;



    void OnEnable()
    {
    }
    public void HideAll()
    {
        for (int i = 0; i < mainobjs.Length; i++)
        {
        }
        ShowAnim();
    }
    void ShowAnim()
    {
        for (int i = 0; i < mainobjs.Length; i++)
        {
            mainobjs[i].SetActive(true);
            // MoveFrom places each object at local x 0 and slides it back to its set position over
            // half a second.
            iTween.MoveFrom(mainobjs[i], iTween.Hash("x", 0, "islocal", true, "time", 0.5));
        }
    }



    public void UpdateCoins()
    {
        coinstext.text = PlayerPrefs.GetInt("Coins").ToString();
    }


	// Use this for initialization
	void Start ()
    {
        claiming = false;
            UpdateCoins();
        if (PlayerPrefs.GetInt("FF") <= 0)
        {
            menuobj.SetActive(true);
            PlayerPrefs.SetInt("FF", 1);
        }

        if (PlayerPrefs.GetInt("Daily") <= 0)
        {
            PlayerPrefs.SetString("PlayDate", DateTime.Now.ToString());
        
            PlayerPrefs.SetInt("Daily", 1);
            PlayerPrefs.SetInt("TotalDays", 1);
            PlayerPrefs.SetInt("RewardClaimed", 0);
        }


        dayCheck();

	}
	
	public void dayCheck()
    {
            string playdate = PlayerPrefs.GetString("PlayDate");
            DateTime lastDate = Convert.ToDateTime(playdate);
            DateTime current = DateTime.Now;

            Debug.Log("LastDay: " + lastDate);
            Debug.Log("CurrDay: " + current);

            // diff.Days counts whole elapsed 24-hour periods, not calendar days: saved 23:00 and
            // now 08:00 the next day is 9 hours, so Days is 0 and it still counts as today.
            TimeSpan diff = current.Subtract(lastDate);


        if (diff.Days < 1 && PlayerPrefs.GetInt("RewardClaimed") == 0)
        {

                print("today");
                thisobj.SetActive(true);
             if (!menuobj.activeInHierarchy)
             {
                 HideAll();
             }
        }

        // Already claimed today: Claim enables the vehicle object and deactivates this panel.
        if (diff.Days < 1 && PlayerPrefs.GetInt("RewardClaimed") == 1)
        {

                print("today");
                Claim();
                thisobj.SetActive(false);
        }

        // Exactly one whole day passed: TotalDays 3 becomes 4 and the clock restarts from now.
        // Nothing in this branch or the next activates thisobj.
        if (diff.Days >= 1 && diff.Days < 2)
        {
            Debug.Log("New Reward!");
            
            
             PlayerPrefs.SetString("PlayDate", current.ToString());


                totaldays = PlayerPrefs.GetInt("TotalDays");

            PlayerPrefs.SetInt("TotalDays", totaldays + 1);

            PlayerPrefs.SetInt("RewardClaimed", 0);
            
        }

        // Two or more days passed, so the streak starts again at 1.
        if (diff.Days >= 2)
        {
            PlayerPrefs.SetInt("TotalDays", 1);
            PlayerPrefs.SetString("PlayDate", DateTime.Now.ToString());
            PlayerPrefs.SetInt("RewardClaimed", 0);


            Debug.Log("total days greater than 1");
        }

        print(PlayerPrefs.GetInt("TotalDays"));
        GiveGift();
    }



    void GiveGift()
    {
        // Every slot's text is masked first, and only the current day's amount is revealed below.
        for (int i = 0; i < coinstexts.Length; i++)
        {
            coinstexts[i].text = "?????";
        }

            totaldays = PlayerPrefs.GetInt("TotalDays");
            print(totaldays);

        // The streak stays on the last slot from day 7 on: a stored 8 is written back as 7.
        if (totaldays >= 7)
        {
            totaldays = 7;
            PlayerPrefs.SetInt("TotalDays", 7);
        }

        for (int i = 0; i < daytex.Length; i++)
        {

            daytex[i].gameObject.SetActive(false);
        }

        daytex[totaldays - 1].gameObject.SetActive(true);
        coinstexts[totaldays - 1].text = totalcoinsadded[totaldays - 1].ToString();
    }




    void ShowPointsEarned()
    {
        // Adds the coins after 0.8 s, then at 2 s Check reopens the menu and hides this panel.
        Invoke("IncreaseScore", 0.8f);
        Invoke("Check", 2f);
    }
    public void IncreaseScore()
    {
        // Coins go through AdsManager when its instance exists; otherwise the Coins pref is raised
        // directly, e.g. 150 + 50 = 200.
        if (AdsManager.Instance)
        {
            AdsManager.Instance.AddCoins(totalcoinsadded[totaldays - 1], true);
        }
        else
        {
            int score = PlayerPrefs.GetInt("Coins");
            score += totalcoinsadded[totaldays - 1];
            PlayerPrefs.SetInt("Coins", score);
        }

        UpdateCoins();

    }
    void Check()
    {
        menuobj.SetActive(true);
            thisobj.SetActive(false);
    }



    public void DailyClaim()
    {
        if (!claiming)
        {
            // The tapped button is the EventSystem's current selection, and it gets a punch-scale
            // as feedback.
            GameObject currentSelectedButton = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;

            iTween.PunchScale(currentSelectedButton, iTween.Hash("x", 0.1, "y", 0.1f, "time", 0.5f));
            claiming = true;
            // RewardClaimed 1 makes a later dayCheck on the same day take the skip branch.
            PlayerPrefs.SetInt("RewardClaimed", 1);
            IncreaseScore();
            Invoke("Claim", 0.5f);
        }
    }
    public void Claim()
    {


        _vehiclese.SetActive(true);
        this.gameObject.SetActive(false);
    }



    public void FirstClaim()
    {

        GameObject currentSelectedButton = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
        
        iTween.PunchScale(currentSelectedButton, iTween.Hash("x", 0.1, "y", 0.1f, "time", 0.5f));
        Invoke("FClaim", 0.5f);
    }
    /// <summary>
    /// After the first-run menu, adds the current day's coins, hides menuobj and reopens this panel
    /// with the slide-in.
    /// </summary>
    public void FClaim()
    {
        if (AdsManager.Instance)
        {
            AdsManager.Instance.AddCoins(totalcoinsadded[totaldays - 1], true);
        }
        else
        {
            int score = PlayerPrefs.GetInt("Coins");
            score += totalcoinsadded[totaldays - 1];
            PlayerPrefs.SetInt("Coins", score);
        }

        UpdateCoins();

        menuobj.SetActive(false);
        this.gameObject.SetActive(true);
        HideAll();

    }



}
