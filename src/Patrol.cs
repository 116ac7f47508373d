using UnityEngine;
using UnityEngine.AI;
/// <summary>
/// Sends the NavMeshAgent around the points in order and loops back to the first.
/// </summary>
public class Patrol : MonoBehaviour {

    // Use this for initialization

    public  Transform[] points;
    int destPoint = 0;
    NavMeshAgent agent;
	void Start () {
       agent = GetComponent<NavMeshAgent>();

        // Disabling auto-braking allows for continuous movement
        // between points (ie, the agent doesn't slow down as it
        // approaches a destination point).
        agent.autoBraking = false;

        GotoNextPoint();
        
	}

    void GotoNextPoint()
    {
        // Returns if no points have been set up
        if (points.Length == 0)
            return;

        // Set the agent to go to the currently selected destination.
        agent.destination = points[destPoint].position;
        Debug.Log("Destination"+ points[destPoint].name);

        // Choose the next point in the array as the destination,
        // cycling to the start if necessary.
        destPoint = (destPoint + 1) % points.Length;
    }

    void Update()
    {
        // Choose the next destination point when the agent gets
        // close to the current one.
        if (!agent.pathPending && agent.remainingDistance < 0.5f)
            GotoNextPoint();
    }
}
