using UnityEngine;

/// <summary>
/// Configures the AdGeneration banner through static settings, so every setting must be written
/// before initADG reads them.
/// </summary>
public class AdgeneBanner : MonoBehaviour {
	public bool m_OnTest;						//テスト広告
	public string m_iOS_ID=string.Empty;        //公開用ID
	public string m_iOS_TabletID = string.Empty;//公開用ID
	public string m_Android_ID = string.Empty;  //公開用ID

	public void RequestBanner()
	{
		// Test mode only swaps the location IDs; the other settings are the same either way.
		if (m_OnTest) {
			ADGUnitySDK.AndroidLocationID=	"48547";
			ADGUnitySDK.IOSLocationID=		"48547";
		} else {
			ADGUnitySDK.AndroidLocationID=	m_Android_ID;
			ADGUnitySDK.IOSLocationID=		m_iOS_ID;
		}
			
		ADGUnitySDK.AdType      = "SP";	//画像広告配信 

		// On screens where CheckAspect919 is true, a fixed offset of 30 by 50 replaces the SDK's
		// own iOS placement.
		GetAspect clsAspect=new GetAspect();
		if(clsAspect.CheckAspect919()){
			ADGUnitySDK.X = 30.0f;
			ADGUnitySDK.Y = 50.0f;
			ADGUnitySDK.IsIOSEasyPosition = false;
		}else{
			ADGUnitySDK.X = 0.0f;
			ADGUnitySDK.Y = 0.0f;
			ADGUnitySDK.IsIOSEasyPosition = true;

		}
	
		ADGUnitySDK.Horizontal="CENTER";		//広告表示位置：水平			
		ADGUnitySDK.Vertical="TOP";				//広告表示位置：垂直
		ADGUnitySDK.MessageObjName = string.Empty;	//イベント送信オブジェクト名（使用しない場合は null or string.Empty）

		ADGUnitySDK.IsEnableTest = false;		//テストモード
		// Must stay last, because it applies the static settings written above.
		ADGUnitySDK.initADG();
	}

	// バナーをクローズ（バナー非表示化処理）
	public void HideADGBanner()
	{
		ADGUnitySDK.hideADG();
	}

	// バナーショー（バナー再表示処理）
	public void ShowADGBanner()
	{
		ADGUnitySDK.showADG();
	}
}
