/*
 * At scene start, finds the object named "AdMobBanner Android" and, only if its banner format or
 * placement differs from the ones set here, copies them (and the publisher ids when
 * setPublisherIds is on) onto its adapter and has it create the banner.
 */
using UnityEngine;

public class ChangeSettingsAndroid : MonoBehaviour {
	
	public QualatraAdMobAndroidAdapter.bannerFormat selectedBanner;
	public AdMobAdPlacement placement = AdMobAdPlacement.BottomCenter;
	
	public bool setPublisherIds = false;
	public string adMobPublisherId;
	public string adMobPublisherIdAmazon;
	public string adMobPublisherIdSamsung;
	
	// Use this for initialization
	void Start () {
		GameObject go = GameObject.Find("AdMobBanner Android");
		
		if( go ){
			QualatraAdMobAndroidAdapter adMob = go.GetComponent<QualatraAdMobAndroidAdapter>();	

			// Publisher ids alone never trigger this, so changing only the ids while format and
			// placement already match leaves the banner as it is.
			if(adMob.selectedBanner != this.selectedBanner || adMob.placement != this.placement)
			{
				adMob.selectedBanner = selectedBanner;
				adMob.placement = placement;
				
				if(setPublisherIds){
					adMob.adMobPublisherId = adMobPublisherId;
					adMob.adMobPublisherIdAmazon = adMobPublisherIdAmazon;
					adMob.adMobPublisherIdSamsung = adMobPublisherIdSamsung;
				}
				
				adMob.createBanner();
			}
		}
	}
}
