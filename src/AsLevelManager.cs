/// <summary>
/// Enemy counts, health and ids for the current level, read once when it is made.
/// </summary>
public class AsLevelManager
{
    private int level;
    private int idsGiven;

    public AsLevelManager()
    {
        level = PreferenceManager.getLevelNumber();
    }

    public int getTotalEnemies()
    {
        return 4 + 2 * level;
    }

    public bool IsBossLevel()
    {
        return level % 5 == 0;
    }

    // At level 1 id 0 has 40 and id 7 has 110; each level adds 5.
    public float getEnemyHealth(int id)
    {
        return 40 + 10 * id + 5 * (level - 1);
    }

    // Ids 0-1 at level 1, one more each level up to 7; -1 once the level's total was given.
    public int generateEnemyId()
    {
        if (idsGiven >= getTotalEnemies())
            return -1;
        idsGiven++;
        return Methods.getRandomNumber(0, System.Math.Min(level, 7));
    }
}
