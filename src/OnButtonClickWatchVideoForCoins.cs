/*
 * Button subclass that asks GameManager for a rewarded video, passing this button's Coins as the
 * reward amount.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
[HelpURL("http://www.flipwebapps.com/game-framework/advertising/")]
public class OnButtonClickWatchVideoForCoins : OnButtonClick {

	public int Coins;

	public override void OnClick ()
	{
		GameManager.instance.ShowVideoForCoins(Coins);
	}

}
