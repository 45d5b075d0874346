/*
 * Base for buttons whose subclass supplies OnClick. Without isAnimated, a click calls OnClick
 * directly. With it, a click restarts the "ButtonPress" tween and plays a sound, and OnClick runs
 * when that tween completes. If no tween is assigned, one with that id is searched for among the
 * object's components.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using RGSK;

[RequireComponent(typeof(Button))]
public abstract class OnButtonClick : MonoBehaviour {

	public bool isAnimated;
	DOTweenAnimation[] Anims;
	public DOTweenAnimation Anim; 

	public abstract void OnClick ();

	void Start()
	{
		print("ButtonStart" + gameObject.name);
		if(isAnimated)
		{
			if(Anim)
			{
				gameObject.GetComponent<Button>().onClick.AddListener(() => Anim.DORestartById("ButtonPress"));
				if(SoundManager.instance)
				{
					gameObject.GetComponent<Button>().onClick.AddListener(() => SoundManager.instance.PlaySound("Button", true));
				}
				Anim.onComplete.AddListener(OnClick); 
			}
			else
			{
				GetAnimandAddListener();
			}
		}
		else
		{
	    	gameObject.GetComponent<Button>().onClick.AddListener(OnClick);
		}
	}

	void GetAnimandAddListener()
	{
		Anims = gameObject.GetComponents<DOTweenAnimation>();

		foreach(DOTweenAnimation _anim in Anims)
		{
			if(_anim.id == "ButtonPress")
			{
				Anim = _anim;
			}
		}

		if(Anim)
		{
			gameObject.GetComponent<Button>().onClick.AddListener(() => Anim.DORestartById("ButtonPress"));
			if(SoundManager.instance)
			{
				gameObject.GetComponent<Button>().onClick.AddListener (() => SoundManager.instance.PlaySound("Button", true));
			}
			Anim.onComplete.AddListener(OnClick);
		}
		else
		{
			// With no matching tween yet, the search runs again on a later frame and keeps
			// retrying until one appears.
			Invoke("GetAnimandAddListener",0);
		}
	}

}
