/// <summary>
/// An EnemyProjectileScript unchanged, giving pooled rockets a type of their own.
/// </summary>
public class EnemyRocketScript : EnemyProjectileScript
{
}
