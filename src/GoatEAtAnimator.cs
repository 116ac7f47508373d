/*
 * Sets the Animator's isEat bool 0.1 seconds after Start, and sets isDead when Death is called;
 * both rely on the Animator cached in Start.
 */
using UnityEngine;

public class GoatEAtAnimator : MonoBehaviour
{

    Animator m_Animator;

    void Start()
    {
        m_Animator = gameObject.GetComponent<Animator>();

        Invoke("Eat", 0.1f);
    }

    void Update()
    {

    }

    public void Death()
    {
        m_Animator.SetBool("isDead", true);
    }

    public void Eat()
    {
        m_Animator.SetBool("isEat", true);
    }
}
