/*
 * Checks single game rules by placing prefabs with the Play helpers, taken from the scene's
 * spawner and the player's weaponsystem. Instead of waiting for play to reach a case, the tests
 * call the scripts' own trigger, message and level methods directly. Most tests start from Quiet,
 * so the spawner adds nothing unasked. Results are read as health, Score, clone counts, rates and
 * velocities after a frame or a Wait.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The rules that the game rests on, a group a script.</summary>
public class BulletRules
{
    /// <summary>
    /// Puts the target at x 5, z 4 and the shot at x -5, z -4, then runs one frame; the tests then
    /// make the hit by calling OnTriggerEnter themselves.
    /// </summary>
    static (bullet shot, orbenemy target) Shoot(GameObject shotPrefab, GameObject targetPrefab)
    {
        var target = Spawn(targetPrefab, 5, 4).GetComponent<orbenemy>();
        var shot = Spawn(shotPrefab, -5, -4).GetComponent<bullet>();
        Engine.Frame();
        return (shot, target);
    }

    [Fact]
    public void A_penetrating_bullet_keeps_going_at_force_1_and_deals_a_third_and_stops_at_force_0()
    {
        Quiet();
        var (shot, target) = Shoot(Weapons.weapon2, Spawner.enemy2);
        // With force 1 the first hit deals the full 6, taking 100 to 94, and the shot stays. The
        // second hit deals a third of 6, which is 2, taking 94 to 92, and the shot is gone.
        shot.bulletDamage = 6;
        shot.PenetrateForce = 1;
        target.health = 100;
        shot.OnTriggerEnter(target.collider);
        Engine.Frame();
        Assert.Equal(94, target.health);
        Assert.Equal(1, Count("weapon2"));
        shot.OnTriggerEnter(target.collider);
        Engine.Frame();
        Assert.Equal(92, target.health);
        Assert.Equal(0, Count("weapon2"));
    }

    [Fact]
    public void Sub_explosions_burst_on_a_hit_and_erasing_shots_remove_enemy_bullets()
    {
        Quiet();
        var (shot, target) = Shoot(Weapons.weapon3d, Spawner.enemy2);
        shot.SubAoeChance = 99;
        shot.OnTriggerEnter(target.collider);
        Engine.Frame();
        Assert.Equal(1, Count("aoeblast"));
        var enemyShot = Spawn(Spawner.enemy1.GetComponent<orbenemy>().bulletType, 0, -4);
        // A weapon3 shot meeting an enemy bullet must remove it, leaving no shipbullet.
        Spawn(Weapons.weapon3, -5, 4).GetComponent<bullet>().OnTriggerEnter(enemyShot.collider);
        Engine.Frame();
        Assert.Equal(0, Count("shipbullet"));
    }

    [Fact]
    public void A_mirror_reflects_or_takes_the_hit_and_a_black_hole_swallows_the_shot()
    {
        Quiet();
        var (shot, mirror) = Shoot(Weapons.weapon1, Spawner.eliteenemy1);
        // At ReflectChance 100 the mirror keeps its 20 health and the shot's z speed lies between
        // -10 and 11; at 0 it loses 1 and the shot is gone.
        shot.ReflectChance = 100;
        shot.OnTriggerEnter(mirror.collider);
        Engine.Frame();
        Assert.Equal(20, mirror.health);
        Assert.InRange(shot.rigidbody.velocity.z, -10, 11);
        shot.ReflectChance = 0;
        shot.OnTriggerEnter(mirror.collider);
        Engine.Frame();
        Assert.Equal(19, mirror.health);
        Assert.Equal(0, Count("weapon1"));
        var (swallowed, blackhole) = Shoot(Weapons.weapon1, Spawner.eliteenemy2);
        swallowed.OnTriggerEnter(blackhole.collider);
        Engine.Frame();
        Assert.Equal(10, blackhole.health);
        Assert.Equal(0, Count("weapon1"));
    }
}

public class MissileRules
{
    [Fact]
    public void A_missile_speeds_up_toward_plus_x_and_a_bomb_bursts_after_08_s_into_a_blast_that_hurts_for_03_s()
    {
        Quiet();
        var shot = Spawn(Weapons.missileA, -6, 3, 0.5f);
        shot.transform.eulerAngles = new Vector3(-90, 270, 0);
        Wait(0.5f);
        float halfway = shot.transform.position.x;
        Wait(0.5f);
        // The shot started at x -6, so the first half second covered halfway + 6 and the second
        // half must cover more; for example, halfway at -3 means ending past 0.
        Assert.True(shot.transform.position.x - halfway > halfway + 6);
        Near(3, shot.transform.position.z);
        Spawn(Weapons.missileC1, -6, -3, 0.5f);
        // The bomb must still be there at 0.75 s and gone at 0.85 s, leaving one aoeblast.
        Wait(0.75f);
        Assert.Equal(1, Count("missileC1"));
        Wait(0.1f);
        Assert.Equal(0, Count("missileC1"));
        var blast = Engine.Objects.Single(o => o.name == "aoeblast(Clone)").GetComponent<aoedamage>();
        var target = Spawn(Spawner.boss, 8, 4).GetComponent<orbenemy>();
        Engine.Frame();
        // The blast takes the boss to 190 once; 0.3 s later the same contact deals nothing.
        blast.OnTriggerEnter(target.collider);
        Assert.Equal(190, target.health);
        Wait(0.3f);
        blast.OnTriggerEnter(target.collider);
        Assert.Equal(190, target.health);
    }
}

public class EnemyRules
{
    [Fact]
    public void A_hit_landing_exactly_on_0_kills_at_once_and_one_that_overshoots_after_the_flash()
    {
        Quiet();
        // At level time 0 enemy2 has health 3, so a hit of exactly 3 pays 15 at once, while a hit
        // of 5 overshoots and pays only within the next 0.12 s.
        Spawn(Spawner.enemy2, 8, 4).SendMessage("hit", 3);
        Assert.Equal(15, Score);
        Spawn(Spawner.enemy2, 8, -4).SendMessage("hit", 5);
        Assert.Equal(15, Score);
        Wait(0.12f);
        Assert.Equal(30, Score);
    }

    [Fact]
    public void OnDeath_drops_expDrop_orbs_pays_the_Score_once_and_drops_none_past_the_ExperienceCap()
    {
        Quiet();
        // onDeath on the xpcarrier must give 10 orbs and 50 Score; the capped enemy2 pays 15 and
        // drops none.
        Spawn(Spawner.xpcarrier, 8, 4).GetComponent<orbenemy>().onDeath();
        Assert.Equal(10, Count("experience"));
        Assert.Equal(50, Score);
        var capped = Spawn(Spawner.enemy2, 8, -4).GetComponent<orbenemy>();
        capped.ExperienceCap = true;
        Engine.Frame();
        capped.onDeath();
        Assert.Equal(10, Count("experience"));
        Assert.Equal(65, Score);
    }

    [Fact]
    public void Enemies_and_homing_bombs_come_tougher_by_level_time()
    {
        Quiet().collider.enabled = false;
        // Health is expected at level times 0, 60, 120, 180, 220 and 260 s; the enemy's falls from
        // 19 to 18 at 260 s while the bomb's keeps rising.
        var bands = new (float time, int enemy, int bomb)[] { (0, 3, 20), (60, 7, 22), (120, 11, 25), (180, 15, 29), (220, 19, 32), (260, 18, 35) };
        foreach (var band in bands)
        {
            // Wait steps 1 s frames until the gap is covered, rounding up; for example, a gap of
            // 59.5 s runs 60 frames.
            Wait(band.time - Time.timeSinceLevelLoad, 1);
            var enemy = Spawn(Spawner.enemy2, 8, 4).GetComponent<orbenemy>();
            var bomb = Spawn(Spawner.homingbomb1, 8, -4).GetComponent<enemyhomingbomb>();
            Engine.Frame();
            Assert.Equal(band.enemy, enemy.health);
            Assert.Equal(band.bomb, bomb.health);
            if (band.time == 180)
                Near(1035, bomb.HomingAggression);
        }
    }

    [Fact]
    public void A_homing_bomb_that_times_out_pays_nothing_and_one_shot_down_pays_its_Score()
    {
        var player = Quiet();
        player.collider.enabled = false;
        Spawn(Spawner.homingbomb1, 8, 4);
        // Left alone, the bomb expires by 8.1 s with an explosion and no Score; seven missile hits
        // kill another for 30 and one orb.
        Wait(8.1f);
        Assert.Equal(0, Count("enemyhomingbomb"));
        Assert.Equal(1, Count("explosion"));
        Assert.Equal(0, Score);
        var bomb = Spawn(Spawner.homingbomb1, 8, 4);
        for (int i = 0; i < 7; i++)
            bomb.SendMessage("missilehit");
        Assert.Equal(30, Score);
        Assert.Equal(1, Count("experience"));
    }

    [Fact]
    public void Enemy_bullets_fly_faster_by_level_time_and_aimed_ones_at_the_player()
    {
        var player = Quiet();
        player.collider.enabled = false;
        var plain = Spawner.enemy1.GetComponent<orbenemy>().bulletType;
        foreach (var (time, speed) in new[] { (0f, -8f), (100f, -10f), (200f, -12f) })
        {
            Wait(time - Time.timeSinceLevelLoad, 1);
            var shot = Spawn(plain, 8, 4);
            Engine.Frame();
            Assert.Equal(speed, shot.rigidbody.velocity.x);
        }
        Start("game");
        Object.Destroy(Spawner.gameObject);
        Find("player").collider.enabled = false;
        Wait(150, 1);
        var aimed = Spawn(Spawner.enemy3.GetComponent<orbenemy>().bulletType, 8, 0, 0.5f);
        Engine.Frame();
        Near(-9.6f, aimed.rigidbody.velocity.x);
        Near(0, aimed.rigidbody.velocity.z);
    }

    [Fact]
    public void A_mine_bursts_at_the_end_of_its_life_and_a_plain_bullet_just_goes()
    {
        var player = Quiet();
        player.collider.enabled = false;
        Spawn(Spawner.eliteenemy1.GetComponent<orbenemy>().bulletType, 8, 4);
        Spawn(Spawner.enemy1.GetComponent<orbenemy>().bulletType, 8, -4);
        // The mine must be gone by 1.55 s with one explosion; by 7.55 s the plain bullet is gone
        // too and the explosion has ended.
        Wait(1.55f);
        Assert.Equal(0, Count("mine1"));
        Assert.Equal(1, Count("explosion"));
        Wait(6);
        Assert.Equal(0, Count("shipbullet"));
        Assert.Equal(0, Count("explosion"));
    }
}

public class WeaponRules
{
    /// <summary>
    /// Time from the end of one volley to the end of the next, each found by Volley stepping single
    /// frames, so it is exact to within a frame.
    /// </summary>
    static float Between()
    {
        Volley();
        float time = Time.time;
        Volley();
        return Time.time - time;
    }

    [Fact]
    public void Levelup_applies_each_levels_delta_once_and_nothing_past_10()
    {
        Quiet();
        // baseFireRate expected after levelup(2) through levelup(10), indexed by level - 2; it
        // rises and falls, so each levelup applies that level's own change once.
        float[] rates = { 3.5f, 2.75f, 3.25f, 3.05f, 3.05f, 3.25f, 3.4f, 3.55f, 3.7f };
        for (int level = 2; level <= 10; level++)
        {
            Weapons.levelup(level);
            Near(rates[level - 2], Weapons.baseFireRate, 0.001f);
        }
        Weapons.levelup(11);
        Near(3.7f, Weapons.baseFireRate, 0.001f);
        Near(0.5f, Weapons.missileRate, 0.001f);
    }

    [Fact]
    public void Shots_pass_the_base_and_the_weapons_own_gate_and_missiles_wait_for_a_touch()
    {
        Quiet();
        Wait(10.5f);
        Assert.Equal(0, Count("missileA"));
        Engine.Touch(200, 360);
        Assert.Equal(new[] { "weapon1(Clone)", "missileA(Clone)" }, Volley());
        // weapon1 fires every 1/3 s and weapon 3 every 1/1.95 ≈ 0.513 s.
        Near(1 / 3f, Between(), 0.02f);
        Weapons.switchweapon(3);
        Near(1 / 1.95f, Between(), 0.01f);
    }

    [Fact]
    public void At_level_4_every_15th_volley_of_weapon_1_adds_a_bonus_missile()
    {
        Quiet();
        Weapons.levelup(4);
        Engine.Touch(200, 360);
        for (int volley = 1; volley < 15; volley++)
            Assert.DoesNotContain("missileA(Clone)", Volley());
        Assert.Equal(new[] { "weapon1(Clone)", "weapon1(Clone)", "missileA(Clone)" }, Volley());
    }
}

public class SpawnerRules
{
    [Fact]
    public void Weapon_carriers_come_in_turn_2_3_1()
    {
        Quiet();
        foreach (var carrier in new[] { "weaponcarrier2", "weaponcarrier3", "weaponcarrier1" })
        {
            // Each call must bring the next carrier in the order 2, 3, 1, and all three stay in
            // the scene.
            Spawner.WeaponDropRotate();
            Assert.Equal(1, Count(carrier));
            Engine.Frame();
        }
        Assert.Equal(3, Engine.Objects.Count(o => o.name.StartsWith("weaponcarrier")));
    }

    [Fact]
    public void Platforms_come_only_on_levels_above_index_2()
    {
        foreach (var (level, platforms) in new[] { ("game", 0), ("game2", 1) })
        {
            Start(level);
            Find("player").collider.enabled = false;
            Wait(4.1f);
            Assert.Equal(platforms, Engine.Objects.Count(o => o.name.StartsWith("platform")));
        }
    }
}

public class PlayerRules
{
    [Fact]
    public void Every_10_orbs_raise_the_level_once_up_to_10()
    {
        Quiet();
        // 120 orbs, one per frame, reach the level cap, so the rates equal those after
        // levelup(10).
        for (int i = 0; i < 120; i++)
        {
            Spawn(Spawner.powerup1, -8, 0, 0.5f);
            Engine.Frame();
        }
        Near(3.7f, Weapons.baseFireRate, 0.001f);
        Near(0.5f, Weapons.missileRate, 0.001f);
    }

    [Fact]
    public void A_restart_after_death_resets_the_Score_and_one_from_the_menu_keeps_it()
    {
        Start("game");
        PlayerPrefs.SetInt("Score", 40);
        Engine.Frame();
        Assert.Equal(40, Score);
        PlayerPrefs.SetInt("selection", 1);
        Application.LoadLevel("game");
        // Two frames are needed: LoadLevel takes effect at the end of the first, and the second
        // runs in the new scene.
        Engine.Frame();
        Engine.Frame();
        Assert.Equal(0, Score);
    }

    [Fact]
    public void The_pause_screen_toggles_the_sound_and_returns_to_the_menu()
    {
        Quiet();
        Escape();
        // On the pause screen, 300, 650 turns the sound off (SoundOn False, volume 0) and on
        // again; 800, 650 goes to the menu with timeScale 1 and Pause 0.
        Tap(300, 650);
        Assert.Equal("False", PlayerPrefs.GetString("SoundOn"));
        Assert.Equal(0, AudioListener.volume);
        Tap(300, 650);
        Assert.Equal(1, AudioListener.volume);
        Tap(800, 650);
        Assert.Equal("menu", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, PlayerPrefs.GetInt("Pause"));
    }
}
