/// <summary>
/// Holds one integer enemy type and has no behaviour.
/// </summary>
public class EnemyData
{
    public int type;
}
