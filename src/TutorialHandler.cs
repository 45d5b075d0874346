/*
 * Runs a one-time, timed tutorial and records its completion in PlayerPrefs under "MyTutorial".
 * Awake hides the first child and reads the flag; when the flag is 1, it marks the tutorial done
 * and hides the controllertype object. ShowTutorial then either starts one of two reveal
 * coroutines, chosen by DataLoader.steervalue, or hides the panels if the tutorial is already
 * done. Each coroutine ends in TutorialDone, which stores the flag as 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RGSK;
using UnityEngine.UI;

public class TutorialHandler : MonoBehaviour
{
	public static TutorialHandler instance;

	public bool isTutorialDone;

	public GameObject Content;

	public GameObject[] tutorialobjs;

	public GameObject[] tutorialtexts;

	public GameObject _panel;
	public GameObject _panel2;
	public GameObject[] tutorialobjs2;

	public GameObject[] tutorialtexts2;

	public GameObject tilt;
	public GameObject buttonsobj;
	GameObject _controllertype;

	private void Awake()
	{
		instance = this;
		_controllertype = GameObject.Find("controllertype");
		Content = transform.GetChild(0).gameObject;
		Content.SetActive(false);

		if (!PlayerPrefs.HasKey("MyTutorial"))
		{
			PlayerPrefs.SetInt("MyTutorial", 0);
		}

		// Any stored value other than 0 or 1 leaves isTutorialDone at its serialized value.
		int T = PlayerPrefs.GetInt("MyTutorial");

		if (T == 0)
		{
			isTutorialDone = false;
		}

		if (T == 1)
		{
			isTutorialDone = true;
			_controllertype.SetActive(false);
        }

	}
	bool tutorialShown;

	/// <summary>
	/// tutorialShown lets this body run only once per instance, so later calls do nothing.
	/// steervalue 1 plays the tilt steps and 2 plays the button steps. Any other value shows nothing.
	/// </summary>
	public void ShowTutorial()
    {
        if (tutorialShown == false)
        {
        tutorialShown = true;
		Debug.LogError(isTutorialDone);

		if (isTutorialDone == false)
		{
			if (DataLoader.steervalue==1)
            {
			// Every step starts hidden. tutorialtexts must be at least as long as tutorialobjs,
			// since both arrays use the same index.
			for (int i = 0; i < tutorialobjs.Length; i++)
			{
				tutorialobjs[i].SetActive(false);

				tutorialtexts[i].SetActive(false);
			}
			tilt.SetActive(true);
            _panel.SetActive(true);
			StartCoroutine("ShowAnim");
			}

			if (DataLoader.steervalue == 2)
			{
				for (int i = 0; i < tutorialobjs2.Length; i++)
				{
					tutorialobjs2[i].SetActive(false);

					tutorialtexts2[i].SetActive(false);
				}
				buttonsobj.SetActive(true);
				_panel2.SetActive(true);
				StartCoroutine("ShowAnim2");
			}

		}
		else
		{
			_controllertype.SetActive(false);
			_panel2.SetActive(false);
			_panel.SetActive(false);
			Content.SetActive(false);
		}
		}
	}

	IEnumerator ShowAnim2()
	{
		// Example with four entries: items appear at 2, 4, 6 and 8 seconds, each one hiding the
		// previous text. At i = 2 (6 s), PlayGirlGo is scheduled for 7.5 s, and TutorialDone runs
		// at 8.5 s.
		for (int i = 0; i < tutorialobjs2.Length; i++)
		{
			yield return new WaitForSeconds(2f);

			tutorialobjs2[i].SetActive(true);

			tutorialtexts2[i].SetActive(true);

			if (i > 0)
			{
				tutorialtexts2[i - 1].SetActive(false);
			}
			if (i == tutorialobjs2.Length - 2)
			{
				Invoke("PlayGirlGo", 1.5f);
			}
		}
		yield return new WaitForSeconds(.5f);
		TutorialDone();
	}
	IEnumerator ShowAnim()
	{
		for (int i = 0; i < tutorialobjs.Length; i++)
		{
			yield return new WaitForSeconds(2f);

			tutorialobjs[i].SetActive(true);

			tutorialtexts[i].SetActive(true);

			if (i > 0)
			{
				tutorialtexts[i - 1].SetActive(false);
			}
			if (i == tutorialobjs.Length - 2)
			{
				Invoke("PlayGirlGo", .1f);
			}
		}
		yield return new WaitForSeconds(.5f);
		TutorialDone();
	}

	void PlayGirlGo()
    {
		Girl.ins.GoAnim();
    }

	public void TutorialDone()
	{
		PlayerPrefs.SetInt("MyTutorial", 1);
		_panel.SetActive(false);
		_panel2.SetActive(false);
		// Index 3 needs at least four entries in both text arrays. With exactly four, this hides
		// the final text, which the coroutines leave showing.
		tutorialtexts[3].SetActive(false);
		tutorialtexts2[3].SetActive(false);
		PlayerPrefs.Save();
		isTutorialDone = true;

	}
}
