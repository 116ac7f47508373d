/*
 * Runs a vehicle selection screen where the player cycles through the Vehicles array, picks a
 * vehicle and buys locked ones with coins kept in PlayerPrefs. The shared
 * StaticVariables.SelectionIndex tracks the shown vehicle. ForwardBtn and BackBtn move it with
 * wraparound and call CoinCheck to show or hide the price button. SelectBtn loads LevelSelection
 * for a free or owned vehicle; otherwise it opens the purchase prompt or a one-second no-coin
 * notice, hiding the matching scene object meanwhile. Yes deducts the price and writes a BuyCheck
 * key, and Update copies those keys into the VehicleCheck flags every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class AutoSelectionScript : MonoBehaviour
{
	/// <summary>
	/// Only one entry is active at a time: the one at StaticVariables.SelectionIndex. Index 0 needs
	/// no purchase, and indices 1 to 4 have prices.
	/// </summary>
	public GameObject[] Vehicles;
	public GameObject LoadingScreen;
	static int LevelCounterRickShawSel = 0;
	public GameObject RewardAdScreen;
	public GameObject Nocoin;
	public GameObject BuyButton;
	/// <summary>
	/// Indexed in step with Vehicles. SceneObjectsDisable and SceneObjectsEnable toggle only the
	/// entry at the current SelectionIndex.
	/// </summary>
	public GameObject[] SceneObjects;
	int RewardAd1, RewardAd2, RewardAd3, RewardAd4, RewardAd5;
	AudioSource audio;
	public Text CoinText;
	int CoinNum;
	public Text BuyButtonText;
	bool BuyCheck1, BuyCheck2, BuyCheck3, BuyCheck4;
	int buy1Val, buy2Val, buy3Val, buy4Val;
	Material[] mats;
	public Material[] AutoMaterials;
	public GameObject Auto;

	// Use this for initialization
	void Start ()
	{
		
		// A stored 1 means the vehicle at that index was bought through Yes. A missing key reads
		// as 0, meaning not owned.
		buy1Val = PlayerPrefs.GetInt ("BuyCheck1");

		buy2Val = PlayerPrefs.GetInt ("BuyCheck2");

		buy3Val = PlayerPrefs.GetInt ("BuyCheck3");

		buy4Val = PlayerPrefs.GetInt ("BuyCheck4");

		// Selection starts at the free vehicle, so the check at the end of Start hides the buy
		// button.
		StaticVariables.SelectionIndex = 0;

		StaticVariables.AutoSelectLevel = true;

		audio = GetComponent<AudioSource> ();

		CoinText.text = Mathf.Round(PlayerPrefs.GetFloat ("Coins")).ToString ();

		if (StaticVariables.audioMute) {
		
			audio.mute = true;

			StaticVariables.audioMute = true;
		} else {
		
			audio.mute = false;

			StaticVariables.audioMute = false;
		}

		// The Invoke delays in SelectBtn run on scaled time, so a zero timescale left set would
		// keep the no-coin notice from ever closing.
		Time.timeScale = 1.0f;

		StaticVariables.AutoSelectLevel = true;

		if (StaticVariables.SelectionIndex == 0) {
		
			BuyButton.SetActive (false);

			BuyButtonText.enabled = false;
		}

	}

	/// <summary>
	/// Polls PlayerPrefs every frame, so a purchase written by Yes reaches the VehicleCheck flags
	/// that SelectBtn and CoinCheck read. The coin label refreshes the same way.
	/// </summary>
	void Update()
	{
		buy1Val = PlayerPrefs.GetInt ("BuyCheck1");
		
		buy2Val = PlayerPrefs.GetInt ("BuyCheck2");
		
		buy3Val = PlayerPrefs.GetInt ("BuyCheck3");
		
		buy4Val = PlayerPrefs.GetInt ("BuyCheck4");

		CoinText.text = Mathf.Round(PlayerPrefs.GetFloat ("Coins")).ToString ();

		if (buy1Val == 1) {
		
			StaticVariables.VehicleCheck1 = true;
		} else { StaticVariables.VehicleCheck1 = false; }

		if (buy2Val == 1) {
		
			StaticVariables.VehicleCheck2=true;
		} else { StaticVariables.VehicleCheck2 = false; }

		if (buy3Val == 1) {
		
			StaticVariables.VehicleCheck3=true;
		} else { StaticVariables.VehicleCheck3 = false; }

		if (buy4Val == 1) {
		
			StaticVariables.VehicleCheck4=true;
		} else { StaticVariables.VehicleCheck4 = false; }
	}

	/// <summary>
	/// Hides the current vehicle and shows the next, wrapping past the end. With five vehicles,
	/// index 4 goes to 0. CoinCheck then updates the price button for the new index.
	/// </summary>
	public void ForwardBtn ()
	{
		Vehicles [StaticVariables.SelectionIndex].SetActive (false);

		if (StaticVariables.SelectionIndex < Vehicles.Length-1) {
		
			StaticVariables.SelectionIndex = StaticVariables.SelectionIndex + 1;
		} else {
		
			StaticVariables.SelectionIndex = 0;
		}

		Vehicles[StaticVariables.SelectionIndex].SetActive(true);

		CoinCheck ();

	}

	/// <summary>
	/// Mirrors ForwardBtn, except that index 0 wraps to Vehicles.Length-1.
	/// </summary>
	public void BackBtn ()
	{
		Vehicles [StaticVariables.SelectionIndex].SetActive (false);
		
		if (StaticVariables.SelectionIndex > 0) {
			
			StaticVariables.SelectionIndex = StaticVariables.SelectionIndex - 1;
		} else {
			
			StaticVariables.SelectionIndex = Vehicles.Length-1;
		}

		Vehicles[StaticVariables.SelectionIndex].SetActive(true);

		CoinCheck ();

	}
	/// <summary>
	/// Every priced index follows the same pattern. An owned vehicle loads LevelSelection, an
	/// unowned one with enough coins opens the purchase prompt, and otherwise the no-coin notice
	/// shows for one second.
	/// </summary>
	public void SelectBtn(){

		if (StaticVariables.SelectionIndex == 0) {
			
			Application.LoadLevel ("LevelSelection");
		}
		
		if (StaticVariables.SelectionIndex == 1) {

			// The comparison is strict, so exactly 5000 coins gives the no-coin notice rather than
			// the prompt. Ownership is tested again inside, so an owned vehicle never reaches the
			// prompt.
			if ((PlayerPrefs.GetFloat("Coins")>5000) || StaticVariables.VehicleCheck1){
				if(StaticVariables.VehicleCheck1){
			
				Application.LoadLevel("LevelSelection");
				}else{

					SceneObjectsDisable();
					
					RewardAdScreen.SetActive(true);
				}

			}else{

				SceneObjectsDisable();

				Nocoin.SetActive(true);

				// NoCoinDisable closes the notice and re-enables the scene object hidden just
				// above.
				Invoke("NoCoinDisable",1);
			}
		}
		
		
		if (StaticVariables.SelectionIndex == 2) {
			if ((PlayerPrefs.GetFloat("Coins")>15000) || StaticVariables.VehicleCheck2){

				if(StaticVariables.VehicleCheck2){
					
					Application.LoadLevel("LevelSelection");
				}else{

					SceneObjectsDisable();

					RewardAdScreen.SetActive(true);
				}
			}else{

				SceneObjectsDisable();

				Nocoin.SetActive(true);

				Invoke("NoCoinDisable",1);
			}
		}
		
		
		if (StaticVariables.SelectionIndex == 3) {
			if ((PlayerPrefs.GetFloat("Coins")>25000) || StaticVariables.VehicleCheck3){
				
				if(StaticVariables.VehicleCheck3){
					
					Application.LoadLevel("LevelSelection");
				}else{
					
					SceneObjectsDisable();

					RewardAdScreen.SetActive(true);
				}
			}else{

				SceneObjectsDisable();

				Nocoin.SetActive(true);

				Invoke("NoCoinDisable",1);
			}
		}
		
		
		if (StaticVariables.SelectionIndex == 4) {
			if ((PlayerPrefs.GetFloat("Coins")>40000) || StaticVariables.VehicleCheck4){

				if(StaticVariables.VehicleCheck4){
					
					Application.LoadLevel("LevelSelection");
				}else{

					SceneObjectsDisable();

					RewardAdScreen.SetActive(true);
				}
			}else{

				SceneObjectsDisable();

				Nocoin.SetActive(true);

				Invoke("NoCoinDisable",1);
			}
		}
	}

	public void MainMenuBtn(){
		
		StaticVariables.MainMenuBool = false;
		
		StaticVariables.Splashbool = false;

		// Loads the scene just before the current one in build order.
		Application.LoadLevel ((SceneManager.GetActiveScene().buildIndex)-1);
		
	}

	/// <summary>
	/// Only one index can match, so the loop's effect is to deactivate
	/// SceneObjects[SelectionIndex]. An index past the array's end changes nothing.
	/// </summary>
	public void SceneObjectsDisable(){

		for (int Count = 0; Count<SceneObjects.Length;Count++){
			
			if(StaticVariables.SelectionIndex == Count){
				SceneObjects[Count].SetActive(false);
			}
		}
	}

	public void SceneObjectsEnable(){
		
		for (int Count = 0; Count<SceneObjects.Length;Count++){
			
			if(StaticVariables.SelectionIndex == Count){
				SceneObjects[Count].SetActive(true);
			}
		}
	}

	public void YesBtn(){

		gameObject.GetComponent<AdManager>().ShowAd();
	}


	void NoCoinDisable(){
		
		Nocoin.SetActive (false);

		SceneObjectsEnable ();
	}

	/// <summary>
	/// The prices shown here match the thresholds in SelectBtn and the amounts deducted in Yes, so
	/// changing one means changing all three.
	/// </summary>
	public void CoinCheck(){


		if (StaticVariables.SelectionIndex == 0) {
			
			BuyButton.SetActive (false);
			
			BuyButtonText.enabled = false;
			}

		if (StaticVariables.SelectionIndex == 1) {
			
			if(StaticVariables.VehicleCheck1){
				
				BuyButton.SetActive (false);

				BuyButtonText.enabled = false;
			}else{
				BuyButton.SetActive(true);
				
				BuyButtonText.enabled = true;
				
				BuyButtonText.text="5000";
			}
		}
		else if (StaticVariables.SelectionIndex == 2) {
			
			if(StaticVariables.VehicleCheck2){
				
				BuyButton.SetActive(false);

				BuyButtonText.enabled = false;
			}else{
				
				BuyButton.SetActive(true);

				BuyButtonText.enabled = true;

				BuyButtonText.text="15000";
			}
		}
		else if (StaticVariables.SelectionIndex == 3) {
			
			if(StaticVariables.VehicleCheck3){
				
				BuyButton.SetActive(false);

				BuyButtonText.enabled = false;
			}else{
				
				BuyButton.SetActive(true);

				BuyButtonText.enabled = true;

				BuyButtonText.text="25000";
			}
		}
		else if (StaticVariables.SelectionIndex == 4) {
			
			if(StaticVariables.VehicleCheck4){
				
				BuyButton.SetActive(false);

				BuyButtonText.enabled = false;
			}else{
				
				BuyButton.SetActive(true);

				BuyButtonText.enabled = true;

				BuyButtonText.text="40000";
			}
		}
		
	}

	/// <summary>
	/// When reached from SelectBtn's prompt, the balance was above the price, so 6000 coins at
	/// index 1 leaves 1000. The BuyCheck key keeps ownership for later frames and sessions through
	/// Update, and CoinCheck then hides the buy button.
	/// </summary>
	public void Yes(){

		RewardAdScreen.SetActive (false);
		
		SceneObjectsEnable ();
		
		if (StaticVariables.SelectionIndex == 1) {
		PlayerPrefs.SetFloat("Coins", PlayerPrefs.GetFloat("Coins")-5000);

			BuyCheck1=true;

			StaticVariables.VehicleCheck1=true;

			PlayerPrefs.SetInt("BuyCheck1",1);
		}
		else if (StaticVariables.SelectionIndex == 2) {

			PlayerPrefs.SetFloat("Coins", PlayerPrefs.GetFloat("Coins")-15000);
			
			BuyCheck2=true;
			
			StaticVariables.VehicleCheck2=true;

			PlayerPrefs.SetInt("BuyCheck2",1);
		}
		else if (StaticVariables.SelectionIndex == 3) {

			PlayerPrefs.SetFloat("Coins", PlayerPrefs.GetFloat("Coins")-25000);
			
			BuyCheck3=true;
			
			StaticVariables.VehicleCheck3=true;

			PlayerPrefs.SetInt("BuyCheck3",1);
		}
		else if (StaticVariables.SelectionIndex == 4) {

			PlayerPrefs.SetFloat("Coins", PlayerPrefs.GetFloat("Coins")-40000);
			
			BuyCheck4=true;
			
			StaticVariables.VehicleCheck4=true;

			PlayerPrefs.SetInt("BuyCheck4",1);
		}

		CoinCheck ();
	}

	/// <summary>
	/// Declines the purchase by restoring the hidden scene object and closing the prompt, with
	/// coins left untouched.
	/// </summary>
	public void No(){

		SceneObjectsEnable ();

		RewardAdScreen.SetActive (false);
	}

}
