/*
 * Shows exactly one of five checkpoint gun models each time the component is enabled, chosen by
 * the gun number that PreferenceManager stores as selected. It also remembers that model so
 * HideCheckPointGun can later hide just that one. OnEnable must run before HideCheckPointGun,
 * because CurrentGunObj is only set there.
 */
using UnityEngine;

public class CheckPointGuns : MonoBehaviour {

	public GameObject Gun1,Gun2,Gun3,Gun4,Gun5;
	private int CurrentGun;
	private GameObject CurrentGunObj;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnEnable () {
		CurrentGun =PreferenceManager.getSelectedGun();
		// A value outside 1 to 5 matches no case, so no gun is toggled and CurrentGunObj keeps
		// whatever it held before.
		switch(CurrentGun){
				case 1:
				
						Gun1.SetActive(true);
						CurrentGunObj = Gun1;
						Gun2.SetActive(false);
						Gun3.SetActive(false);
						Gun4.SetActive(false);
						Gun5.SetActive(false);
						break;
				case 2:
						
						Gun2.SetActive(true);
						CurrentGunObj = Gun2;
						Gun1.SetActive(false);
						Gun3.SetActive(false);
						Gun4.SetActive(false);
						Gun5.SetActive(false);
						break;
				case 3:
						
						Gun3.SetActive(true);
						CurrentGunObj = Gun3;
						Gun2.SetActive(false);
						Gun1.SetActive(false);
						Gun4.SetActive(false);
						Gun5.SetActive(false);
						break;
				case 4:
						
						Gun4.SetActive(true);
						CurrentGunObj = Gun4;
						Gun2.SetActive(false);
						Gun3.SetActive(false);
						Gun5.SetActive(false);
						Gun1.SetActive(false);
						break;
				case 5:
						
						Gun5.SetActive(true);
						CurrentGunObj = Gun5;
						Gun4.SetActive(false);
						Gun2.SetActive(false);
						Gun3.SetActive(false);
						Gun1.SetActive(false);
						break;
				
			}
	}

	public void HideCheckPointGun () {
		CurrentGunObj.SetActive(false);
	}
}
