// Tutorial enemy ids for EnemySpawnManager.spawnTutorialEnemy.
public class EnemyType
{
    public const int SOLDIER = 0, SMG = 1, HAND_GRANADE = 2, BAZOOKA = 3;
}
