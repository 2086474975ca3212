using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Loads an AdMob smart banner at the bottom of the screen and retries roughly 60 seconds after a
/// failed load.
/// </summary>
public class AdmobBanner : MonoBehaviour {
	public string m_Android_Banner_adUnitId=string.Empty;	//公開用ID
	public string m_iOS_Banner_adUnitId=string.Empty;		//公開用ID
	public bool m_OnTest=true;								//テスト広告
	private string m_TestAdUnitId="ca-app-pub-3940256099942544/6300978111";
	private string m_TestAdUnitIdiOS="ca-app-pub-3940256099942544/2934735716";
    private BannerView bannerView;
	private bool m_OnRetry=false;
	private float m_RetryTimer=0f;

	/// <summary>
	/// The retry flag is set only by the load-failure handler, and it is cleared before retrying so
	/// that each failure leads to exactly one new request.
	/// </summary>
	private void Update()
	{
		if(m_OnRetry){
			m_RetryTimer+=Time.deltaTime;
			if(m_RetryTimer>60f){
				m_OnRetry=false;

				//リトライ
				RequestBanner();
			}
		}
	}

	/// <summary>
	/// Each call creates a new BannerView and registers only the failure handler, so the loaded,
	/// opened, closed and left handlers below are never attached here.
	/// </summary>
	public void RequestBanner()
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
			adUnitId=m_iOS_Banner_adUnitId;
#else
			adUnitId=m_Android_Banner_adUnitId;
#endif
		}

		// The previous view is released before it is replaced.
		DestroyAdmobBanner();
		// Create a smart banner at the bottom of the screen.
		bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
		// Register for ad events.
		bannerView.OnAdFailedToLoad += HandleBannerOnAdFailedToLoad;

		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().AddTestDevice("TEST_DEVICE_ID").Build();
		// Load the banner with the request.
		bannerView.LoadAd(request);
    }

	/// <summary>
	/// Destroys the current view but keeps the reference, so RequestBanner must be called to show a
	/// banner again.
	/// </summary>
	public void DestroyAdmobBanner()
	{
		//リソース解放
		if(bannerView!=null){
			bannerView.Destroy();
		}
	}

	public void HandleBannerOnAdLoaded(object sender, System.EventArgs args)
	{
		print("HandleAdLoaded event received");
	}

	/// <summary>
	/// Resets the timer so that the 60 second wait starts again from this failure.
	/// </summary>
	public void HandleBannerOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		m_RetryTimer=0f;
		m_OnRetry=true;
	}

	public void HandleBannerOnAdOpened(object sender, System.EventArgs args)
	{
		print("HandleAdOpened event received");
	}

	public void HandleBannerOnAdClosed(object sender, System.EventArgs args)
	{
		print("HandleAdClosed event received");
	}

	public void HandleBannerOnAdLeftApplication(object sender, System.EventArgs args)
	{
		print("HandleAdLeftApplication event received");
	}
}
