using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Loads one AdMob interstitial at a time and requests the next one after each close or failed
/// load.
/// </summary>
public class AdmobInterstitial : MonoBehaviour {

	public string m_Android_Interstitial_adUnitId=string.Empty;	//公開用ID
	public string m_iOS_Interstitial_adUnitId=string.Empty;		//公開用ID

	public bool m_OnTest=true;									//テスト広告
	private string m_TestAdUnitId="ca-app-pub-3940256099942544/1033173712";
	private string m_TestAdUnitIdiOS="ca-app-pub-3940256099942544/4411468910";
    private InterstitialAd interstitial;
	private bool is_close_interstitial=false;
	private bool m_OnRetry=false;
	private float m_RetryTimer=0f;

	/// <summary>
	/// Marks the old ad for destruction before retrying, so that RequestInterstitial disposes of it
	/// before replacing it.
	/// </summary>
	private void Update()
	{
		if(m_OnRetry){
			m_RetryTimer+=Time.deltaTime;
			if(m_RetryTimer>60f){
				m_OnRetry=false;

				is_close_interstitial=true;

				//リトライ
				RequestInterstitial();
			}
		}
	}

	/// <summary>
	/// The flag is read before the new ad is created, so the ad being destroyed is always the
	/// previous one.
	/// </summary>
	public void RequestInterstitial()
	{
		string adUnitId="unused";

		if(m_OnTest){
#if UNITY_IPHONE
			adUnitId=m_TestAdUnitIdiOS;
#else
			adUnitId=m_TestAdUnitId;
#endif
		}else{
#if UNITY_IPHONE
			adUnitId=m_iOS_Interstitial_adUnitId;
#else
			adUnitId=m_Android_Interstitial_adUnitId;
#endif
		}

		if(is_close_interstitial){
			interstitial.Destroy();
		}

        // Initialize an InterstitialAd.
        interstitial = new InterstitialAd(adUnitId);
        // Register for ad events.
        interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        // Closing triggers the reload and restores the music and banner, so this registration
        // keeps that cycle going.
        interstitial.OnAdClosed += HandleOnAdClosed;

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().AddTestDevice("TEST_DEVICE_ID").Build();
        // Load the interstitial with the request.
        interstitial.LoadAd(request);

		// Cleared after the new ad is created, so a later request will not destroy this one unless
		// it has been closed or has failed.
		is_close_interstitial=false;
    }

    /// <summary>
    /// If the ad has not loaded, this does nothing: the banner and music are left untouched.
    /// </summary>
    public void ShowInterstitial()
    {
        if(interstitial.IsLoaded()){
           	// Init BannerAd
			gameObject.GetComponent<AdController>().DeleteAdBanner();				
			// Pause Music & SE
			GameObject.FindWithTag("GameController").SendMessage("StopMusic");
			// Show Interstitial
			interstitial.Show();
        }
    }

	public void HandleOnAdLoaded(object sender, System.EventArgs args)
	{
		print("HandleAdLoaded event received");
	}

	public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		m_RetryTimer=0f;
		m_OnRetry=true;
	}

	public void HandleOnAdOpened(object sender, System.EventArgs args)
	{
		print("HandleAdOpened event received");
	}

	/// <summary>
	/// Reverses ShowInterstitial: it reloads the ad, restarts the music and brings back the banner
	/// that was removed before showing.
	/// </summary>
	public void HandleOnAdClosed(object sender, System.EventArgs args)
	{
        is_close_interstitial=true;

		// リクエスト再送
		RequestInterstitial();
		// Restart Music & SE
		GameObject.FindWithTag("GameController").SendMessage("PlayMusic");
		// Restart BannerAd
		gameObject.GetComponent<AdController>().DispAdBanner();				
	}

	public void HandleOnAdLeftApplication(object sender, System.EventArgs args)
	{
		print("HandleAdLeftApplication event received");
	}
}
