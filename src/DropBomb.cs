/*
 * Drops a salvo of bombs the first time this object enters a trigger after being enabled, then
 * recycles itself five seconds later. The bomb count comes from AirParent.mTotalBombs, and each
 * bomb is spawned from bombPrefab at this object's position with a random tilt.
 */
using UnityEngine;
using System.Collections;

public class DropBomb: MonoBehaviour {
	public float SPEED = 200;
	
	private const float MAX_THROW_ANGLE = 50;
	private const float DROP_BOMB_DISTANCE = 1.0f;
	private const float ROTATION_SPEED = 100;
	public GameObject player;
	
	public AirStrikeBomb bombPrefab;
	public AirStrikeScript AirParent;
	
	private float distance;
	private int mAirStrikeLevel;
	
	private int mTotalBombs;
	private int mTotalPlanes;
	
	private bool bombsDropped;
	
	Vector3 startingPos;
	public AudioSource jetSound;
	public AudioSource launchSound;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		//Do nothing
	}
	
	/// <summary>
	/// Resets on each pooled reuse, so a recycled plane drops its salvo again.
	/// </summary>
	void OnEnable () {
		bombsDropped = false;
	} 
	
	void OnTriggerEnter (Collider collision) {
		if (bombsDropped) {
			return;
		}
		bombsDropped = true;
			
		for (int i = 0; i < AirParent.mTotalBombs; i++) {
			// Random.Range(0,100) yields 0 to 99, so values 51 to 99 give -1: a 49 in 100 chance
			// of a negative sign.
			float randomXAngleSign = (Random.Range(0,100) > 50) ? -1 : 1;
			float randomZAngleSign = (Random.Range(0,100) > 50) ? -1 : 1;
			
			// Each bomb tilts 0 to 50 degrees about X and about Z, each axis with its own sign,
			// while Y stays 0.
			AirStrikeBomb bomb = bombPrefab.Spawn(gameObject.transform.position, Quaternion.Euler(randomZAngleSign * Random.Range(0,MAX_THROW_ANGLE) , 0,  randomXAngleSign * Random.Range(0,MAX_THROW_ANGLE)));
				
			bomb.dropBomb(3f);
		}
		
		StartCoroutine(recycleSelf());
	}
	
	IEnumerator recycleSelf () {
		yield return new WaitForSeconds (5);
		this.Recycle ();
	}
}
