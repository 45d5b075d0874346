/*
 * Runs the coin shop page. On start each price label is filled from PlayerPrefs by its product id,
 * and the coin label refreshes on every enable. Button names passed to StoreActions map to a
 * rewarded video for coins or to purchases of products 0 to 5, and Back hides the page after half
 * a second.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour
{
    public Text coinstext;

    public Text[] ratetexts;
    public AudioClip buttonsound;
    public static Shop ins;

    private void Awake()
    {
        ins = this;
    }
    private void OnEnable()
    {
        UpdateCoins();
    }
    
    void Start()
    {
        for(int i = 0; i < ratetexts.Length; i++)
        {
            // Label i shows the string saved under productIds[i].id, or "Buy" when none is saved.
            // productIds therefore needs at least as many entries as ratetexts.
            ratetexts[i].text = PlayerPrefs.GetString(AdsManager.Instance.productIds[i].id, "Buy");
        }
        UpdateCoins();
    }

    public void UpdateCoins()
    {
        coinstext.text = PlayerPrefs.GetInt("Coins").ToString();
    }

    

    public void StoreActions(string name1)
    {
        // Needs an AudioSource on this object.
        PlayButtonSound();
        if (name1 == "Cash")
        {
            AdsManager.Instance.ShowRewardedVideo(RewardType.Coins);
        }
        // Buy1 to Buy6 map in order to product indexes 0 to 5.
        if(name1=="Buy1")
        {
            Purchaser.Instance.BuyProductID(0);
            print("Buy1");
        }
        if (name1 == "Buy2")
        {
            Purchaser.Instance.BuyProductID(1);
            print("Buy2");
        }
        if (name1 == "Buy3")
        {
            Purchaser.Instance.BuyProductID(2);
            print("Buy3");
        }
        if (name1 == "Buy4")
        {
            Purchaser.Instance.BuyProductID(3);
            print("Buy4");
        }
        if (name1 == "Buy5")
        {
            Purchaser.Instance.BuyProductID(4);
            print("Buy5");
        }
        if (name1 == "Buy6")
        {
            Purchaser.Instance.BuyProductID(5);
            print("Buy6");
        }
        if (name1 == "Back")
        {
            Invoke("PreviousPage", 0.5f);
        }
    }
    void PreviousPage()
    {
        this.gameObject.SetActive(false);
    }
    void PlayButtonSound()
    {
        this.GetComponent<AudioSource>().clip = buttonsound;
        this.GetComponent<AudioSource>().Play();
    }
}
