/*
 * Runs a timed animal pick-up and drop-off sequence through trigger contacts and shares progress
 * with other scripts through StaticVariables. Staying in a parking trigger for three seconds adds
 * to the pick count and swaps which animal and parking spot are shown. When the count reaches the
 * level's animal total, the scene switches from the animal view back to truck driving. The drop
 * trigger follows the same timed pattern and sets the level-complete flag once every animal is
 * dropped. Touching a road blocker or speed point sets the game-over flag one second later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


 public class AnimalCollisionManager : MonoBehaviour {

    /// <summary>
    /// Seconds this object must stay inside the pick (timer) or drop (timer2) trigger before the
    /// next step. Each timer is reset to 3 after a step, and neither is reset on leaving, so time
    /// spent across separate stays adds up.
    /// </summary>
    float timer = 3,timer2 = 3;
    /// <summary>
    /// These flags are cleared once the final pick or drop step has run, so that branch cannot
    /// repeat on later frames.
    /// </summary>
    bool check = true,check2 = true;

	public GameObject JoystickControl;
	public GameObject TruckControl;
	public GameObject RccCamera;
	public GameObject AnimalCamera;
	public 	GameObject PickAnimalObjects;

	public GameObject Truck,Animal;
	public GameObject TruckStand;
	public GameObject TruckParking;
	public GameObject DropParking;
	public GameObject MapCamera;
	public GameObject[] GameButtons;
	public GameObject[] AnimalsLevel;		//Total animals in Level
	public GameObject[] PickParking;		
	public GameObject[] ParkedAnimals;
	public GameObject[] AnimalsDrop;
	public GameObject[] AnimalDropParking;
	public GameObject[] AnimalFinish;
	public GameObject[] AnimalsStandingPick;
	public GameObject[] SheepStandingDrop;
	public GameObject[] COW;
	bool breakCheck;
	public AnimationClip Walk;



	/// <summary>
	/// Gate that lets the count rise only once per step. It is cleared on the first frame inside
	/// the trigger and set again by Toggle or ToggleDrop three seconds after a non-final step.
	/// </summary>
	bool isColliderTrigger = true;
	bool isColliderTriggerDrop = true;
    /// <summary>
    /// When started as a coroutine, waits four seconds and then marks the level as completed.
    /// </summary>
    IEnumerator StartAnimationDisable()
    {
        yield return new WaitForSeconds(4);
        StaticVariables.isLevelCompleted = true;
    }
	
	void  Start()
	{
		

	}

	void Update () {
		
	}

	void OnEnable (){
	

	}

	void OnTriggerEnter(Collider other) 
	{
		
		if (other.gameObject.tag == "RoadBlocker") {
			Invoke("GameOver",1f);
		}

		if (other.gameObject.tag == "SpeedPoints") {
			// Disabling this collider stops the same speed point from scheduling another game
			// over.
			other.gameObject.GetComponent<BoxCollider>().enabled = false;
			Invoke("GameOver",1f);
		}
	}

	void GameOver()
	{
		StaticVariables.GameOverWater = true;
	}

	void OnTriggerStay(Collider other) 
	{

		if (other.gameObject.tag == "ParkingCollider") {

			if (isColliderTrigger) {
				
				isColliderTrigger = false;
				StaticVariables.PickAnimalCount++;

			}
			// At 60 fps each frame subtracts about 0.0167, so a step fires after roughly 180
			// frames spent in the trigger.
			timer -= Time.deltaTime;
			if (timer < 0f && check == true) {
				if(StaticVariables.PickAnimalCount == StaticVariables.AnimalInLevel)
				{
					MapCamera.SetActive(true);
					check = false;
					StaticVariables.joyStickControl = false;
					AnimalCamera.GetComponent<Camera>().enabled = false;
					GameObject.Find("GameManager").GetComponent<GameManager>().GameControlsEnable();
					RccCamera.SetActive(true);
					Animal.SetActive(false);
					TruckStand.SetActive(false);
					PickAnimalObjects.SetActive(false);
					DropParking.SetActive(true);
					if(gameObject.name == "COW")
					{
						COW[StaticVariables.SelectionIndex].SetActive(true);
					}
					if(gameObject.name == "GOAT")
						{
						COW[StaticVariables.SelectionIndex].SetActive(true);
					}
					if(gameObject.name == "SHEEP")
						{
						COW[StaticVariables.SelectionIndex].SetActive(true);
					}
					// The truck found by name gets its components back and its rigidbody
					// constraints cleared, so it can be driven toward the drop parking.
					GameObject.Find("truck").GetComponent<CollisionManager>().TruckComponentsactive();
					GameObject.Find("truck").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
					// Tells ArrowLookAt to retarget to the zoo parking.
					StaticVariables.ArrowChange = true;
					AudioListener.pause = false;
				}
				else                             //picup animals
				{ 

					print("PickAnimalCount:"+StaticVariables.PickAnimalCount);
					// The count is at least 1 here because of the increment above. Index count-1
					// is the animal just loaded and index count is the next one. For example, with
					// PickAnimalCount 2, element 1 is shown parked and element 2 becomes the
					// active animal and spot. Each array needs at least AnimalInLevel entries.
					AnimalsLevel[StaticVariables.PickAnimalCount-1].SetActive(false);
					ParkedAnimals[StaticVariables.PickAnimalCount-1].SetActive(true);
					PickParking[StaticVariables.PickAnimalCount-1].SetActive(false);
					AnimalsLevel[StaticVariables.PickAnimalCount].SetActive(true);
					PickParking[StaticVariables.PickAnimalCount].SetActive(true);
					AnimalsStandingPick[StaticVariables.PickAnimalCount].SetActive(false);

					timer = 3;
					// Re-arms the gate on the same three-second delay as the timer reset, so the
					// next increment waits for the swap.
					Invoke("Toggle",3);
				}
			}

		}
		if (other.gameObject.tag == "LevelFinish") {
		
			if (isColliderTriggerDrop) {
				
				isColliderTriggerDrop = false;
				StaticVariables.DropAnimalCount++;

			}

			timer2 -= Time.deltaTime;
			   if(timer2 < 0f && check2 == true){		
					if(StaticVariables.DropAnimalCount == StaticVariables.AnimalInLevel)
				{
					check2 = false;
					StaticVariables.isLevelCompleted = true;
				}                                                                                    
				else  //drop animals
				{                                                                                               
						// Uses the same index scheme as picking: element count-1 is shown
						// finished, and element count becomes the next animal and drop spot.
						AnimalsDrop[StaticVariables.DropAnimalCount-1].SetActive(false);
					    AnimalDropParking[StaticVariables.DropAnimalCount-1].SetActive(false);
						AnimalFinish[StaticVariables.DropAnimalCount-1].SetActive(true);
						SheepStandingDrop[StaticVariables.DropAnimalCount].SetActive(false);
						AnimalsDrop[StaticVariables.DropAnimalCount].SetActive(true);	
						AnimalDropParking[StaticVariables.DropAnimalCount].SetActive(true);
			        
					timer2 = 3;
					Invoke("ToggleDrop",3);


				 }
					
			   }
			

		}
	}
	
	void Toggle()
	{
		isColliderTrigger = true;
	}

	void ToggleDrop()
	{
		isColliderTriggerDrop = true;

	}

	public void Buttonsactive()               //buttons active function called when map camera active
	{
		for(int i=0;i<GameButtons.Length;i++)
		{
			GameButtons[i].SetActive (true);
		}
	}


	public void ButtonsInactive()
	{
		for(int i=0;i<GameButtons.Length;i++)   //buttons call function used when joystickcontrol close ,map camera close or game complete
		{
			GameButtons[i].SetActive (false);
		}
	}

  }
