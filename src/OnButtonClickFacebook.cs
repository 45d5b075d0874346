/*
 * Button subclass whose click calls Share on the FacebookHandler instance.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
[HelpURL("http://www.flipwebapps.com/game-framework/advertising/")]
public class OnButtonClickFacebook : OnButtonClick {

	public override void OnClick ()
	{
		FacebookHandler.Instance.Share ();
	}

}
