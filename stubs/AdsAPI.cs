// Stand-in for the ads plug-in (Upsight placements, Vungle rewarded video): ads are only logged;
// the rewarded video is over at once and reports back to NGUIManager as the plug-in would.
using UnityEngine;

public class AdsAPI
{
	public static readonly AdsAPI Instance = new AdsAPI();

	public void UpsightShowAd(string placement) => Debug.Log("Ads.UpsightShowAd " + placement);
	public void ShowAllAds(string placement) => Debug.Log("Ads.ShowAllAds " + placement);
	public bool VungleIsVideoAvailable() => true;

	public void VungleShowIncentiveVideo()
	{
		Debug.Log("Ads.VungleShowIncentiveVideo watched");
		NGUIManager.Instance.SendMessage("VideoWatchedComplete");
	}
}
