/*
 * Drives an enemy's weapon. startFiring sets the firing animation, starts turning toward the
 * player and launches a coroutine that waits until the player is within startFireDistance.
 * fireWeapon then starts one coroutine chosen by Weapon. Each coroutine fires every fireRate
 * seconds until the player dies and rests for coolDownTime after shotsPerRound shots. A shot
 * either damages the player directly or launches pooled bullets or rockets, from muzzles that
 * alternate when a second one is set. The running routine's name is stored so stopFiring can end
 * it together with the distance wait.
 */
using System.Collections;
using UnityEngine;

public class WeaponScript : MonoBehaviour
{

    public SoldierAnimScript animScript;

    public Constants.WeaponType Weapon;

    public float startFireDistance;

    public float damage;

    public int shotsPerRound;

    public float fireRate;
    public float coolDownTime;

    public Transform fireTransform;

    public Transform fireTransform2;

    public GameObject rotateObject;

    public bool rotateY;

    public RWSP_RocketTurret RocketScript;


    protected PlayerScript player;

    protected string currentFiringRoutine;

    private int counter;

    private float distance;

    //Sounds
    public AudioSource tankFireSound;
    public AudioSource soldierRocketFireSound;
    public AudioSource soldierSmgFireSound;

    private Transform lastTransform;

    public bool isTank;

    void Awake()
    {
        // The player is found once here, and every firing routine reads this reference.
        player = Methods.getPlayer().GetComponent<PlayerScript>();
    }

    private void reset()
    {
        // Clearing the shot counter makes each fireWeapon call begin a fresh round.
        counter = 0;
    }

	public void startFiring()
    {

        if (animScript != null)
        {
            animScript.setAnimState(2);
        }

        // StartCoroutine cannot run on an inactive GameObject, hence the activeSelf checks. The
        // turn speed is fireRate × 5, so fireRate 0.2 gives 1.
        if (rotateObject != null && this.gameObject.activeSelf == true)
        {
            lookAtPlayer(fireRate * 5f);
          
        }

        if (this.gameObject.activeSelf == true)
             StartCoroutine("fireDistance");

    }

    IEnumerator fireDistance()
    {
        // Distance is rechecked at each end of frame. With startFireDistance 20 and the player at
        // 25, firing waits until the distance drops to 20 or less; if the player is already in
        // range, it fires without waiting.
        distance = Vector3.Distance(this.transform.position,this.player.transform.position);

        while(distance > startFireDistance)
        {
            yield return new WaitForEndOfFrame();
            distance = Vector3.Distance(this.transform.position, this.player.transform.position);  
        }

        Debug.Log("Distance" + distance);
        fireWeapon();
        lookAtPlayer(fireRate * 5f);
    }

    void lookAtPlayer(float speed)
    {
        Debug.Log("Look At Started");
        Methods.lookAtTarget(this, rotateObject, this.player.gameObject, speed,rotateY);
    }

	public void fireWeapon()
    {
        reset();

        // There is no default case: an unlisted Weapon starts nothing and leaves
        // currentFiringRoutine unchanged.
        switch (Weapon)
        {
            case Constants.WeaponType.MachineGun:
                StartCoroutine("mgRoutine");
                currentFiringRoutine = "mgRoutine";
            break;

            case Constants.WeaponType.StraightBigMachineGun:
                StartCoroutine("bigMgStraightRoutine");
                currentFiringRoutine = "bigMgStraightRoutine";
                break;

            case Constants.WeaponType.FollowBigMachineGun:
                StartCoroutine("bigMgFollowRoutine");
                currentFiringRoutine = "bigMgFollowRoutine";
                break;

            case Constants.WeaponType.StraightRocket:
                StartCoroutine("straightRocketRoutine");
                currentFiringRoutine = "straightRocketRoutine";
                break;

            case Constants.WeaponType.FollowRocket:
                StartCoroutine("followRocketRoutine");
                currentFiringRoutine = "followRocketRoutine";
                break;
        }
    }

	/// <summary>
	/// Also ends the wait for the player, so a weapon stopped before it fired never starts.
	/// </summary>
	public void stopFiring()
    {
        // Stopping by name affects only coroutines started by name, which is how both of these are
        // started.
        StopCoroutine("fireDistance");
        if (currentFiringRoutine != null)
            StopCoroutine(currentFiringRoutine);
    }

    IEnumerator mgRoutine()
    {
        // Hitscan: each shot damages the player directly, with no projectile. With fireRate 0.5,
        // shotsPerRound 3 and coolDownTime 2, shots land at 0.5, 1.0 and 1.5 s, and the next one
        // at 4.0 s.
        while (player.isPlayerDead() == false)
        {
            yield return new WaitForSeconds(fireRate);
            fireAnim();
            player.setDamage(damage,false);
            counter++;
            if(counter >= shotsPerRound)
            {
                counter = 0;
                idleAnim();
                yield return new WaitForSeconds(coolDownTime);
            }
        }
       
    
    }

    IEnumerator bigMgStraightRoutine()
    {
        while (this.player.isPlayerDead() == false)
        {
            yield return new WaitForSeconds(fireRate);
            fireAnim();
            EnemyBigMgBulletScript mg = PoolHandler.Instance.getEnemyMgBullet(this.getFireTransform().position);  
            mg.straightFire(damage);
            counter++;
            if (counter >= shotsPerRound)
            {
                counter = 0;
                idleAnim();
                yield return new WaitForSeconds(coolDownTime);
            }
        }
    }

    IEnumerator bigMgFollowRoutine()
    {
        while (player.isPlayerDead() == false)
        {
            yield return new WaitForSeconds(fireRate);
            fireAnim();
            EnemyBigMgBulletScript mg = PoolHandler.Instance.getEnemyMgBullet(getFireTransform().position);
            mg.followFire(damage);
            counter++;
            if (counter >= shotsPerRound)
            {
                counter = 0;
                idleAnim();
                yield return new WaitForSeconds(coolDownTime);
            }
        }
    }

    IEnumerator straightRocketRoutine()
    {
        while (player.isPlayerDead() == false)
        {
            yield return new WaitForSeconds(fireRate);
            fireAnim();
            EnemyRocketScript rocket = PoolHandler.Instance.getEnemyRocket(this.getFireTransform().position);  
            rocket.straightFire(damage);
            counter++;
            if (counter >= shotsPerRound)
            {
                counter = 0;
                idleAnim();
                yield return new WaitForSeconds(coolDownTime);
            }
        }
    }

    IEnumerator followRocketRoutine()
    {
        while (player.isPlayerDead() == false)
        {
            yield return new WaitForSeconds(fireRate);
            fireAnim();

           // With a RocketScript set, the turret rocket is re-aimed at the player and fired on
           // each shot; otherwise a pooled homing rocket is launched.
           if(this.RocketScript != null)
           {
               Debug.Log("Firing");
               this.RocketScript.Target = Methods.getPlayer().transform;
               this.RocketScript.AimingAtTarget = true;
               this.RocketScript.damage = this.damage;
               this.RocketScript.FireRocketTurret();   
           }
           else
           {
               EnemyRocketScript rocket = PoolHandler.Instance.getEnemyRocket(getFireTransform().position);
               rocket.followFire(damage); 
           }
       
       
            counter++;
            if (counter >= shotsPerRound)
            {
                counter = 0;
                idleAnim();
                yield return new WaitForSeconds(coolDownTime);
            }
        }
    }

    public Transform getFireTransform()
    {
        Transform muzzle = null; 
        // With no second muzzle, fireTransform is always used. Otherwise shots alternate, starting
        // with fireTransform: 1st fireTransform, 2nd fireTransform2, 3rd fireTransform, and so on.
        if (fireTransform2 == null)
            muzzle = fireTransform;
        else
        {
            if (lastTransform == null)
                muzzle = fireTransform;
            else if (lastTransform == this.fireTransform)
            {
                muzzle = fireTransform2;
            }
            else
                muzzle = fireTransform;
        }

        // lastTransform is shared by every routine, so the alternation carries on across rounds
        // and routines.
        lastTransform = muzzle;
        return muzzle;

    }

    void fireAnim()
    {
        // A tank plays all three fire sounds on each shot; other weapons play none here.
        if (isTank)
        {
            Methods.playSound(soldierRocketFireSound);
            Methods.playSound(soldierSmgFireSound);
            Methods.playSound(tankFireSound);
        }
              
        if(animScript != null)
            animScript.setAnimState(3);
    }

    void idleAnim()
    {
        if (animScript != null)
            animScript.setAnimState(4);
    }
}
