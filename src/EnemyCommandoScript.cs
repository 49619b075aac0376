/*
 * Adds commander behaviour to EnemyScript. When firing starts, it switches the animator to state 2
 * and keeps turning toward the target at up to 200 degrees per second. Each shot squashes the gun
 * model briefly, and death stops the turning, grants a bonus and sets animator state 3.
 */
using UnityEngine;
using System.Collections;

public class EnemyCommandoScript : EnemyScript {
	const float speed = 200f;
	public Animator animator;
	
	public GameObject gunObject;
	Vector3 baseGunScale;
	
	
	public override void OnStartingFire () {
		
		// OnGunFired scales relative to this value, so it needs OnStartingFire to have run first.
		baseGunScale = gunObject.transform.localScale;
		
		animator.SetInteger("State",2);
		StartCoroutine("moveHead");
		
	}
	
	public override void OnGunFired () {
		base.OnGunFired();
		gunObject.transform.localScale = new Vector3(baseGunScale.x * 0.7F , baseGunScale.y * 1.3f , baseGunScale.z);
		LeanTween.scale (gunObject , baseGunScale , 0.3f);
		
	}
	
	public override void playDeathAnimation () {
		base.playDeathAnimation();
		// Stopping by name works because moveHead was started with the string overload.
		StopCoroutine("moveHead");
		// Adds a random kill bonus from BONUS_COMANDER_MIN to BONUS_COMANDER_MAX (8 to 12).
		Constants.killBonus += Methods.getRandomNumber(STATCONSTANTS.BONUS_COMANDER_MIN, STATCONSTANTS.BONUS_COMANDER_MAX);
		animator.SetInteger("State",3);
	}
	
	 IEnumerator moveHead () {
		while (true) {
			yield return new WaitForEndOfFrame();

			Quaternion q = Quaternion.LookRotation(getTarget().transform.position - transform.position);
			transform.rotation = Quaternion.RotateTowards(transform.rotation, q, speed * Time.deltaTime);
			yield return Methods._sync (this);
		}
	}
}
