/*
 * Builds the two scenes as plain objects and wires each script's fields, so the scripts later find
 * their references already set. Open registers BuildMainMenu and BuildMain with the engine and
 * loads the menu. The engine runs a builder while it is loading, and Awake waits until the whole
 * scene exists. The helpers mark bullets, effects, pickups, enemies and terrain pieces as prefabs;
 * these stay out of play as templates for the scripts to copy. The sound toggle's state lives in a
 * static field that survives scene loads.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes "MainMenu" and "Main" in code, as the engine's scene files would: the objects,
/// their names, tags and components, and the scripts' fields. Clips and art are blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each name becomes both a Sound's Name and its clip's name, so the printed "sound" lines show
    /// it; every effect plays at volume 1 without looping.
    /// </summary>
    static readonly string[] effects =
    {
        "Button Press", "Button Highlight", "Pistol Fire", "Machine Gun Fire", "Rifle Fire", "Empty Gun Fire",
        "Pistol Reload", "Machine Gun Reload", "Rifle Reload", "Dead", "Bullet Hit 1", "Bullet Hit 2",
        "Bullet Hit 3", "Heart Pickup", "Enemy Pistol Fire", "Enemy Machine Gun Fire", "Explosion",
    };

    /// <summary>
    /// The sound toggle's current state; building MainMenu again keeps it, and only Open resets it
    /// to false.
    /// </summary>
    static bool soundMuted;

    /// <summary>Hands both scenes to the engine and opens "MainMenu" afresh.</summary>
    public static void Open()
    {
        // The builders must be registered before Engine.Open, because Open loads the scene at once
        // by looking its name up in Engine.scenes.
        Engine.scenes["MainMenu"] = BuildMainMenu;
        Engine.scenes["Main"] = BuildMain;
        soundMuted = false;
        Engine.Open("MainMenu");
    }

    static void BuildMainMenu()
    {
        NewCamera();
        // Both music tracks loop at half volume.
        new GameObject("Music").AddComponent<BGMusicAudioManager>().sounds =
            new[] { NewSound("Main Menu", 0.5f, true), NewSound("In Game", 0.5f, true) };
        new GameObject("SFX").AddComponent<SFXaudioManager>().sounds = effects.Select(name => NewSound(name, 1, false)).ToArray();
        var menu = new GameObject("Menu").AddComponent<mainMenu>();
        Transform canvas = new GameObject("Canvas").transform;
        NewButton(canvas, "Play", menu.PlayGame);
        NewButton(canvas, "Quit", menu.QuitGame);
        // A toggle's new state is the mute flag: the music manager's muteCheck is its inverse.
        NewButton(canvas, "Music Toggle", () => BGMusicAudioManager.instance.Mute(BGMusicAudioManager.instance.muteCheck));
        // The flag is flipped before it is passed, so from the reset state the first press calls
        // Mute(true) and the second calls Mute(false).
        NewButton(canvas, "Sound Toggle", () => SFXaudioManager.instance.Mute(soundMuted = !soundMuted));
    }

    static void BuildMain()
    {
        // UI elements are parented under this transform; the screen printout counts an Image's
        // children to tell a panel from an icon.
        Transform canvas = new GameObject("Canvas").transform;
        // One blood prefab and one muzzle-flash prefab are shared by the player and both gun
        // enemies; selfDestroy removes copies after 0.5 s and 0.05 s.
        GameObject blood = NewEffect("Blood", 0.5f), muzzle = NewEffect("Muzzle Flash", 0.05f);

        var terrain = new GameObject("Terrain Generator").AddComponent<TerrainGenerate>();
        terrain.noOfTrees = 5;
        terrain.noOfRocks = 4;
        terrain.noOfPalm = 3;
        terrain.Tree = NewThing("Tree", "Terrain", true);
        terrain.Palm = NewThing("Palm", "Terrain", true);
        terrain.Rocks = NewThing("Rocks", "Terrain", true);
        // A 7 by 5 grid of 35 points, 4 units apart: i % 7 picks the column and i / 7 the row. For
        // example, i = 0 gives (-10, -8) and i = 34 gives (14, 8), so x runs from -10 to 14 and is
        // not centred on zero.
        terrain.generatePoints = Enumerable.Range(0, 35)
            .Select(i => NewPoint("Generate Point", (i % 7 - 3) * 4 + 2, (i / 7 - 2) * 4, null)).ToArray();

        // The player is not a prefab, so it is in play from the first frame.
        GameObject player = NewThing("Player", "Player", false);
        player.AddComponent<Animator>();
        player.AddComponent<Rigidbody2D>();
        var control = player.AddComponent<playerControl>();
        control.speed = 4;
        // This array and the four below are parallel: each index names one weapon, in the order
        // the bullet names give (pistol, machine gun, rifle).
        control.bullet = new[] { NewBullet("Pistol Bullet", "bullet", 10), NewBullet("Machine Gun Bullet", "bullet", 12), NewBullet("Rifle Bullet", "bullet", 15) };
        // Children of the player, so they move and turn with it; the parent's rotation applies to
        // their local offsets.
        control.firePos = new[] { 0.8f, 0.9f, 1f }.Select(y => NewPoint("Fire Position", 0, y, player.transform)).ToArray();
        control.StartTimeBtwShots = new[] { 0.4f, 0.1f, 0.6f };
        control.MaxBulletsThatCanBeLoaded = new[] { 12, 30, 20 };
        control.ReloadTime = new[] { 1f, 1.5f, 2f };
        control.healthIcon = Enumerable.Range(1, 5).Select(i => NewUi<Image>(canvas, "Health " + i)).ToArray();
        control.reloadFlash = NewText(canvas, "Reload", "Reload!");
        // The reload text exists from the start but stays hidden until a script shows it.
        control.reloadFlash.gameObject.SetActive(false);
        control.noOfBullets = NewText(canvas, "Ammo", "");
        control.pistolIcon = NewUi<Image>(canvas, "Pistol Icon");
        control.machineGunIcon = NewUi<Image>(canvas, "Machine Gun Icon");
        control.rifleIcon = NewUi<Image>(canvas, "Rifle Icon");
        control.fireMuzzle = muzzle;
        control.bloodParticleSystem = blood;

        GameObject camera = NewCamera();
        camera.AddComponent<Animator>();
        control.cameraShake = camera.AddComponent<CameraShake>();
        camera.AddComponent<CameraMovement>().playerPos = player.transform;

        // A single pickups array is shared by the running enemy and both gun enemies.
        GameObject[] pickups = { NewPickup("Heart", "heart"), NewPickup("Pistol", "pistol"), NewPickup("Machine Gun", "machineGun"), NewPickup("Rifle", "rifle") };
        GameObject running = NewThing("Running Enemy", "runningEnemy", true);
        running.AddComponent<Animator>();
        var runner = running.AddComponent<runningEnemy>();
        runner.speed = 2.5f;
        runner.pickups = pickups;
        runner.bloodParticleSystem = blood;
        runner.blast = NewEffect("Blast", 0.5f);
        // One enemy bullet prefab, at speed 6, serves both gun enemies.
        GameObject enemyBullet = NewBullet("Enemy Bullet", "enemyBullets", 6);
        // Gun enemies differ only in name, sound choice and delay: the pistol enemy waits 1.5 s
        // between shots and the machine-gun enemy 0.5 s.
        GameObject NewGunEnemy(string name, bool pistolSound, float delay)
        {
            GameObject enemy = NewThing(name, "machineGunEnemy", true);
            enemy.AddComponent<Animator>();
            var gun = enemy.AddComponent<machineGunEnemy>();
            gun.speed = 1.5f;
            gun.stopingDistance = 5;
            gun.retreatDistance = 3;
            gun.StartTimeBtwShots = delay;
            gun.IsPistolSound = pistolSound;
            gun.bullets = enemyBullet;
            gun.fireMuzzle = muzzle;
            gun.bloodParticleSystem = blood;
            gun.pickups = pickups;
            gun.firePos = NewPoint("Fire Position", 0, 1, enemy.transform);
            return enemy;
        }

        var spawner = new GameObject("Enemy Spawner").AddComponent<EnemySpawn>();
        spawner.startTimeBeforeEnemySPawn = 3;
        spawner.reduceSpawnTimeBy = 0.5f;
        spawner.reduceSpawnTimeAfterEveryDASHspawn = 5;
        // The four corners at (±12, ±10) lie just outside the terrain grid's point range.
        spawner.spawnPoints = new[] { NewPoint("Spawn Point", -12, 10, null), NewPoint("Spawn Point", 12, 10, null), NewPoint("Spawn Point", -12, -10, null), NewPoint("Spawn Point", 12, -10, null) };
        spawner.enemies = new[] { running, NewGunEnemy("Pistol Enemy", true, 1.5f), NewGunEnemy("Machine Gun Enemy", false, 0.5f) };

        Text kills = NewText(canvas, "Kills", "0");
        // The tag lets scripts find this text by tag; the game-over menu also gets it directly.
        kills.gameObject.tag = "totalKills";
        new GameObject("In Game Music").AddComponent<InGameBGMusic>();

        GameObject pausePanel = NewUi<Image>(canvas, "PausePanel").gameObject;
        var pause = pausePanel.AddComponent<PauseMenu>();
        NewButton(pausePanel.transform, "Resume", pause.Resume);
        NewButton(pausePanel.transform, "MainMenu", pause.MainMenu);
        NewButton(pausePanel.transform, "Quit", pause.Quit);
        // The panel is hidden only after its buttons are attached. When the scene loads, the
        // engine wakes only active behaviours, so PauseMenu gets no Awake or Update while the
        // panel is hidden.
        pausePanel.SetActive(false);
        // The toggling script sits on its own active object, because a script on the hidden panel
        // would receive no messages.
        new GameObject("Pause Control").AddComponent<EnableDisablePauseMenu>().pausePanel = pausePanel;

        GameObject gameOverPanel = NewUi<Image>(canvas, "GameOverPanel").gameObject;
        var gameOver = gameOverPanel.AddComponent<GameOverMenu>();
        gameOver.TotalKills = kills;
        gameOver.TotalKillsAssignGameOver = NewText(gameOverPanel.transform, "Total Kills", "");
        NewButton(gameOverPanel.transform, "Restart", gameOver.Restart);
        NewButton(gameOverPanel.transform, "MainMenu", gameOver.MainMenu);
        NewButton(gameOverPanel.transform, "Quit", gameOver.Quit);
        gameOverPanel.SetActive(false);
        // The player script receives the game-over panel it will show.
        control.gameOverMenu = gameOverPanel;
    }

    /// <summary>
    /// The clip is named after the sound, so the played list reports that name.
    /// </summary>
    static Sound NewSound(string name, float volume, bool loop) =>
        new Sound { Name = name, clip = new AudioClip(name), volume = volume, pitch = 1, loop = loop, priority = 128 };

    static GameObject NewCamera()
    {
        // The MainCamera tag is what Camera.main searches for; z = -10 sits in front of the 2D
        // scene.
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        return camera;
    }

    static Transform NewPoint(string name, float x, float y, Transform parent)
    {
        Transform point = new GameObject(name).transform;
        // The parent is set first, so x and y are relative to it; with a null parent they are
        // world coordinates.
        point.parent = parent;
        point.localPosition = new Vector3(x, y);
        return point;
    }

    /// <summary>A drawn object with a box collider; a prefab stays out of play and is only copied.</summary>
    static GameObject NewThing(string name, string tag, bool prefab, bool trigger = false, float size = 1)
    {
        var thing = new GameObject(name) { tag = tag, prefab = prefab };
        thing.AddComponent<SpriteRenderer>();
        var box = thing.AddComponent<BoxCollider2D>();
        box.isTrigger = trigger;
        box.size = new Vector2(size, size);
        return thing;
    }

    static GameObject NewBullet(string name, string tag, float speed)
    {
        // Bullets are small trigger boxes (0.2 units), so hits arrive as OnTriggerEnter2D;
        // lifetime 1 s at speed 10 covers about 10 units.
        GameObject bullet = NewThing(name, tag, true, true, 0.2f);
        bullet.AddComponent<Rigidbody2D>();
        var flight = bullet.AddComponent<Bullet>();
        flight.speed = speed;
        flight.bulletLifeTime = 1;
        return bullet;
    }

    static GameObject NewEffect(string name, float seconds)
    {
        // An effect has no collider and takes part in no contacts.
        var effect = new GameObject(name) { prefab = true };
        effect.AddComponent<SpriteRenderer>();
        effect.AddComponent<selfDestroy>().destroyTime = seconds;
        return effect;
    }

    static GameObject NewPickup(string name, string tag)
    {
        GameObject pickup = NewThing(name, tag, true, true, 0.6f);
        var pickups = pickup.AddComponent<Pickups>();
        pickups.destroyTime = 5;
        // Each call makes its own particle prefab, so every pickup kind has a separate one.
        pickups.pickUpParticles = NewEffect("Pickup Particles", 0.5f);
        return pickup;
    }

    static T NewUi<T>(Transform parent, string name) where T : Component
    {
        var element = new GameObject(name);
        // Parenting under the canvas or a panel also hides the element whenever that parent is
        // hidden.
        element.transform.parent = parent;
        return element.AddComponent<T>();
    }

    static Text NewText(Transform parent, string name, string text)
    {
        Text label = NewUi<Text>(parent, name);
        label.text = text;
        return label;
    }

    static void NewButton(Transform parent, string name, Action onClick)
    {
        Button button = NewUi<Button>(parent, name);
        button.onClick = onClick;
        // Program.Line calls this component's Highlighted or Pressed on hover or press, so every
        // button needs one.
        button.gameObject.AddComponent<ButtonSoundEffecs>();
    }
}
