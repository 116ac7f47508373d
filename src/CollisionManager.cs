/*
 * Handles the truck's contact with level triggers and animals. Water, speed-point triggers and
 * collisions with a goat, sheep or cow each schedule GameOver, which raises a static flag after a
 * short delay. While the truck sits inside a pickup or zoo parking trigger, a circular UI image
 * fills over waitTime seconds. When it is full, the code switches from truck driving to joystick
 * and animal-camera control and enables the per-level objects chosen by StaticVariables.levelId.
 * AnimFireCheck keeps that switch from running again until it is re-armed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CollisionManager : MonoBehaviour
{
    /// <summary>
    /// Renderers gathered by TruckComponentsInactive; TruckComponentsactive re-enables exactly this
    /// set, so it relies on an earlier hide or an Inspector assignment.
    /// </summary>
    public GameObject JoystickControl;
    public GameObject TruckControl;
    public GameObject RccCamera;
    public GameObject AnimalCamera;
    public GameObject Truck;
    public GameObject MapCamera;
    public GameObject[] GameButtons;
    public GameObject[] PickAnimalObjects;
    public GameObject[] DropAnimalObjects;
    public GameObject[] PickParking;
    public GameObject[] DropParking;
    public GameObject[] LevelFinishParking;
    public GameObject[] AnimalStandingPick;
    public Component[] MeshTruck;
    public Image CircularImage;
    Material[] mats1;
    Material[] mats2;
    public Material[] TruckMaterials;
    private float timer = 5f;
    private float timer2 = 3f;
    bool breakCheck = false;
    /// <summary>
    /// Gates both parking sequences: cleared when one fires, and set again only by ToggleCheck.
    /// </summary>
    bool AnimFireCheck = true;
    public float waitTime = 15;
    bool check = true;
    bool check2 = true;
    void Start()
    {
        Time.timeScale = 1f;
    }
    void Update()
    {

    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Water")
        {
            // Each entry schedules its own call, so re-entering water queues GameOver again.
            Invoke("GameOver", 3f);

        }
        if (other.gameObject.tag == "SpeedPoints")
        {
            // Disabling the collider stops this speed point from triggering a second time.
            other.gameObject.GetComponent<BoxCollider>().enabled = false;
            Invoke("GameOver",1f);
        }

    }
    void GameOver()
    {
        StaticVariables.GameOverWater = true;
    }
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Goat")
        {
            // The animator may sit on the hit object or any parent, so the lookup walks up the
            // hierarchy.
            collision.gameObject.GetComponentInParent<GoatEAtAnimator>().Death();
            Invoke("GameOver", 2f);
        }
        else if (collision.gameObject.tag == "Sheep")
        {
            collision.gameObject.GetComponentInParent<SheepEatAnimator>().Death();
            Invoke("GameOver", 2f);
        }
        else if (collision.gameObject.tag == "Cow")
        {
            collision.gameObject.GetComponentInParent<CowAnimator>().Death();
            Invoke("GameOver", 2f);
        }

    }
    void OnTriggerStay(Collider other)
    {
        //-----------------Collectable Animal Area Check Starts Here--------------------------

        if (other.gameObject.tag == "ParkingCollider")
        {
            if (AnimFireCheck == true)
            {
                // Image.fillAmount is clamped to 0..1, so the equality check below is reached
                // exactly. With waitTime 15 at 60 fps, each frame adds about 0.0011, which fills
                // in about 15 seconds.
                CircularImage.fillAmount += 1.0f / waitTime * Time.deltaTime;
            }
            if (CircularImage.fillAmount == 1 && AnimFireCheck == true)
            {


                AnimFireCheck = false;
                // Because of the clamp, subtracting 1 from a full image resets it to 0 for the
                // next parking.
                CircularImage.fillAmount -= 1;
                MapCamera.SetActive(false);
                check = false;
                JoystickControl.SetActive(true);
                // Levels count from 1, so level 1 maps to index 0 in each per-level array.
                AnimalStandingPick[StaticVariables.levelId - 1].SetActive(false);
                JoystickControl.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
                AnimalCamera.SetActive(true);
                AnimalCamera.GetComponent<Camera>().enabled = true;
                GameObject.Find("GameManager").GetComponent<GameManager>().GameControlsDisable();//To Disable Game Controls on Animal Pick Up
                RccCamera.SetActive(false);
                PickAnimalObjects[StaticVariables.levelId - 1].SetActive(true);
                StaticVariables.joyStickControl = true;
                TruckComponentsInactive();
                PickParking[StaticVariables.levelId - 1].SetActive(false);
                // Freezing position keeps the truck still while the animal is loaded.
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition;
                // Only the pickup branch re-arms the gate, so a later drop-off can still trigger.
                Invoke("ToggleCheck", 5f);
                StandTruckPickChangeMaterial();

            }
        }

        //-----------------Collectable Animal Area Check Ends Here----------------------------

        //-----------------Drop Animal Area Check Starts Here---------------------------------

        if (other.gameObject.tag == "ZooParkingCollider")
        {
            if (AnimFireCheck == true)
            {
                CircularImage.fillAmount += 1.0f / waitTime * Time.deltaTime;
            }
            if (CircularImage.fillAmount == 1 && AnimFireCheck == true)
            {



                AnimFireCheck = false;
                CircularImage.fillAmount -= 1;
                MapCamera.SetActive(false);
                check2 = false;
                StaticVariables.joyStickControl = true;
                JoystickControl.SetActive(true);
                JoystickControl.GetComponent<ETCJoystick>().activated = true;
                JoystickControl.GetComponent<ETCJoystick>().visible = true;
                JoystickControl.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
                AnimalCamera.GetComponent<Camera>().enabled = true;
                GameObject.Find("GameManager").GetComponent<GameManager>().GameControlsDisable();
                RccCamera.SetActive(false);
                DropAnimalObjects[StaticVariables.levelId - 1].SetActive(true);
                Truck.SetActive(false);
                DropParking[StaticVariables.levelId - 1].SetActive(false);
                // This pauses all audio globally, not just the truck's sounds.
                AudioListener.pause = true;
                StaticVariables.ArrowFinal = true;
                // Reveals the final parking spot for this level once the animal has been dropped
                // off.
                LevelFinishParking[StaticVariables.levelId - 1].SetActive(true);
                StandTruckDropChangeMaterial();



            }
        }
        //-----------------Drop Animal Area Check Ends Here---------------------------------
    }
    void OnTriggerExit(Collider other)
    {
        //-------Removing area check when player exits area---------
        if (other.gameObject.tag == "ParkingCollider")
        {
            // Leaving the area clears the progress, so a partly filled wait starts over on return.
            CircularImage.fillAmount -= 1f;
        }
        else if (other.gameObject.tag == "ZooParkingCollider")
        {
            CircularImage.fillAmount -= 1f;
        }
    }
    void ToggleCheck()
    {
        AnimFireCheck = true;
    }
    IEnumerator StartAnimationDisable()
    {
        // Marks the level complete four seconds after the coroutine starts.
        yield return new WaitForSeconds(4f);
        StaticVariables.isLevelCompleted = true;
    }
    public void Buttonsactive()
    {
        for (int i = 0; i < GameButtons.Length; i++)
        {
            GameButtons[i].SetActive(true);
        }
    }
    public void ButtonsInactive()
    {
        for (int i = 0; i < GameButtons.Length; i++)
        {
            GameButtons[i].SetActive(false);
        }
    }
    public void TruckComponentsInactive()
    {
        // Collects renderers from this object and all its children, hiding the whole truck while
        // the animal scene plays.
        MeshTruck = GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer mesh in MeshTruck)
        {
            mesh.enabled = false;
        }
    }
    public void TruckComponentsactive()
    {
        foreach (MeshRenderer mesh in MeshTruck)
        {
            mesh.enabled = true;
        }
    }
    public void StandTruckPickChangeMaterial()
    {
        // Renderer.materials returns a copy of the array, so the edited array must be assigned
        // back to take effect. The body needs at least three material slots, and SelectionIndex
        // must fall within TruckMaterials.
        mats1 = GameObject.FindGameObjectWithTag("TruckStandPickBody").GetComponent<MeshRenderer>().materials;
        mats1[2] = TruckMaterials[StaticVariables.SelectionIndex];
        GameObject.FindGameObjectWithTag("TruckStandPickBody").GetComponent<MeshRenderer>().materials = mats1;

    }
    public void StandTruckDropChangeMaterial()
    {
        mats1 = GameObject.FindGameObjectWithTag("TruckStandDropBody").GetComponent<MeshRenderer>().materials;
        mats1[2] = TruckMaterials[StaticVariables.SelectionIndex];
        GameObject.FindGameObjectWithTag("TruckStandDropBody").GetComponent<MeshRenderer>().materials = mats1;
    }
}
