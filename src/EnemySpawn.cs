using UnityEngine;

public class EnemySpawn : MonoBehaviour
{
    public float startTimeBeforeEnemySPawn;
    private float TimeLeftbeforeEnemySpawn;

    /// <summary>
    /// Each step lowers the spawn delay by this amount. Once the delay reaches 0 or less it stops
    /// being reduced.
    /// </summary>
    public float reduceSpawnTimeBy; //Should be HIGHER than greater than additionOfKillsDifficulty
    public int reduceSpawnTimeAfterEveryDASHspawn;

    /// <summary>
    /// Spawn count drives both the delay reduction and which enemy types can appear.
    /// </summary>
    private int howManySpawnedSoFar; //to increase Zombie DASH spawning with time as a secondary difficulty builde after after helath potions increase

    public Transform[] spawnPoints;
    public GameObject[] enemies;

    private int randAtStart;

    


    // Start is called before the first frame update
    void Start()
    {
        // The first 11 spawns all use one enemy type chosen per round, index 0 or 1.
        randAtStart = UnityEngine.Random.Range(0, 2);

        TimeLeftbeforeEnemySpawn = startTimeBeforeEnemySPawn;
    }

    // Update is called once per frame
    void Update()
    {
        //Slowly reducing enemy spawn time
        if (howManySpawnedSoFar > reduceSpawnTimeAfterEveryDASHspawn && startTimeBeforeEnemySPawn > 0)
        {
                startTimeBeforeEnemySPawn -= reduceSpawnTimeBy;
                // Resetting the countdown here restarts the wait with the shorter delay.
                TimeLeftbeforeEnemySpawn = startTimeBeforeEnemySPawn; //Changes current time delay for spawning

                // Doubling the threshold spaces reductions out. For example, with a threshold of
                // 5, reductions happen after spawns 6, 11, 21, 41 and so on.
                reduceSpawnTimeAfterEveryDASHspawn *= 2;
        }

        //Enemy spawn time
        if (howManySpawnedSoFar <= 10 && TimeLeftbeforeEnemySpawn <= 0)
        {
            spawnEnemies(randAtStart);
            TimeLeftbeforeEnemySpawn = startTimeBeforeEnemySPawn;
        }
        else if(howManySpawnedSoFar > 10 && howManySpawnedSoFar <= 30 && TimeLeftbeforeEnemySpawn <= 0){
            // After 10 spawns, types 0 and 1 are mixed at random. After 30 spawns, type 2 is
            // added.
            int whichEnemy = UnityEngine.Random.Range(0, 2);

            spawnEnemies(whichEnemy);

            TimeLeftbeforeEnemySpawn = startTimeBeforeEnemySPawn;
        }
        else if (TimeLeftbeforeEnemySpawn <= 0)
        {
            int whichEnemy = UnityEngine.Random.Range(0, 3);

            spawnEnemies(whichEnemy);

            TimeLeftbeforeEnemySpawn = startTimeBeforeEnemySPawn;
        }
        else
        {
            TimeLeftbeforeEnemySpawn -= Time.deltaTime;
        }

        
    }

    private void spawnEnemies(int whichEnemy)
    {
        // Any spawn point may be picked, including the same one repeatedly.
        int whichSpawnPoint = UnityEngine.Random.Range(0, spawnPoints.Length);

        Instantiate(enemies[whichEnemy], spawnPoints[whichSpawnPoint].position, Quaternion.identity);

        howManySpawnedSoFar++;
    }
}
