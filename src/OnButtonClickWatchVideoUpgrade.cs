/*
 * Button subclass that asks GameManager for a rewarded video with the vehicle-unlock reward.
 */
using UnityEngine;
using UnityEngine.UI;
using RGSK;

[RequireComponent(typeof(Button))]
[HelpURL("http://www.flipwebapps.com/game-framework/advertising/")]
public class OnButtonClickWatchVideoUpgrade : OnButtonClick {

	public override void OnClick ()
	{
		GameManager.instance.ShowVideoForUpgrade();
	}

}
