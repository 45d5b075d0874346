/*
 * Button subclass whose click shows more games through the AdsManager instance.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
[HelpURL("http://www.flipwebapps.com/game-framework/advertising/")]
public class OnButtonClickShowMoreGames : OnButtonClick {

	public override void OnClick ()
	{
		AdsManager.Instance.ShowMoreGames ();
	}

}
