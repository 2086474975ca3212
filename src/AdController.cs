using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Api.Mediation.AppLovin;

public class AdController : MonoBehaviour {
	private void Awake ()
	{
		DontDestroyOnLoad(gameObject);

		Debug.Log("*** init AppLovin ***");
		AppLovin.Initialize();
	}
	
	private void Start ()
	{
#if UNITY_IPHONE
		string appId = "ca-app-pub-xxxxxxxxxxxxxxxx~xxxxxxxxxx";
#elif UNITY_ANDROID
		string appId = "ca-app-pub-XXXXXXXXXXXXXXXX~XXXXXXXXXX";
#else
		string appId = "ca-app-pub-XXXXXXXXXXXXXXXX~XXXXXXXXXX";
#endif
		Debug.Log("*** init Admob ***");
		MobileAds.Initialize(appId);
	}
	
	private void Update()
	{
	}

	private void InitAdProc()
	{
		gameObject.GetComponent<AdmobBanner>().RequestBanner();
		gameObject.GetComponent<AdmobInterstitial>().RequestInterstitial();
		gameObject.GetComponent<AdmobRewardedVideo>().RequestRewardedVideo();
		gameObject.GetComponent<AdgeneBanner>().RequestBanner();
	}

	public void ShowMovieAds()
	{
		gameObject.GetComponent<AdmobRewardedVideo>().ShowRewardedVideo(Const.RewardedVideoType.HINT);
	}

	public void ShowMovieAdsForAnswer()
	{
		gameObject.GetComponent<AdmobRewardedVideo>().ShowRewardedVideo(Const.RewardedVideoType.ANSWER);
	}

	public void ShowMovieInterstitialAds()
	{
		gameObject.GetComponent<AdmobInterstitial>().ShowInterstitial();
	}

	public void DeleteAdBanner()
	{
		gameObject.GetComponent<AdmobBanner>().DestroyAdmobBanner();
		gameObject.GetComponent<AdgeneBanner>().HideADGBanner();
	}

	public void DispAdBanner()
	{
		gameObject.GetComponent<AdmobBanner>().RequestBanner();
		gameObject.GetComponent<AdgeneBanner>().ShowADGBanner();
	}
}
