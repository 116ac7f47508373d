using UnityEngine;

/// <summary>
/// Same parameters as SheepAnimator plus "isEat", which is set 0.1 s after Start. Walk and Idle do
/// not clear it.
/// </summary>
public class SheepEatAnimator : MonoBehaviour
{
    Animator m_Animator;
    // Start is called before the first frame update
    void Start()
    {
        m_Animator = gameObject.GetComponent<Animator>();
        Invoke("Eat", 0.1f);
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

    public void Eat()
    {
        m_Animator.SetBool("isEat", true);
    }
}
