using UnityEngine;

public class RickshawRotate : MonoBehaviour
{
    public float speed = 25.0f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Scaled by deltaTime, so speed is degrees per second around world up, independent of
        // frame rate.
        transform.Rotate(0, Time.deltaTime * speed, 0, Space.World);
    }
}
