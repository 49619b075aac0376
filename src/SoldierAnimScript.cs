/*
 * Sets the Animator's integer parameter "State", caching the Animator in Awake.
 */
using UnityEngine;

public class SoldierAnimScript : MonoBehaviour
{
    Animator animator;

    void Awake()
    {
        animator = GetComponent<Animator>();
    }

    public void setAnimState(int state)
    {
        animator.SetInteger("State", state);
    }
}
