/*
 * Timed loading bar. On the start screen it creates a banner and, once totalTimeLoading has
 * passed, loads the next scene. Otherwise it requests an interstitial. When the time is up it
 * hides the banner, shows the interstitial, waits half a second, asks the gameplay controller for
 * a new level and deactivates itself.
 */
using UnityEngine;
using System.Collections;

public class LoadingLv : MonoBehaviour {
	public UISlider progressBar;
	public bool isLoadingStart=true;
	public float totalTimeLoading = 3f;
	private float curTime;
	private bool isShowAds;
	// Use this for initialization
	void Start () {
			_CallRestartStart();
	}
	/// <summary>
	/// Resets the timer, the progress and the ad flag, so the bar can be run again from zero.
	/// </summary>
	public void _CallRestartStart() {
			curTime = 0f;
			progressBar.value =0;
			isShowAds = false;
			if (!isLoadingStart)
					GoogleMobileAdsScript.RequestInterstitial ();
			else {
					GoogleMobileAdsScript.CreateBanner ();
			}
		
	}
	void Update()
	{
		if(curTime > totalTimeLoading)
			{
				progressBar.value = 1;
				if (!isLoadingStart) {
						// isShowAds keeps Update from starting the coroutine again on every frame
						// after the time runs out.
						if (!isShowAds) {
								StartCoroutine (_LoadAdmob ());
						}
				} else {
						Application.LoadLevel (Application.loadedLevel + 1);
				}
			}
			else
			{
				curTime +=Time.deltaTime;	
				// With the default 3 s, the bar reads 0.5 after 1.5 s.
				progressBar.value = curTime/totalTimeLoading;			
			}	
	}
	private IEnumerator _LoadAdmob() {
			isShowAds = true;
			GoogleMobileAdsScript.HideBanner ();
			GoogleMobileAdsScript.ShowInterstitial ();
			yield return new WaitForSeconds (0.5f);
			AnimalGamePlayControl.instance._CreateNewLevel ();
			this.gameObject.SetActive (false);
	}
}
