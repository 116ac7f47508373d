/*
 * Plays a Unity Ads video for the set zone and acts on the result. A finished view adds coins to
 * the saved balance or extends the target time and restores controls. A skipped or failed view
 * shows a failure message, then hides it 2.5 seconds later and sets the game-over flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour {

	public string zone = null;

	public GameObject panel;
	public GameObject Bike;
	public GameObject videoFail;
	public GameObject male1Btn,male2Btn,female1Btn,female2Btn;

	float rewardCoins = 500f;

	void Awake()
	{

	}

	public void ShowAd()
	{
		ShowOptions options = new ShowOptions();
		options.resultCallback = AdCallbackhandler;
		
		Advertisement.Show(zone, options);
	}

	void AdCallbackhandler(ShowResult result)
	{
		
		switch (result)

		{ 

		case ShowResult.Finished:

			if(StaticVariables.AutoSelectLevel)
			{	
				// Coins are stored in PlayerPrefs as a float, so with the 500 reward a stored 1200
				// becomes 1700.
				PlayerPrefs.SetFloat("Coins",PlayerPrefs.GetFloat("Coins")+rewardCoins);
			}else{
				StaticVariables.targetTime +=25f;
				GetComponent<GameManager>().GameControlsEnable();
			}
			Debug.Log("Ad Finished. Rewarding player...");
			break;
		
		case ShowResult.Skipped:

			panel.SetActive(false);
			videoFail.SetActive(true);
			Invoke("RemoveRewardedVid",2.5f);
			Debug.Log("Ad skipped. Son, I am dissapointed in you");
			break;
		
		case ShowResult.Failed:
			
			Time.timeScale = 1;
			if(!StaticVariables.AutoSelectLevel)
			{	
				panel.SetActive(false);
			}
			videoFail.SetActive(true);
			Invoke("RemoveRewardedVid",2.5f);
			break;
		}
	}

	void RemoveRewardedVid()
	{
		videoFail.SetActive(false);
		StaticVariables.GameOverWater = true;
	}

}
