/*
 * Button subclass that maps its inspector-chosen UnlockType to a purchase: UnlockUpgrades,
 * UnlockLevels and UnlockAll buy product ids 0, 1 and 2.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class OnButtonClickUnlock : OnButtonClick {

	public enum UnlockType { NoAds, UnlockUpgrades, UnlockLevels, UnlockAll }

	public UnlockType type;
	
	public override void OnClick ()
	{
		switch (type)
	    {
		    // NoAds starts no purchase.
		    case UnlockType.NoAds :
			break;
		    case UnlockType.UnlockUpgrades : Purchaser.Instance.BuyProductID(0);
			break;
		    case UnlockType.UnlockLevels : Purchaser.Instance.BuyProductID(1);
			break;
		    case UnlockType.UnlockAll : Purchaser.Instance.BuyProductID(2);
			break;
		    default:
		        break;
		}
	}
}
