/*
 * Checks the edge rules behind play, mostly by setting the player's ammo fields directly and then
 * reading the output of Line. It covers reload limits, empty and low chambers, the firing delay,
 * bullets stopped by terrain, pickups, healing, enemy deaths and the audio managers.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>The rules, branches and error paths that play rests on.</summary>
public class RuleTests
{
    [Fact]
    public void ReloadTakesNoMoreThanTheReserveAndAnEmptyReserveOnlyClicks()
    {
        Game();
        Line("fire");
        // The chamber has room for 3 but the reserve holds only 2, so the reload moves 2: 9 + 2 =
        // 11, and the reserve ends at 0.
        Player.BulletsLeftInChamber = 9;
        Player.TotalBulletsLeftInReserve = 2;
        Line("R");
        Line("50");
        Assert.Equal((11, 0), (Player.BulletsLeftInChamber, Player.TotalBulletsLeftInReserve));
        // With the reserve empty, R gives no reload sound and an empty-gun click follows, leaving
        // both counts as they were.
        Assert.DoesNotContain("sound Pistol Reload", Line("R"));
        Assert.Contains("sound Empty Gun Fire", Line("50"));
        Assert.Equal((11, 0), (Player.BulletsLeftInChamber, Player.TotalBulletsLeftInReserve));
    }

    [Fact]
    public void FiringKeepsToTheDelayClicksWhenEmptyBlinksWhenLowAndStopsAtTerrain()
    {
        Game();
        // Holding fire for 50 spends only three rounds, 12 down to 9, so shots keep to a delay.
        Line("50 fire mouse 400 600");
        Assert.Equal(9, Player.BulletsLeftInChamber);

        Player.BulletsLeftInChamber = 3;
        Assert.DoesNotContain(Enumerable.Range(0, 12), _ => Line("").Contains("text Reload"));
        // With 3 rounds the reload text never shows over 12 lines; with 2 it comes and goes.
        Player.BulletsLeftInChamber = 2;
        var blinking = Enumerable.Range(0, 12).Select(_ => Line("").Contains("text Reload")).ToList();
        Assert.Contains(true, blinking);
        Assert.Contains(false, blinking);

        Player.BulletsLeftInChamber = 0;
        Line("20");
        // An empty chamber gives exactly one click over 10 and no bullet.
        string empty = Line("10 fire");
        Assert.Single(empty.Split('\n'), l => l.StartsWith("sound Empty Gun Fire"));
        Assert.Equal(0, Count("Pistol Bullet(Clone)"));

        Player.BulletsLeftInChamber = 12;
        Vector3 terrain = Engine.Shown().Where(o => o.CompareTag("Terrain")).Select(o => o.transform.position)
            .OrderBy(p => p.magnitude).First();
        // The mouse is set 60 pixels per world unit from (400, 300) toward the nearest terrain.
        // The wait is that distance over 0.2 plus 3, so a distance of 7.9 gives 39 + 3 = 42.
        Line($"fire mouse {400 + terrain.x * 60} {300 + terrain.y * 60}");
        Line(((int)(terrain.magnitude / 0.2f) + 3).ToString());
        Assert.True(terrain.magnitude < 8);
        Assert.Equal(0, Count("Pistol Bullet(Clone)"));
    }

    [Fact]
    public void TheWeaponInHandAddsMagazinesAndTheRifleFiresItsOwnBullet()
    {
        Game();
        Drop(PickupPrefabs[1], 0, 0);
        Line("");
        // An ammo pickup keeps the pistol and adds one to three magazines of 12. The rifle then
        // fills 20 rounds and fires from 1.00 ahead.
        Assert.Contains(Player.TotalBulletsLeftInReserve - 24, new[] { 12, 24, 36 });
        Assert.True(Player.pistol);
        Drop(PickupPrefabs[3], 0, 0);
        string rifle = Line("");
        Assert.Contains("icon Rifle Icon", rifle);
        Assert.DoesNotContain("icon Pistol Icon", rifle);
        Assert.Equal(20, Player.BulletsLeftInChamber);
        Assert.Contains(Player.TotalBulletsLeftInReserve, new[] { 20, 40, 60 });
        string shot = Line("fire mouse 400 600");
        Assert.Contains("sound Rifle Fire", shot);
        Assert.Contains("Rifle Bullet(Clone) at (0.00, 1.00)", shot);
    }

    [Fact]
    public void AHeartHealsOnlyBelowFullHealth()
    {
        Game();
        Drop(PickupPrefabs[0], 0, 0);
        Assert.Contains("sound Heart Pickup", Line(""));
        Assert.Equal(15, Health);
        for (int i = 0; i < 3; i++)
            Drop(EnemyBullet, 0, 0);
        // Three bullets leave 12 health and 4 icons; the next heart brings back the fifth icon and
        // 15 health.
        Assert.DoesNotContain("icon Health 5", Line(""));
        Drop(PickupPrefabs[0], 0, 0);
        Assert.Contains("icon Health 5", Line(""));
        Assert.Equal(15, Health);
    }

    [Fact]
    public void AGunEnemyBacksOffBleedsAtTheFirstBulletAndDiesAtTheSecond()
    {
        Game();
        GameObject enemy = Drop(Spawner.enemies[2], 0, 2);
        Line("50");
        Assert.InRange(enemy.transform.position.y, 3, 3.1f);
        // The first bullet draws blood without a kill. The second, 10 later, counts the kill and
        // turns off the collider, and the body is gone 50 after that.
        Assert.Contains("Blood(Clone)", Line("fire mouse 400 600") + Line("15"));
        Assert.Equal(0, Count("Pistol Bullet(Clone)"));
        Assert.Equal("0", Shown<Text>("Kills").text);
        Line("10");
        string kill = Line("fire") + Line("15");
        Assert.Equal("1", Shown<Text>("Kills").text);
        Assert.Contains("Dead]", kill);
        Assert.False(enemy.GetComponent<BoxCollider2D>().enabled);
        Line("50");
        Assert.Equal(0, Count("Machine Gun Enemy(Clone)"));
    }

    [Fact]
    public void ARunningEnemyDiesToOneBulletWithoutExploding()
    {
        Game();
        Drop(Spawner.enemies[0], 0, 6);
        // One bullet kills a running enemy with no explosion and no harm to health; the body stays
        // for 30 more.
        string shot = Line("fire mouse 400 600") + Line("20");
        Assert.Equal("1", Shown<Text>("Kills").text);
        Assert.DoesNotContain("sound Explosion", shot);
        Assert.Contains("Running Enemy(Clone) at", Line("30"));
        Assert.Equal(15, Health);
        Assert.Contains("Dead]", shot);
        Line("20");
        Assert.Equal(0, Count("Running Enemy(Clone)"));
    }

    [Fact]
    public void AMenuReloadKeepsOneMusicWhoseToggleMutesAndRestoresEveryTrack()
    {
        Game();
        Line("Escape");
        Line("press MainMenu");
        Assert.Equal((1, 1), (Count("Music"), Count("SFX")));
        BGMusicAudioManager music = BGMusicAudioManager.instance;
        Line("press Music Toggle");
        // The first toggle zeroes every source's volume and clears muteCheck while In Game keeps
        // playing; the second sets each source back to its Sound's volume.
        Assert.All(music.sounds, s => Assert.Equal(0, s.audioSource.volume));
        Assert.False(music.muteCheck);
        Assert.True(music.sounds.Single(s => s.Name == "In Game").audioSource.isPlaying);
        Line("press Music Toggle");
        Assert.All(music.sounds, s => Assert.Equal(s.volume, s.audioSource.volume));
        Assert.True(music.muteCheck);
        music.Play("No Such Track");
        SFXaudioManager.instance.Play("No Such Effect");
        // Unknown track and effect names play nothing and throw nothing.
        Assert.DoesNotContain("sound", Line(""));
    }
}
