using UnityEngine;

/// <summary>
/// Drives the Animator bools "isWalk" and "isDead", whose names must match the controller.
/// </summary>
public class CowAnimator : MonoBehaviour
{
    Animator m_Animator;
    // Start is called before the first frame update
    void Start()
    {
        m_Animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Walk()
    {
        m_Animator.SetBool("isWalk", true);
    }
    public void Idle()
    {
        m_Animator.SetBool("isWalk", false);
    }
    public void Death()
    {
        // Nothing here ever clears isDead.
        m_Animator.SetBool("isDead", true);
    }
}
