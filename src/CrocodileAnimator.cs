/*
 * Plays a crocodile's animations by state. The constructor maps each AnimationState value to a
 * clip name, and OnEnable caches the Animation component. PlayAnimation then records the state,
 * sets the clip's wrap mode and plays the clip by name, so it needs OnEnable to have run first.
 */
using System.Collections.Generic;
using UnityEngine;


public class CrocodileAnimator : MonoBehaviour {
	
	// Crocodile Animations
	private Animation _Animation;
	private AnimationClip _AnimationClip;
	private Dictionary<AnimationState,string> AnimationState_AnimationClip_Mapping;
	
	public enum AnimationState
	{
		BITE_ATTACK,
		DIE,
		IDLE,
		SWIM,
		WALK
	}
	
	public AnimationState CurrentAnimationState 
	{
		get;
		set;
	}
	
	public CrocodileAnimator ()
	{
		// All five enum values get an entry, so the lookups in PlayAnimation find every defined
		// state; the Animation must hold clips with these exact names.
		AnimationState_AnimationClip_Mapping = new Dictionary<AnimationState, string>();
		AnimationState_AnimationClip_Mapping.Add(AnimationState.BITE_ATTACK,"Bite_Attack");
		AnimationState_AnimationClip_Mapping.Add(AnimationState.DIE,"Die");
		AnimationState_AnimationClip_Mapping.Add(AnimationState.IDLE,"Idle");
		AnimationState_AnimationClip_Mapping.Add(AnimationState.SWIM,"Swim");
		AnimationState_AnimationClip_Mapping.Add(AnimationState.WALK,"Walk");
	}
	
	void OnEnable () {
		_Animation = GetComponent<Animation>();
	}
	
	public void PlayAnimation (AnimationState state, bool looping) {
		this.CurrentAnimationState = state;
		this._AnimationClip = this._Animation.GetClip(this.AnimationState_AnimationClip_Mapping[state]);
		this._AnimationClip.wrapMode = looping ? WrapMode.Loop : WrapMode.Once;
		this._Animation.Play(this.AnimationState_AnimationClip_Mapping[state]);
	}
	
	
	public void StopAnimation () {
		this._Animation.Stop();
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
