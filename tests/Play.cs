using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game as the start program does: the scenes it builds, fed with its input lines.</summary>
static class Play
{
    public static string Line(string line) => Program.Line(line);

    /// <summary>Opens the menu, presses Play and waits out the camera's intro.</summary>
    public static void Game(int seed = 1)
    {
        UnityEngine.Random.InitState(seed);
        Scenes.Open();
        Line("press Play");
        Line("45");
    }

    public static T Shown<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    public static int Count(string name) => Engine.Shown().Count(o => o.name == name);

    public static playerControl Player => Shown<playerControl>("Player");

    public static EnemySpawn Spawner => Shown<EnemySpawn>("Enemy Spawner");

    /// <summary>Puts a copy of one of the scene's prefabs into play, as the spawner and the enemies do.</summary>
    public static GameObject Drop(GameObject prefab, float x, float y) => Object.Instantiate(prefab, new Vector3(x, y), Quaternion.identity);

    public static GameObject EnemyBullet => Spawner.enemies[1].GetComponent<machineGunEnemy>().bullets;

    public static GameObject[] PickupPrefabs => Spawner.enemies[0].GetComponent<runningEnemy>().pickups;

    public static int Health => (int)typeof(playerControl).GetField("health", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Player);
}
