using UnityEngine;

/// <summary>
/// Logs contacts for testing; it takes no damage.
/// </summary>
public class DummyEnemy : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	transform.position = transform.position;
	}
	
		void OnTriggerEnter(Collider collider) {
		Debug.Log(collider.name);

		if(collider.name.Equals("P_Explosion"))
			{
				Debug.Log("Damage=" + Constants.LASER_DAMAGE);			
			}
	}
}
