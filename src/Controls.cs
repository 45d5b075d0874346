/*
 * Holds the game paused behind a control-choice panel: Start seeds the Auto and Steer preferences,
 * freezes time and syncs the auto toggle, and ControlActions saves the steering choice and resumes
 * play.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using MyGame;
using DG.Tweening;
using RGSK;



public class Controls : MonoBehaviour {
 
 public GameObject togglebutton;
 public static int autorace=1;
  

    // Use this for initialization
    void Start ()
    {
  
  if(!PlayerPrefs.HasKey("Auto")){PlayerPrefs.SetInt("Auto",1);}
  if(!PlayerPrefs.HasKey("Steer")){PlayerPrefs.SetInt("Steer",1);}
        // Time stays frozen until ControlActions sets it back to 1.
        Time.timeScale=0;
        CheckAutoButton();
    }

    void CheckAutoButton(){


        if(PlayerPrefs.GetInt("Auto") == 1){
            
        togglebutton.SetActive(true);
          print("1");
        }
         else {
           
          togglebutton.SetActive(false);
            print("2");
        }
        // autorace copies the stored Auto value, 1 or 2, into a static field that can be read
        // without an instance.
        autorace=PlayerPrefs.GetInt("Auto");

    }


    // Update is called once per frame
    void Update () {


    }

        public void ControlActions(int num)
        {
            PlayerPrefs.SetInt("Steer",num);
             DataLoader.steervalue=num;
             
             Time.timeScale=1;

        gameObject.SetActive(false);
        }
        public void AutoRace(){

         Check();

        }
        void Check(){

        print(PlayerPrefs.GetInt("Auto"));

          // Flips Auto between 1 and 2; any other stored value is left as it is and the button is
          // not refreshed.
          if(PlayerPrefs.GetInt("Auto") == 1){

            PlayerPrefs.SetInt("Auto",2);
         CheckAutoButton();
          }

         

             else if(PlayerPrefs.GetInt("Auto") == 2){
         PlayerPrefs.SetInt("Auto",1);
         CheckAutoButton();

          }
    
        
          
      
        }
  
}
