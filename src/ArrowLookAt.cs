/*
 * Turns this object to face the current goal. Two seconds after start it targets the pick-up
 * parking. One-shot flags in StaticVariables later switch the target to the zoo parking or the
 * level finish.
 */
using UnityEngine;

public class ArrowLookAt : MonoBehaviour {
	public Transform target; 
	// Use this for initialization
	void Start () {

		Invoke ("getTarget",2f);
	}

	void Update () {
	
		// A retargeting frame skips LookAt and clears its flag, so the tag search runs only once.
		if( StaticVariables.ArrowChange == true){
			StaticVariables.ArrowChange = false;
			target = GameObject.FindGameObjectWithTag("ZooParkingCollider").transform;
		}else if(StaticVariables.ArrowFinal == true){
			StaticVariables.ArrowFinal = false;
			target = GameObject.FindGameObjectWithTag("LevelFinish").transform;
		}else{

		transform.LookAt(target);	
		}
	}

	void getTarget(){
		target = GameObject.FindGameObjectWithTag("ParkingCollider").transform;
	}
}
