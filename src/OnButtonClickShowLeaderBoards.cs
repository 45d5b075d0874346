/*
 * Button subclass whose click opens the leaderboard through the PlayGameServicesHandler instance.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
[HelpURL("http://www.flipwebapps.com/game-framework/advertising/")]
public class OnButtonClickShowLeaderBoards : OnButtonClick {

	public override void OnClick ()
	{
		PlayGameServicesHandler.Instance.ShowLeaderBoard ();
	}

}
