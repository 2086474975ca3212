using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Shows the shared AdMob rewarded video and tells the UI to display a hint or the answer depending
/// on which one the user asked for.
/// </summary>
public class AdmobRewardedVideo : MonoBehaviour {
	private bool m_OnRetry=false;
	private float m_RetryTimer=0f;

	public string m_Android_RewardedVideo_adUnitId=string.Empty;	//公開用ID
	public string m_iOS_RewardedVideo_adUnitId=string.Empty;		//公開用ID

	public bool m_OnTest=true;										//テスト広告
	private string m_TestAdUnitId="ca-app-pub-3940256099942544/5224354917";
	private string m_TestAdUnitIdiOS="ca-app-pub-3940256099942544/1712485313";
	private string adUnitId = "unused";
    private RewardBasedVideoAd rewardBasedVideo;
    private AdRequest request;
	/// <summary>
	/// Holds a Const.RewardedVideoType value that is set at show time and read when the reward
	/// arrives.
	/// </summary>
	private int m_PlayVideoType;			//動画種別

	/// <summary>
	/// The retry starts only after a load failure; it waits over 60 seconds and then makes one new
	/// request.
	/// </summary>
	private void Update()
	{
		if(m_OnRetry){
			m_RetryTimer+=Time.deltaTime;
			if(m_RetryTimer>60f){
				m_OnRetry=false;

				//リトライ
				RequestRewardedVideo();
			}
		}
	}

	/// <summary>
	/// Removing each handler before adding it keeps exactly one registration per handler on the
	/// shared instance, even though this runs on every retry.
	/// </summary>
	public void RequestRewardedVideo()
    {
        // Get singleton reward based video ad reference.
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;

        // RewardBasedVideoAd is a singleton, so handlers should only be registered once.
        this.rewardBasedVideo.OnAdLoaded -= this.HandleRewardBasedVideoLoaded;
        // Removing a handler that was never added is harmless for C# events, so the first call
        // also works.
        this.rewardBasedVideo.OnAdFailedToLoad -= this.HandleRewardBasedVideoFailedToLoad;
        this.rewardBasedVideo.OnAdStarted -= this.HandleRewardBasedVideoStarted;
        this.rewardBasedVideo.OnAdRewarded -= this.HandleRewardBasedVideoRewarded;
        this.rewardBasedVideo.OnAdClosed -= this.HandleRewardBasedVideoClosed;
        this.rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
        this.rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
		this.rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
        this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
        this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;

		if(m_OnTest){
#if UNITY_IPHONE
			adUnitId=m_TestAdUnitIdiOS;
#else
			adUnitId=m_TestAdUnitId;
#endif
		}else{
#if UNITY_IPHONE
			adUnitId=m_iOS_RewardedVideo_adUnitId;
#else
			adUnitId=m_Android_RewardedVideo_adUnitId;
#endif
		}

        // Create an empty ad request.
        this.request = new AdRequest.Builder().AddTestDevice("TEST_DEVICE_ID").Build();
        // Load the rewarded video ad with the request.
        this.rewardBasedVideo.LoadAd(this.request, adUnitId);
    }

	/// <summary>
	/// The type is stored before the availability check, so a failed attempt still overwrites the
	/// previous choice.
	/// </summary>
	public void ShowRewardedVideo(int _videoType)
	{
		m_PlayVideoType=_videoType;

        // When no video is loaded, the UI shows an error board and the banner stays in place.
        if(this.rewardBasedVideo.IsLoaded()){
			// Init BannerAd
			gameObject.GetComponent<AdController>().DeleteAdBanner();				

			// ShowMovieAd
			this.rewardBasedVideo.Show();
		}else{
			// WriteLogAdTemporarilyUnavailable
			GameObject.FindWithTag("UIController").SendMessage("DispErrorAdsBoard");
		}
	}

	public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
    {
		Debug.Log("*** Loaded ***");
	}

	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
		Debug.Log("*** FailedToLoad ***");
		Debug.Log("HandleRewardBasedVideoFailedToLoad event received with message: "+args.Message);

		m_RetryTimer=0f;
		m_OnRetry=true;
	}

	public void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
    {
		print("HandleRewardBasedVideoOpened event received");
	}

	/// <summary>
	/// The music is stopped when playback starts rather than when show is called, which is the
	/// reverse of the order used for interstitials.
	/// </summary>
	public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
    {
		// Pause Music & SE
		GameObject.FindWithTag("GameController").SendMessage("StopMusic");
    }

	/// <summary>
	/// Reuses the stored request and ad unit ID from the last RequestRewardedVideo call; it reloads
	/// only if no ad is already waiting.
	/// </summary>
	public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
		// Restart Music & SE
		GameObject.FindWithTag("GameController").SendMessage("PlayMusic");
		// Restart BannerAd
		gameObject.GetComponent<AdController>().DispAdBanner();				

		//リクエスト再送
		if(!rewardBasedVideo.IsLoaded()){
			rewardBasedVideo.LoadAd(request, adUnitId);
		}
	}

	/// <summary>
	/// Any other stored type is ignored, so no board is shown for it.
	/// </summary>
	public void HandleRewardBasedVideoRewarded(object sender, Reward args) 
    {
		if(m_PlayVideoType==Const.RewardedVideoType.HINT){
			//ヒント表示
			GameObject.FindWithTag("UIController").SendMessage("DispHintBoard");
		}else if(m_PlayVideoType==Const.RewardedVideoType.ANSWER){
			//答え表示
			GameObject.FindWithTag("UIController").SendMessage("DispAnswerBoard");
		}
	}
	

	public void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
    {
		print("HandleRewardBasedVideoLeftApplication event received");
	}
}
