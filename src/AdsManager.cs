using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows the game's ads: banners, the large native ad, the interstitials at set moments and the
/// rewarded video. Kept across scenes; every call is handed on to the ad network.
/// </summary>
public class AdsManager : MonoBehaviour
{

	private static AdsManager instance = null;
	public static AdsManager Instance
	{
		get{return instance;}
	}

	void Awake(){
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public void HideBanner()
	{
		Advertisement.Hide ("banner");
	}

	public void ShowBannerAtTop()
	{
		Advertisement.Show ("banner at top");
	}

	public void ShowBannerAtBottom()
	{
		Advertisement.Show ("banner at bottom");
	}

	public void ShowInterstitial()
	{
		Advertisement.Show ("interstitial");
	}

	public void nativeAdLarge()
	{
		Advertisement.Show ("large native");
	}

	public void nativeAdLargeDestroy()
	{
		Advertisement.Hide ("large native");
	}

	public void newbackpress()
	{
		Advertisement.Show ("interstitial: back press");
	}

	public void newlevelquit()
	{
		Advertisement.Show ("interstitial: quit");
	}

	public void newLevelPaused()
	{
		Advertisement.Show ("interstitial: level paused");
	}

	public void newLevelComplete()
	{
		Advertisement.Show ("interstitial: level complete");
	}

	public void newLevelfailed()
	{
		Advertisement.Show ("interstitial: level failed");
	}

	/// <summary>
	/// Watched to the end, the video sets both reward flags that its callers read to 2; each caller
	/// sets its own flag to 1 first.
	/// </summary>
	public void Rewardedvideo()
	{
		Advertisement.Show ("rewarded video", result => {
			if(result == ShowResult.Finished)
			{
				PlayerPrefs.SetInt ("RevVideoUnlockNext",2);
				PlayerPrefs.SetInt ("TimeOverRewVideo",2);
			}
		});
	}
}
