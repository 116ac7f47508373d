/*
 * Drives the Animator's isWalking bool through Walk and Idle and its isDead bool through Death.
 * Start must cache the Animator before any of them is called.
 */
using UnityEngine;

public class SheepAnimator : MonoBehaviour
{

    Animator m_Animator;

    void Start()
    {
        m_Animator = gameObject.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Walk()
    {
        m_Animator.SetBool("isWalking", true);
    }
    public void Idle()
    {
        m_Animator.SetBool("isWalking", false);
    }

    public void Death()
    {
        m_Animator.SetBool("isDead", true);
    }
}
