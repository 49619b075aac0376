using UnityEngine;

/// <summary>
/// Plays the clip named after each state, looping or once, and remembers the last state played.
/// </summary>
public class SharkAnimScript : MonoBehaviour
{
    public enum AnimState { SWIM, ATTACK, DEATH }

    Animation anim;
    AnimState current;

    void Awake()
    {
        anim = GetComponent<Animation>();
    }

    public void playAnimation(AnimState state, bool loop)
    {
        current = state;
        anim.GetClip(state.ToString()).wrapMode = loop ? WrapMode.Loop : WrapMode.Once;
        anim.Play(state.ToString());
    }

    public AnimState getCurrentAnim()
    {
        return current;
    }
}
