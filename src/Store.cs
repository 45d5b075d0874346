/*
 * Runs the premium store page, whose buttons buy products 6 to 9, 14 and 15 and whose price labels
 * come from PlayerPrefs keyed by product id. A separate shop panel, hidden in Awake, opens half a
 * second after the Shop button; Back hides this page after the same delay.
 */
using UnityEngine;
using UnityEngine.UI;

public class Store : MonoBehaviour
{
    public static Store ins;
    public GameObject shopanel;
    public Text coinstext;
    public Text[] ratetexts;
    public AudioClip buttonsound;
    private void Awake()
    {
        ins = this;
        shopanel.SetActive(false);
    }
    private void OnEnable()
    {
        UpdateCoins();
        for (int i = 0; i < ratetexts.Length; i++)
        {
            // Label i reads product i+6, so six labels read products 6 to 11 before the next two
            // lines replace slots 4 and 5 with products 14 and 15. ratetexts therefore needs at
            // least six entries.
            ratetexts[i].text = PlayerPrefs.GetString(AdsManager.Instance.productIds[i+6].id, "Buy");
        }
        ratetexts[4].text = PlayerPrefs.GetString(AdsManager.Instance.productIds[14].id, "Buy");
        ratetexts[5].text = PlayerPrefs.GetString(AdsManager.Instance.productIds[15].id, "Buy");
    }

    public void UpdateCoins()
    {
        coinstext.text = PlayerPrefs.GetInt("Coins").ToString();
    }
    void Start()
    {
        
    }

    public void StoreActions(string name1)
    {
        // PlayButtonSound needs an AudioSource on this object.
        PlayButtonSound();
        // Buy1 to Buy4 map to products 6 to 9, and 3Cars and 6cars to products 14 and 15.
        if (name1 == "Buy1")
        {
            Purchaser.Instance.BuyProductID(6);
            print("no ads");
        }
        if (name1 == "Buy2")
        {
            Purchaser.Instance.BuyProductID(7);
            print("unlock all cars");
        }
        if (name1 == "Buy3")
        {
            Purchaser.Instance.BuyProductID(8);
            print("unlock all levels");
        }
        if (name1 == "Buy4")
        {
            Purchaser.Instance.BuyProductID(9);
            print("unlock all");
        }
        if (name1 == "Back")
        {
            Invoke("PreviousPage", 0.5f);
        }
        if(name1=="Shop")
        {
            Invoke("ShopPage", 0.5f);
        }
        if(name1=="3Cars")
        {
            Purchaser.Instance.BuyProductID(14);
        }
        if(name1=="6cars")
        {
            Purchaser.Instance.BuyProductID(15);
        }
    }

    void ShopPage()
    {
        shopanel.SetActive(true);
    }

    void PreviousPage()
    {
        this.gameObject.SetActive(false);
    }
    public void PlayButtonSound()
    {
        this.GetComponent<AudioSource>().clip = buttonsound;
        this.GetComponent<AudioSource>().Play();
    }
}
