/*
 * Loads and shows one Audience Network interstitial ad at a time, falling back to the AdsManager
 * skippable video when none is ready. LoadInterstitial must run first: its load callback sets
 * isLoaded, ShowInterstitial consumes that flag, and the close callback or OnDestroy disposes the
 * ad.
 */
using UnityEngine;
using AudienceNetwork;

public class FacebookAdsHandler : MonoBehaviour 
{
	private static FacebookAdsHandler _instance;
    private InterstitialAd interstitialAd;
	private bool isLoaded;
	private bool didClose;

	/// <summary>
	/// Falls back to a scene search only if Awake has not set the instance yet.
	/// </summary>
	public static FacebookAdsHandler Instance {

		get {

			if (_instance == null) {
				_instance = FindObjectOfType<FacebookAdsHandler> ();
			}

			return _instance;
		}
	}


	void Awake () {

		_instance = this;
	
	}
	void Start () {

	}


	// Update is called once per frame
	void Update () {

	}

	public void LoadInterstitial () {
		// Each call creates a fresh ad object, and its callbacks are attached before LoadAd starts
		// the request.
		this.interstitialAd = new InterstitialAd (AdsManager.Instance.facebookIntersitialID);
		this.interstitialAd.Register (this.gameObject);

		// Set delegates to get notified on changes or when the user interacts with the ad.
		this.interstitialAd.InterstitialAdDidLoad = delegate () 
		{

			Debug.Log ("Interstitial ad loaded.");
			this.isLoaded = true;
			this.didClose = false;
		};

		this.interstitialAd.InterstitialAdDidFailWithError = delegate(string error) 
		{
			Debug.Log ("Interstitial ad failed to load with error: " + error);
		};

		this.interstitialAd.InterstitialAdWillLogImpression = delegate() 
		{
			Debug.Log ("Interstitial ad logged impression.");
		};

		this.interstitialAd.InterstitialAdDidClick = delegate() 
		{
			Debug.Log ("Interstitial ad clicked.");
		};

		this.interstitialAd.interstitialAdDidClose = delegate () 
		{
			Debug.Log ("Interstitial ad did close.");
			this.didClose = true;
				if (this.interstitialAd != null) {
					this.interstitialAd.Dispose ();
				}
		

		};

		this.interstitialAd.interstitialAdActivityDestroyed = delegate () 
		{
			// Logs only when the activity ends without the close callback having run.
			if (!this.didClose) {
				Debug.Log ("Interstitial activity destroyed without being closed first.");
				Debug.Log ("Game should resume.");
			}
		};

		// Initiate the request to load the ad.
		this.interstitialAd.LoadAd ();
	}

	public bool  ShowInterstitial() 
	{
		bool shown = false;


		// Both branches return true, so callers always get true.
		if (isLoaded) {
			
			Debug.Log ("facebookInterstetial");
		
			shown = true;
			this.interstitialAd.Show ();
			// Cleared so the same ad is not shown twice; LoadInterstitial must be called again
			// before the next show.
			this.isLoaded = false;


		} else {
			Debug.Log ("otherfacebookInterstetial");
		
			AdsManager.Instance.ShowSkippableVideoAd();
			shown = true;
		
		}

		return shown;
	}

	void OnDestroy()
	{
		// Dispose of interstitial ad when the scene is destroyed
		if (this.interstitialAd != null) {
			this.interstitialAd.Dispose ();
		}

		Debug.Log("InterstitialAdTest was destroyed!");
	}
}
