/*
 * Drives the Animator's isWalk bool through Walk and Idle and its isDead bool through Death. Start
 * must cache the Animator before any of them is called.
 */
using UnityEngine;

public class GoatAnimator : MonoBehaviour
{

    Animator m_Animator;
 
    void Start()
    {
        m_Animator = gameObject.GetComponent<Animator>();  
    }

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
        m_Animator.SetBool("isDead", true);
    }
}
