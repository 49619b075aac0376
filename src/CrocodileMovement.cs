using UnityEngine;


/// <summary>
/// Has no behaviour yet; crocodile movement lives nowhere in this class.
/// </summary>
public class CrocodileMovement : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
