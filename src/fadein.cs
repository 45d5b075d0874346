/*
 * Fades a CanvasGroup from 0 up to 1 at 2 per second, about half a second, and starts the fade
 * again each time it finishes, so it loops while enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



public class fadein : MonoBehaviour {
    public GameObject screenfade;

    float alpha;
    
	   
    void OnEnable() {
		
		StartCoroutine("Alpha1");
    }

    void OnDisable() {
		StopCoroutine("Alpha1");
        
    }

    void Update()
    {
        
      
    }


    IEnumerator Alpha1()
    {
        alpha = 0;
        while (alpha < 1.0f)
        {

            alpha += 2.0f * Time.deltaTime;

            screenfade.GetComponent<CanvasGroup>().alpha = alpha;

            yield return null;
        }
        StartCoroutine("Alpha1");
    }

   

}
