/*
 * Runs a reward panel after a race. Enabling it slides the reward cards in from local x 0, hides
 * every racer listed by RankManager, and then shows the cards one by one with a looping wobble.
 * The first card click picks at random either an immediate reward or a rewarded video, the video
 * only when the internet is reachable. GiveRewards then rolls one of nine outcomes, stores an
 * upgrade or coins, and swaps the clicked card's sprite to match. After a short delay it opens the
 * win panel for the current mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using RGSK;

public class Reward1 : MonoBehaviour
{

   

    public GameObject[] rewardobjs;
    public bool rewardselected;
    /// <summary>
    /// Set in Awake so other code can reach the active panel through the class without a reference.
    /// </summary>
    public static Reward1 ins;

    public GameObject levelwin,mode3win;

    public Sprite Cash,speed,acceleration,nitro,car3,car5;
    /// <summary>
    /// The card the player clicked, taken from the EventSystem in RewardClicked. GiveRewards writes
    /// its sprite, so this must be set before GiveRewards runs.
    /// </summary>
    public GameObject selectedobj;

    public AudioClip buttonsound;
    void PlayButtonSound()
    {
        // Needs an AudioSource on this object; the clip is reassigned on each call before playing.
        this.GetComponent<AudioSource>().clip = buttonsound;
        this.GetComponent<AudioSource>().Play();
    }

    private void Awake()
    {
        ins = this;
    }

    private void OnEnable()
    {
        for(int i =0;i < rewardobjs.Length; i++)
        {
            // MoveFrom animates each card over 0.5 seconds from local x 0 back to where it
            // currently sits.
            iTween.MoveFrom(rewardobjs[i], iTween.Hash("x", 0, "islocal", true, "time", 0.5));
        }
        for (int i = 0; i < RankManager.instance.totalRacers; i++)
        {
            RankManager.instance.racerRanks[i].racer.SetActive(false);
        }
        // Started by name, so StopCoroutine("PlayAnim") can halt it.
        StartCoroutine("PlayAnim");
    }
    IEnumerator PlayAnim()
    {
        for(int i =0 ;i < rewardobjs.Length; i++)
        {
            // The wait comes before each card, so with four cards they appear at 0.1, 0.2, 0.3 and
            // 0.4 seconds.
            yield return new WaitForSeconds(0.1f);
            rewardobjs[i].SetActive(true);
            // Punches the card 45 degrees around z after a 0.5 second delay and repeats the punch
            // forever.
            iTween.PunchRotation(rewardobjs[i], iTween.Hash("amount",new Vector3(0,0,45),"delay",0.5f,"looptype",iTween.LoopType.loop));
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void RewardClicked()
    {
        // rewardselected lets only the first click count; later clicks do nothing while it stays
        // true.
        if (!rewardselected)
        {
            PlayButtonSound();
            selectedobj = EventSystem.current.currentSelectedGameObject;
            rewardselected = true;

            // The int overload of Random.Range excludes the upper bound, so rand is 0 or 1, an
            // even split between a direct reward and the video path.
            int rand = Random.Range(0, 2);
            if (rand == 0)
            {
                GiveRewards();
            }
            if (rand == 1)
            {
                if (ReadXML.IsInternetAvailable())
                {
                    AdsManager.Instance.ShowRewardedVideo(RewardType.Reward1);
                }
                else
                {
                    // With no connection the reward is granted at once instead of through the
                    // video.
                    GiveRewards();
                }
            }
        }

    }

    void CloseObj()
    {
        // Mode 3 has its own win panel; every other mode uses levelwin.
        if (ModeSelection.modeselected != 3)
        {
            levelwin.SetActive(true);
        }
        else
        {
            mode3win.SetActive(true);
        }
             
    }

    public void CloseReward()
    {
        Invoke("CloseObj", 0.5f);
    }

   

    public void GiveRewards()
    {
        // num runs from 0 to 8. Rolls 0, 7 and 8 pay 500 coins, 2 pays 250 and 4 pays 100. Rolls
        // 1, 3, 5 and 6 raise speed, acceleration or nitro, or unlock vehicle 3, and pay coins
        // instead when the stat would pass its cap or the car is already unlocked.
        int num = Random.Range(0, 9);
        if (num == 0)
        {
            selectedobj.GetComponent<Image>().sprite = Cash;
            AdsManager.Instance.ShowToast("Reward Success");
            AdsManager.Instance.AddCoins(500,true);
            Invoke("CloseObj", 1f);
        }
        if (num == 1)
        {
            // Stats are stored per vehicle under the key name followed by
            // VehicleSelection.vehicleselected, and read as 0 when absent.
            int speed = PlayerPrefs.GetInt("CarSpeed" + VehicleSelection.vehicleselected);

            speed = speed + 10;
            // Speed rises in steps of 10 up to 300. A stored 290 becomes 300 and is saved; a
            // stored 295 would become 305, so the roll pays 500 coins and the saved value stays
            // 295.
            if (speed > 300)
            {
                selectedobj.GetComponent<Image>().sprite = Cash;
                speed = 300;
                AdsManager.Instance.ShowToast("Reward Success");
                AdsManager.Instance.AddCoins(500, true);
                Invoke("CloseObj", 1f);
            }
            else
            {
                selectedobj.GetComponent<Image>().sprite = this.speed;
                PlayerPrefs.SetInt("CarSpeed" + VehicleSelection.vehicleselected, speed);
                AdsManager.Instance.ShowToast("Congrtulations!.. Your Car Speed  Increases to " + speed);
                Invoke("CloseObj", 0.5f);
            }
        }
        if (num == 2)
        {
            selectedobj.GetComponent<Image>().sprite = Cash;
            AdsManager.Instance.ShowToast("Reward Success");
            AdsManager.Instance.AddCoins(250, true);
            Invoke("CloseObj", 1f);

        }
        if (num == 3)
        {
            int acc = PlayerPrefs.GetInt("Acceleration" + VehicleSelection.vehicleselected);
            acc = acc + 5;
            // Acceleration rises by 5 up to 100. For example, 95 becomes 100 and is saved, while
            // 98 becomes 103 and pays 500 coins instead.
            if (acc > 100)
            {
                selectedobj.GetComponent<Image>().sprite = Cash;
                AdsManager.Instance.ShowToast("Reward Success");
                AdsManager.Instance.AddCoins(500, true);
                Invoke("CloseObj", 0.5f);
            }
            else
            {
                selectedobj.GetComponent<Image>().sprite = acceleration;
                PlayerPrefs.SetInt("Acceleration" + VehicleSelection.vehicleselected, acc);
                AdsManager.Instance.ShowToast("Congrtulations!.. Your Car Acceleration Increases to " + acc);
                Invoke("CloseObj", 1f);
            }
        }
        if (num == 4)
        {
            selectedobj.GetComponent<Image>().sprite = Cash;
            AdsManager.Instance.ShowToast("Reward Success");
            AdsManager.Instance.AddCoins(100, true);
            Invoke("CloseObj", 1f);

        }
        if (num == 5)
        {
            int nitro = PlayerPrefs.GetInt("Nitro" + VehicleSelection.vehicleselected);
            nitro = nitro + 1;
            // Nitro rises by 1 up to 10; a vehicle already at 10 gets 100 coins.
            if (nitro > 10)
            {
                selectedobj.GetComponent<Image>().sprite = Cash;
                AdsManager.Instance.ShowToast("Reward Success");
                AdsManager.Instance.AddCoins(100, true);
                Invoke("CloseObj", 1f);
            }
            else
            {
                selectedobj.GetComponent<Image>().sprite = this.nitro;
                PlayerPrefs.SetInt("Nitro" + VehicleSelection.vehicleselected, nitro);
                AdsManager.Instance.ShowToast("Congrtulations!.. Your Car Nitro Increases to " + nitro);
                Invoke("CloseObj", 1f);
            }
        }
        if (num == 6)
        {
            // Vehicle 3 counts as locked while its key reads 0; this branch sets the key to 1.
            if (PlayerPrefs.GetInt("Vehicle" + 3) == 0)
            {
                selectedobj.GetComponent<Image>().sprite = car3;
                PlayerPrefs.SetInt("Vehicle" + 3, 1);
                AdsManager.Instance.ShowToast("Congrtulations!.. 3rd Car Unlocked ");
                Invoke("CloseObj", 1f);
            }
            else
            {
                selectedobj.GetComponent<Image>().sprite = Cash;
                AdsManager.Instance.ShowToast("Reward Success");
                AdsManager.Instance.AddCoins(500, true);
                Invoke("CloseObj", 1f);
            }
        }
        if(num ==7 || num == 8)
        {
            selectedobj.GetComponent<Image>().sprite = Cash;
            AdsManager.Instance.ShowToast("Reward Success");
            AdsManager.Instance.AddCoins(500, true);
            Invoke("CloseObj", 1f);
        }

    }
}
