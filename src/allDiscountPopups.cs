using UnityEngine;
using EasingCore;
using RTLTMPro;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using ExtraLives;
#if UNITY_PURCHASING
using UnityEngine.Purchasing;
#endif 

public class allDiscountPopups : MonoBehaviour

{
    public GameObject _unlockalllevels,UnlockThreeCars,UnlockSixCars,UnlockAllCars;
    public Text _unlockalllevelsprice,_unlock3Carsprice,_unlock6Carsprice,_unlockAllCarsprice;


    public static allDiscountPopups ins = null;

    public static int ShowRandomDiscountPopup;
    #region unlock all levels
    private void Awake()
    {
        ins = this;
    }
    void ShowUnlockAllLevels()

    {


                _unlockalllevels.SetActive(true);
        _unlockalllevelsprice.text=PlayerPrefs.GetString(AdsManager.Instance.productIds[8].id, "Buy");

            

    }
    void ShowUnlock_3cars()

    {

          if(PlayerPrefs.GetInt("Vehicle" + 5) == 1 && PlayerPrefs.GetInt("Vehicle" + 6) == 1 &&  PlayerPrefs.GetInt("Vehicle" + 7) == 1)
          {
              return;
          }

                UnlockThreeCars.SetActive(true);
        _unlock3Carsprice.text=PlayerPrefs.GetString(AdsManager.Instance.productIds[14].id, "Buy");

            

    }
    void ShowUnlock_6cars()

    {

          if(PlayerPrefs.GetInt("Vehicle" + 8) == 1 && PlayerPrefs.GetInt("Vehicle" + 9) == 1 && PlayerPrefs.GetInt("Vehicle" +10) == 1 && PlayerPrefs.GetInt("Vehicle" + 11) == 1 && PlayerPrefs.GetInt("Vehicle" +12) == 1 && PlayerPrefs.GetInt("Vehicle" + 13) == 1)
          {
              return;
          }

                UnlockSixCars.SetActive(true);
        _unlock6Carsprice.text=PlayerPrefs.GetString(AdsManager.Instance.productIds[15].id, "Buy");

            

    }
    void ShowUnlock_Allcars()

    {
        
          if(PlayerPrefs.GetInt("AllVehicle") == 1 )
          {
              return;
          }

                UnlockAllCars.SetActive(true);
        _unlockAllCarsprice.text=PlayerPrefs.GetString(AdsManager.Instance.productIds[7].id, "Buy");

            

    }
    public void HideUnlock_3cars()

    { 
                UnlockThreeCars.SetActive(false);

            

    }
    public void HideUnlock_6cars()

    {
                UnlockSixCars.SetActive(false);

            

    }
    public void HideUnlock_Allcars()

    {
                UnlockAllCars.SetActive(false);

            

    }
    public void HideUnlockallLevels()

    {
        _unlockalllevels.gameObject.SetActive(false);

    }

    public void Unlock3CarsClick()
    {
        Purchaser.Instance.BuyProductID(14);
    }
    public void Unlock6CarsClick()
    {
        Purchaser.Instance.BuyProductID(15);
    }
    public void UnlockAllCarsClick()
    {
        Purchaser.Instance.BuyProductID(7);
    }
    public void UnlockAllLevelsClick()
    {
        Purchaser.Instance.BuyProductID(8);
    }
    public void showDiscountHear(){
        ShowRandomDiscountPopup = Random.Range(0, 4);
        if (ShowRandomDiscountPopup == 0) ShowUnlockAllLevels();
        if (ShowRandomDiscountPopup == 1) ShowUnlock_3cars();
        if (ShowRandomDiscountPopup == 2) ShowUnlock_6cars();
        if (ShowRandomDiscountPopup == 3) ShowUnlock_Allcars();
    }
    #endregion


    }
