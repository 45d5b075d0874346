/*
 * Shows a stored price string in the attached Text at Start, picked by the unlock type set on the
 * component. Awake fetches the Text first, so it exists when SetPrice runs.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class SetPriceText : MonoBehaviour
{
    private Text price;
    public OnButtonClickUnlock.UnlockType type;

    void Awake()
    {
        price = GetComponent<Text>();
    }
    private void SetPrice()
    {
        switch (type)
        {
            // NoAds writes nothing, so the Text keeps whatever it already shows.
            case OnButtonClickUnlock.UnlockType.NoAds:
                break;

            // AdsManager product slots 0, 1 and 2 map to UnlockUpgrades, UnlockLevels and
            // UnlockAll. If no price is saved under that product id, the text is left unchanged.
            case OnButtonClickUnlock.UnlockType.UnlockUpgrades:
                if (PlayerPrefs.HasKey(AdsManager.Instance.productIds[0].id))
                {
                    price.text = PlayerPrefs.GetString(AdsManager.Instance.productIds[0].id);
                }
                break;

            case OnButtonClickUnlock.UnlockType.UnlockLevels:

                if (PlayerPrefs.HasKey(AdsManager.Instance.productIds[1].id))
                {
                    price.text = PlayerPrefs.GetString(AdsManager.Instance.productIds[1].id);
                }
                break;

            case OnButtonClickUnlock.UnlockType.UnlockAll:
                if (PlayerPrefs.HasKey(AdsManager.Instance.productIds[2].id))
                {
                    price.text = PlayerPrefs.GetString(AdsManager.Instance.productIds[2].id);
                }
                break;
        }
    }

    void Start()
    {
        SetPrice();
    }

}
