/// <summary>
/// An EnemyProjectileScript unchanged, giving pooled big-MG bullets a type of their own.
/// </summary>
public class EnemyBigMgBulletScript : EnemyProjectileScript
{
}
