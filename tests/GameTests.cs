/*
 * Plays the game through Play's helpers and checks the text each Line call returns, along with
 * object counts, positions and component fields. Each test starts from Scenes.Open, either
 * directly or through Game, which seeds the draws, presses Play and waits out the intro. The tests
 * share the engine's static state, so they depend on Play's assembly attribute that stops tests
 * running in parallel. Assertions look for parts of the output, such as "sound ..." and "text
 * Name: value" entries and clone names with positions, rather than whole lines.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>One test for each thing the game does, played through the scenes as the start program builds them.</summary>
public class GameTests
{
    [Fact]
    public void MainMenuPlaysItsMusicAndItsButtonsWork()
    {
        // Pressing Play leaves the menu for the "Main" scene, so the menu has to be opened a
        // second time before Quit can be pressed.
        Scenes.Open();
        Assert.Contains("sound Main Menu at volume 0.50", Line(""));
        Assert.Contains("sound Button Highlight", Line("hover Play"));
        Assert.Contains("sound Button Press", Line("press Play"));
        Assert.Equal("Main", Engine.scene);
        Scenes.Open();
        Line("press Quit");
        Assert.True(Application.quitting);
    }

    [Fact]
    public void MusicSurvivesIntoTheGameAndSwitchesTrack()
    {
        Scenes.Open();
        Line("");
        GameObject music = GameObject.Find("Music");
        // The scale is set to zero before Play, so the check for 1 below shows that entering the
        // game resets it.
        Time.timeScale = 0;
        string entering = Line("press Play") + Line("");
        // The object is the same instance after the scene change, so it was kept through the load
        // rather than rebuilt.
        Assert.Same(music, GameObject.Find("Music"));
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("sound In Game", entering);
        Sound[] tracks = music.GetComponent<BGMusicAudioManager>().sounds;
        Assert.False(tracks.Single(s => s.Name == "Main Menu").audioSource.isPlaying);
    }

    [Fact]
    public void EffectsSurviveIntoTheGameAndTheSoundToggleMutesThem()
    {
        Scenes.Open();
        GameObject sfx = GameObject.Find("SFX");
        // Muting on the menu makes the hover sound play at 0.00, and the same kept object still
        // plays at 0.00 once the game is running.
        Line("press Sound Toggle");
        Assert.Contains("sound Button Highlight at volume 0.00", Line("hover Play"));
        Line("press Play");
        Assert.Same(sfx, GameObject.Find("SFX"));
        Line("45");
        Assert.Contains("sound Pistol Fire at volume 0.00", Line("fire"));
    }

    [Fact]
    public void MapPlacesEachFreeDrawInOneOfThreeOrders()
    {
        var orders = new HashSet<int>();
        // Seeds are tried from 0 upward until each of the orders 0, 1 and 2 has come up; nothing
        // else bounds the loop.
        for (int seed = 0; orders.Count < 3; seed++)
        {
            Scenes.Open();
            Line("press Play");
            // The seed is set just before the map is built and set again below, so the test can
            // replay the same draws: one Range(0, 3) for the order, then one Range(0, 34) per
            // item.
            UnityEngine.Random.InitState(seed);
            Line("");
            var terrain = Shown<TerrainGenerate>("Terrain Generator");
            UnityEngine.Random.InitState(seed);
            int order = UnityEngine.Random.Range(0, 3);
            orders.Add(order);
            var kinds = new[] { ("Tree", terrain.noOfTrees), ("Rocks", terrain.noOfRocks), ("Palm", terrain.noOfPalm) };
            // Order 1 gives Palm, Rocks, Tree, and order 2 gives Rocks, Palm, Tree.
            if (order == 1)
                kinds = new[] { kinds[2], kinds[1], kinds[0] };
            if (order == 2)
                kinds = new[] { kinds[1], kinds[2], kinds[0] };
            var taken = new HashSet<int>();
            var expected = new List<string>();
            foreach (var (kind, count) in kinds)
                for (int i = 0; i < count; i++)
                {
                    // A point drawn a second time adds nothing and is not redrawn. If a tree takes
                    // point 5 and a later rock also draws 5, only the tree is expected.
                    int point = UnityEngine.Random.Range(0, 34);
                    if (taken.Add(point))
                        expected.Add(kind + "(Clone) at " + terrain.generatePoints[point].position.x + "," + terrain.generatePoints[point].position.y);
                }
            // The comparison keeps order, so the Terrain-tagged objects must be shown in placement
            // order, and no other object may carry that tag.
            Assert.Equal(expected, Engine.Shown().Where(o => o.CompareTag("Terrain"))
                .Select(o => o.name + " at " + o.transform.position.x + "," + o.transform.position.y));
        }
    }

    [Fact]
    public void CameraHoldsThePlayerThroughTheIntroThenFollowsAndShakes()
    {
        Scenes.Open();
        Line("press Play");
        // Moving and firing during the first 30 of the intro do nothing: the player stays at x 0
        // with 12 rounds.
        Line("30 D fire");
        Assert.False(Shown<CameraShake>("Main Camera").gameStarted);
        Assert.Equal(0, Player.transform.position.x);
        Assert.Equal(12, Player.BulletsLeftInChamber);
        Line("15");
        Assert.True(Shown<CameraShake>("Main Camera").gameStarted);
        Line("20 D");
        float camera = GameObject.Find("Main Camera").transform.position.x;
        // The camera has passed x 1 but stays at least 0.01 behind the player.
        Assert.InRange(camera, 1, Player.transform.position.x - 0.01f);
        Assert.Contains("[GameStarted, firing]", Line("fire"));
    }

    [Fact]
    public void PlayerMovesWithKeysOrArrowsAndFacesTheMouse()
    {
        Game();
        // A mouse at (700, 300), right of the stub's starting (400, 300), turns the player toward
        // +x while D moves it 0.8 over 10.
        Line("10 D mouse 700 300");
        Assert.Equal(0.8f, Player.transform.position.x, 3);
        Assert.Equal(1, Player.transform.up.x, 3);
        // Up acts as W on the Vertical axis and also moves the player 0.8. A larger mouse y turns
        // the facing to +y.
        Line("10 Up mouse 400 600");
        Assert.Equal(0.8f, Player.transform.position.y, 3);
        Assert.Equal(1, Player.transform.up.y, 3);
    }

    [Fact]
    public void FiringSpendsARoundAndSendsTheWeaponsBulletAlongTheFacing()
    {
        Game();
        // Facing up, the flash and the bullet appear 0.8 ahead of the player. The ammo text goes
        // from 12 to 11 while the reserve of 24 is untouched.
        string shot = Line("fire mouse 400 600");
        Assert.Contains("sound Pistol Fire", shot);
        Assert.Contains("Muzzle Flash(Clone) at (0.00, 0.80)", shot);
        Assert.Contains("Pistol Bullet(Clone) at (0.00, 0.80) facing (0.00, 1.00)", shot);
        Assert.Contains("camera at (0.00, 0.00) [GameStarted, firing]", shot);
        Assert.Contains("text Ammo: \"11 / 24\"", shot);
        Line("10");
        Assert.Equal(0, Count("Muzzle Flash(Clone)"));
        Assert.True(GameObject.Find("Pistol Bullet(Clone)").transform.position.y > 2);
        Line("45");
        Assert.Equal(0, Count("Pistol Bullet(Clone)"));
    }

    [Fact]
    public void ReloadingRefillsTheChamberAfterTheReloadTime()
    {
        Game();
        Line("fire");
        // Over the next 45 the chamber is still 11, so the reload ends between 45 and 50 and moves
        // one round: 11 + 1 = 12 and 24 - 1 = 23.
        Assert.Contains("sound Pistol Reload", Line("R"));
        Line("45");
        Assert.Equal(11, Player.BulletsLeftInChamber);
        Assert.Contains("text Ammo: \"12 / 23\"", Line("5"));
    }

    [Fact]
    public void PickupsSwitchTheWeaponOrVanishUncollected()
    {
        Game();
        // The machine gun pickup on the player is collected at once. The rifle at (0, 5) is out of
        // reach; it is still there after 240 and gone 20 later.
        Drop(PickupPrefabs[2], 0, 0);
        Drop(PickupPrefabs[3], 0, 5);
        string collected = Line("");
        Assert.Contains("sound Machine Gun Reload", collected);
        Assert.Contains("Pickup Particles(Clone)", collected);
        Assert.Contains("icon Machine Gun Icon", collected);
        Assert.DoesNotContain("icon Pistol Icon", collected);
        Assert.True(Player.machineGun && !Player.pistol);
        Assert.Equal(30, Player.BulletsLeftInChamber);
        Assert.Contains(Player.TotalBulletsLeftInReserve, new[] { 30, 60, 90 });
        Assert.Equal(0, Count("Machine Gun(Clone)"));
        Line("240");
        Assert.Equal(1, Count("Rifle(Clone)"));
        Line("20");
        Assert.Equal(0, Count("Rifle(Clone)"));
    }

    [Fact]
    public void EnemiesSpawnInWavesThatMixAndQuicken()
    {
        Game(3);
        var spawns = new List<(double time, string name)>();
        var seen = new HashSet<GameObject>();
        while (spawns.Count < 45)
        {
            Line("");
            foreach (GameObject enemy in Engine.Shown().Where(o => o.name.EndsWith("Enemy(Clone)") && seen.Add(o)).ToList())
            {
                spawns.Add((Engine.now, enemy.name));
                Assert.Contains(Spawner.spawnPoints, p => Vector2.Distance(p.position, enemy.transform.position) < 0.1f);
            }
        }
        // The first 11 spawns share one kind and the next 20 use exactly two. The machine gun
        // enemy appears only from the 32nd spawn on.
        Assert.Single(spawns.Take(11).Select(s => s.name).Distinct());
        Assert.Equal(2, spawns.Skip(11).Take(20).Select(s => s.name).Distinct().Count());
        Assert.DoesNotContain(spawns.Take(31), s => s.name == "Machine Gun Enemy(Clone)");
        Assert.Contains(spawns.Skip(31), s => s.name == "Machine Gun Enemy(Clone)");
        // The delay drops by 0.5 s after the 6th, 11th, 21st and 41st spawns.
        for (int i = 1; i < spawns.Count; i++)
            Assert.Equal(i < 6 ? 3 : i < 11 ? 2.5 : i < 21 ? 2 : i < 41 ? 1.5 : 1, spawns[i].time - spawns[i - 1].time, 1);
    }

    [Fact]
    public void RunningEnemyChasesAndExplodesOnThePlayer()
    {
        Game();
        Drop(Spawner.enemies[0], 0, 2);
        Line("10");
        Assert.True(GameObject.Find("Running Enemy(Clone)").transform.position.y < 1.6f);
        // On contact the enemy explodes: the kill counts, the enemy is removed and health drops
        // from 15 to 12.
        string contact = Line("15");
        Assert.Contains("sound Explosion", contact);
        Assert.Contains("Blast(Clone)", contact);
        Assert.Contains("blast", contact);
        Assert.Contains("text Kills: \"1\"", contact);
        Assert.Equal(0, Count("Running Enemy(Clone)"));
        Assert.Equal(12, Health);
    }

    [Fact]
    public void GunEnemiesCloseInHoldAndFireWithTheirOwnSound()
    {
        Game();
        GameObject pistolEnemy = Drop(Spawner.enemies[1], 0, 9), machineGunEnemy = Drop(Spawner.enemies[2], 0, -9);
        // After 150 both enemies fire with their own sounds and hold 3 to 5 away with the
        // animator's stop flag set. Each faces the player: its up vector matches the unit vector
        // toward the player to two decimals.
        string approach = Line("150");
        Assert.Contains("sound Enemy Pistol Fire", approach);
        Assert.Contains("sound Enemy Machine Gun Fire", approach);
        Assert.Contains("Enemy Bullet(Clone)", approach);
        foreach (GameObject enemy in new[] { pistolEnemy, machineGunEnemy })
        {
            Assert.InRange(Vector2.Distance(enemy.transform.position, Player.transform.position), 3, 5);
            Assert.True(enemy.GetComponent<Animator>().bools["stop"]);
            Vector2 toPlayer = Player.transform.position - enemy.transform.position;
            Assert.Equal(0, Vector2.Distance(enemy.transform.up, toPlayer * (1 / toPlayer.magnitude)), 2);
        }
    }

    [Fact]
    public void EnemyBulletsWearDownTheHealthIconsUntilGameOver()
    {
        Game();
        Shown<Text>("Kills").text = "4";
        string hit = "";
        // Fifteen bullets dropped on the player take one point each, from 14 down to 0, and each
        // bullet is removed on hitting.
        for (int health = 14; health >= 0; health--)
        {
            Drop(EnemyBullet, 0, 0);
            hit = Line("");
            Assert.Equal(0, Count("Enemy Bullet(Clone)"));
            // Each icon stands for up to 3 points, rounded up: 14 gives (14 + 2) / 3 = 5 icons, 12
            // gives 4, 1 gives 1 and 0 gives none.
            Assert.Equal((health + 2) / 3, Enumerable.Range(1, 5).Count(i => hit.Contains("icon Health " + i + "\n")));
            Assert.Equal(health > 0, hit.Contains("sound Bullet Hit") && hit.Contains("Blood(Clone)"));
        }
        Assert.Contains("sound Dead", hit);
        Assert.Contains("text Total Kills: \"4\"", hit);
        // After death D no longer moves the player, and 15 later the player is no longer shown.
        Assert.Contains("Player at (0.00, 0.00)", Line("140 D"));
        Assert.DoesNotContain("Player at", Line("15"));
        Line("press Restart");
        Assert.Equal(1, Count("Player"));
        Assert.Equal("0", Shown<Text>("Kills").text);
        Assert.Null(GameObject.Find("GameOverPanel"));
    }

    [Fact]
    public void EscapePausesAndResumeGivesTimeBack()
    {
        Game();
        string paused = Line("Escape");
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("panel PausePanel", paused);
        double now = Engine.now;
        // While paused, engine time stands still and D does nothing. Resume hides the panel and
        // gives the time scale back.
        Line("10 D");
        Assert.Equal(now, Engine.now);
        Assert.Equal(0, Player.transform.position.x);
        Assert.DoesNotContain("panel PausePanel", Line("press Resume"));
        Assert.Equal(1, Time.timeScale);
        Line("10 D");
        Assert.True(Player.transform.position.x > 0);
    }
}
