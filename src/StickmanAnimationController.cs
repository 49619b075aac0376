/*
 * Turns AnimState requests into Animator bool parameters for a stickman and pauses its
 * NavMeshAgent during hit reactions. Start chooses an animType integer from the inspector flags
 * and starts either walking or menu idle. setAnimState sets the bools for the requested state and
 * records prevState, which hitRecover reads 0.8 seconds after a hit to bring back the matching
 * animation. Both the Animator and the agent are fetched with GetComponent in Start, so they must
 * sit on the same GameObject, and setAnimState must not be called before Start.
 */
using System.Collections;
using UnityEngine;

public class StickmanAnimationController : MonoBehaviour
{
    public enum AnimState
    {
        WALK = 0,
        DEATH = 1,
        ATTACK = 2,
        NONE = 3,
        IDLE = 4,
        GOT_HIT = 5,
        IS_ATTACK_IDLE = 6,
        IS_IDLE_ATTACK = 7

    }

    protected Animator animator;

    public bool isRunning;
    public bool isWalkFast;
    public bool isMenuIdle;

    private NavMeshAgent self;

    /// <summary>
    /// The last recorded non-hit state; GOT_HIT and DEATH leave it unchanged, and before any call
    /// it is WALK, the enum's zero value.
    /// </summary>
    private AnimState prevState;

    // Use this for initialization
    void Start()
    {
        animator = GetComponent<Animator>();
        self = GetComponent<NavMeshAgent>();
        // isRunning takes priority over isWalkFast: with both set animType is 2, with only
        // isWalkFast it is 0, and with neither it is 1.
        if (isRunning)
        {
            animator.SetInteger("animType", 2);
        }
        else if (isWalkFast)
        {
            animator.SetInteger("animType", 0);
        }
        else
        {
            animator.SetInteger("animType", 1);
        }

        // Menu idle objects start idle with walking off; all others start walking.
        if (!isMenuIdle)
        {
            animator.SetBool("isWalk", true);
        }
        else
        {
            animator.SetBool("isIdle", true);
            animator.SetBool("isWalk", false);
        }
    }
    
    // Update is called once per frame
    void Update()
    {
    }
    public void setAnimState(AnimState state)
    {
        // Each case sets only its own bools and leaves the rest as they were; for example ATTACK
        // turns isWalk off but does not touch isIdle.
        switch (state)
        {
            case AnimState.IDLE:
                animator.SetBool("isWalk", false);
                animator.SetBool("isIdle", true);
                prevState = AnimState.IDLE;
                break;
            case AnimState.WALK:
                animator.SetBool("isIdle", false);
                animator.SetBool("isWalk", true);
                prevState = AnimState.WALK;
                break;
            case AnimState.ATTACK:
                animator.SetBool("isWalk", false);
                animator.SetBool("isAttack", true);
                prevState = AnimState.ATTACK;
                break;
            case AnimState.GOT_HIT:
                // The nav agent is stopped during the hit reaction; hitRecover re-enables it for
                // walk, idle or menu idle.
                self.enabled = false;
                animator.SetBool("isAttack", false);
                animator.SetBool("isHit", true);
                StartCoroutine("hitRecover");
                break;
            case AnimState.DEATH:
                // Death only raises isHeadshot; prevState and the other bools stay as they were.
                animator.SetBool("isHeadshot", true);
                break;
            case AnimState.NONE:
                // NONE sets isIdle without clearing isWalk and records IDLE as the previous state.
                animator.SetBool("isIdle", true);
                prevState = AnimState.IDLE;
                break;
            case AnimState.IS_ATTACK_IDLE:
                animator.SetBool("isMenuAttack", false);
                animator.SetBool("isMenuIdle", true);
                prevState = AnimState.IS_ATTACK_IDLE;
                break;
            case AnimState.IS_IDLE_ATTACK:
                animator.SetBool("isIdle", false);
                animator.SetBool("isMenuIdle", false);
                animator.SetBool("isMenuAttack", true);
                prevState = AnimState.IS_ATTACK_IDLE;
                break;
        }
    }
    
    /// <summary>
    /// Resumes 0.8 seconds after a hit; attack leaves the agent disabled.
    /// </summary>
    IEnumerator hitRecover()
    {
        // WaitForSeconds uses scaled time, so a reduced Time.timeScale lengthens this 0.8 second
        // pause.
        yield return new WaitForSeconds(0.8f);
		Debug.Log ("PreviousState" + prevState);
        if (prevState == AnimState.ATTACK)
        {
			
            animator.SetBool("isHit", false);
            animator.SetBool("isAttack", true);
        }
        else if (prevState == AnimState.WALK)
        {
            animator.SetBool("isHit", false);
            animator.SetBool("isWalk", true);
            self.enabled = true;
        }
        else if (prevState == AnimState.IS_ATTACK_IDLE)
        {
            animator.SetBool("isHit", false);
            animator.SetBool("isMenuIdle", true);
            self.enabled = true;
        }
        else if (prevState == AnimState.IDLE)
        {
            animator.SetBool("isHit", false);
            animator.SetBool("isIdle", true);
            self.enabled = true;
        }
    }
}
