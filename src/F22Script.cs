using UnityEngine;

public class F22Script : MonoBehaviour {
	
	public Transform [] WayPoints;
	
	// Use this for initialization
	void Start () {
	// Places the plane at the end of the path (percent 1) without animating along it.
	iTween.PutOnPath(this.gameObject,WayPoints,1);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
