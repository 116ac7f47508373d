using UnityEngine;

public class WheelRotate : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Fixed 5 degrees per frame on local x, so spin speed follows frame rate.
        transform.Rotate(5, 0, 0);
    }
}
