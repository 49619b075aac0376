/*
 * Aims a turret at the point where the mouse ray meets a horizontal plane through the turret,
 * easing its rotation toward that point every frame. A left click spawns a pooled bullet at the
 * gun. Start creates the bullet and explosion pools, and Spawn draws from them.
 */
using UnityEngine;

public class Turret : MonoBehaviour
{
    public Bullet bulletPrefab;
    public Transform gun;

    // Use this for initialization
    void Start()
    {
        bulletPrefab.CreatePool();
        bulletPrefab.explosionPrefab.CreatePool();
    }

    // Update is called once per frame
    void Update()
    {
        Plane playerPlane = new Plane(Vector3.up, transform.position);

        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        float hitdist = 0.0f;

        if (playerPlane.Raycast(ray, out hitdist))
        {
            Vector3 targetPoint = ray.GetPoint(hitdist);
            Vector3 targetDir = Vector3.Normalize(targetPoint - transform.position);
            Quaternion targetRotation = Quaternion.LookRotation(targetDir);

            // A factor of 10·deltaTime covers about a sixth of the remaining angle per frame at 60
            // fps (10/60 ≈ 0.17). Aiming and firing happen only when the ray actually hits the
            // plane.
            transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, 10.0f * Time.deltaTime);

            if (Input.GetMouseButtonDown(0))
            {
                bulletPrefab.Spawn(gun.position, gun.rotation);
            }
        }
    }
}
