/*
 * A singleton whose Awake first runs the base setup, then makes pools of five for each prefab, so
 * both prefabs must be assigned before it wakes. The get methods spawn a shot at the given
 * position with no rotation and return it for the caller to fire, as the rocket turret does with
 * followFire.
 */
using UnityEngine;

/// <summary>
/// Pools the enemies' big-MG bullets and rockets.
/// </summary>
public class PoolHandler : SingeltonBase<PoolHandler>
{
    public EnemyBigMgBulletScript enemyMgBulletPrefab;
    public EnemyRocketScript enemyRocketPrefab;

    public override void Awake()
    {
        base.Awake();
        ObjectPool.CreatePool(enemyMgBulletPrefab, 5);
        ObjectPool.CreatePool(enemyRocketPrefab, 5);
    }

    public EnemyBigMgBulletScript getEnemyMgBullet(Vector3 pos)
    {
        return enemyMgBulletPrefab.Spawn(pos, Quaternion.identity);
    }

    public EnemyRocketScript getEnemyRocket(Vector3 pos)
    {
        return enemyRocketPrefab.Spawn(pos, Quaternion.identity);
    }
}
