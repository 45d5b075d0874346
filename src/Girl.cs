/*
 * Drives a camera object, two effect objects and a full-screen fade. Start enables rccam and turns
 * both effects off, and GoAnim turns all three on. Alpha1 and Alpha2 raise or lower the fade's
 * CanvasGroup alpha by 4 per second, one step each frame, until it reaches 1 or 0, so a full fade
 * takes about a quarter of a second. Awake stores the instance in the static ins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using HighlightPlus;
using Facebook.Unity;
using RGSK;
using Stores;
using UnityEngine.Purchasing;
using TMPro;
using MyGame;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class Girl : MonoBehaviour
{

    public static Girl ins;

    public GameObject _girlobj;

    public GameObject screenfade;
    public GameObject effect1, effect2;
    public GameObject rccam;
      public GameObject cam3d;

    float alpha;

    public void Awake()
    {

        ins = this;

       
    }


    

    // Use this for initialization
    void Start ()
    {
        rccam.SetActive(true);
        
        effect1.SetActive(false);
        effect2.SetActive(false);

       

        if (!TutorialHandler.instance.isTutorialDone)
        {
            	
        }
          else{
            rccam.SetActive(true);
           
        }


        
       
        

    }


    IEnumerator Alpha1()
    {
        // Starts from the current alpha, so a fade that is already partway carries on instead of
        // jumping.
        alpha = screenfade.GetComponent<CanvasGroup>().alpha;
        while (alpha < 1.0f)
        {

            alpha += 4* Time.deltaTime;


            screenfade.GetComponent<CanvasGroup>().alpha = alpha;

            yield return null;
        }
    }
    IEnumerator Alpha2()
    {
        alpha = screenfade.GetComponent<CanvasGroup>().alpha;
        while (alpha > 0f)
        {

            alpha -= 4 * Time.deltaTime;


            screenfade.GetComponent<CanvasGroup>().alpha = alpha;

            yield return null;
        }
    }


    // Update is called once per frame
    void Update ()
    {
       
        
	}




    public void GoAnim()
    {
                    rccam.SetActive(true);
                    effect1.SetActive(true);
                    effect2.SetActive(true);
    }








}
