using UnityEngine;

/// <summary>
/// Sends the agent toward targetPos every frame, so it keeps following the target as it moves.
/// </summary>
public class NavMeshTest : MonoBehaviour {


    public Transform targetPos;
    private NavMeshAgent self;

	void Awake()
    {
        self = this.GetComponent<NavMeshAgent>(); 
    }
	// Update is called once per frame
	void Update () {

        self.destination = this.targetPos.position;
	}


  
}
