using UnityEngine;

/// <summary>
/// Logs when a ray from this object hits an object tagged "Truck".
/// </summary>
public class RayCastDetection : MonoBehaviour
{
    RaycastHit hit;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void FixedUpdate()
    {
        // The ray follows this object's facing and has no length limit.
        if (Physics.Raycast(transform.position, transform.forward,out hit))
        {
            if (hit.collider.gameObject.tag == "Truck")
            {
                print("There is something in front of the object!");
            }
        }
    }
}
