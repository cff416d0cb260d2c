using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows a Unity advert for another try when no stored attempt is left.
/// </summary>
public class unityAds : MonoBehaviour {

	public void ShowAd () {
		ShowOptions options = new ShowOptions();
		options.resultCallback = HandleShowResult;
		Advertisement.Show(options);
	}

	/// <summary>
	/// Only an advert watched to the end resumes the round, as AdsYes does with an attempt; any
	/// other answer leaves the offer open.
	/// </summary>
	void HandleShowResult (ShowResult result) {
		if (result == ShowResult.Finished) {
			GameProcess process = GameObject.Find("GameProcess").GetComponent<GameProcess>();
			process.firstCall = false;
			Time.timeScale = 1;
			process.AdsWatched = true;
			process.time = 4f;
			process.adsPanel.SetActive(false);
		}
	}
}
