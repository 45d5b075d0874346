/*
 * Drives a popup used for both rating and sharing; the object's name picks which AdsManager
 * message it shows. Each enable scales it in from zero over 0.5 s, and every button closes it half
 * a second after its action.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Rate : MonoBehaviour {

    public Text _ratetext;
    public AudioClip buttonsound;
    private void PlayButtonSound() {
        this.GetComponent<AudioSource>().clip = buttonsound;
        this.GetComponent<AudioSource>().Play();
    }
    void OnEnable() {
        iTween.ScaleFrom(this.gameObject,iTween.Hash("x",0,"y",0,"time",0.5f));
        if (this.gameObject.name == "Rate")
        {
            _ratetext.text = AdsManager.Instance.rateMessage;
        }
        if (this.gameObject.name == "Share")
        {
            _ratetext.text = AdsManager.Instance.shareMessage;
        }
    }
    void Update() {
    }

    public void RateActions(string name1) {
        PlayButtonSound();
        if (name1 == "Rate") {
            AdsManager.Instance.RateGame();
            Invoke("CloseRate", 0.5f);
        }
        if (name1 == "Later") {
            Invoke("CloseRate",0.5f);
        }
        if (name1 == "Share") {
            FacebookHandler.Instance.Share();
            Invoke("CloseRate",0.5f);
        }
    }

    /// <summary>
    /// Closing only deactivates the object, so the next enable replays the scale-in and reloads the
    /// message.
    /// </summary>
    void CloseRate() {
        this.gameObject.SetActive(false);
    }

}
