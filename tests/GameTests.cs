using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>One test for each thing the game does, played from the scenes as example/ builds them.</summary>
public class GameTests
{
    [Fact]
    public void Boot_forwards_to_the_menu()
    {
        Start("loader");
        // Scene changes show only after a frame, because LoadLevel records the name and loading
        // happens at the end of the frame.
        Engine.Frame();
        Assert.Equal("menu", Application.loadedLevelName);
    }

    [Fact]
    public void MainMenu_buttons_start_the_levels_idling_opens_the_story_and_the_music_stays()
    {
        string[] levels = { "game", "game2", "game3", "game4", "game5" };
        // Screen y of each menu button at x 640, paired by index with the level it loads: a tap at
        // 200 must load game, and a tap at 650 must load game5.
        float[] heights = { 200, 310, 420, 540, 650 };
        for (int i = 0; i < 5; i++)
        {
            Start("menu");
            Engine.Frame();
            Tap(640, heights[i]);
            Assert.Equal(levels[i], Application.loadedLevelName);
            Assert.NotNull(Find("music"));
        }
        Start("menu");
        // Idling 14.9 s keeps the menu and 0.2 s more opens the story, so the idle limit lies
        // between 14.9 and 15.1 s.
        Wait(14.9f);
        Assert.Equal("menu", Application.loadedLevelName);
        Wait(0.2f);
        Assert.Equal("storyscroller", Application.loadedLevelName);
        Assert.NotNull(Find("music"));
    }

    [Fact]
    public void QuitOverlay_hides_the_menu_and_saves_the_score_or_just_quits()
    {
        string file = Path.Combine(Path.GetTempPath(), "quit-prefs-" + System.Guid.NewGuid());
        Start("menu", file);
        PlayerPrefs.SetInt("Score", 42);
        Escape();
        Assert.Null(Find("menu"));
        Escape();
        Assert.NotNull(Find("menu"));
        Escape();
        Tap(470, 230);
        Assert.True(Engine.quit);
        // Starting with the same file must yield the earlier 42, which holds only if the quit at
        // 470, 230 wrote PlayerPrefs to it.
        Start("menu", file);
        Assert.Equal(42, Score);
        Escape();
        Tap(300, 230);
        Assert.True(Engine.quit);
        File.Delete(file);
    }

    [Fact]
    public void StoryScroller_climbs_30_a_second_and_1_in_z()
    {
        Start("storyscroller");
        Wait(1);
        Near(30, Find("story").transform.position.y, 0.7f);
        Near(1, Find("story").transform.position.z, 0.03f);
    }

    [Fact]
    public void Background_scrolls_x_keeps_its_saved_y_and_gets_it_back_on_disable()
    {
        Quiet();
        Wait(2);
        var material = Find("background").renderer.sharedMaterial;
        // The x offset must track Repeat(time * 0.1, 1), wrapping to 0 every 10 s; at time 2 s it
        // is 0.2.
        Near(Mathf.Repeat(Time.time * 0.1f, 1), material.GetTextureOffset("_MainTex").x, 0.001f);
        Near(0.75f, material.GetTextureOffset("_MainTex").y, 0);
        Get<offsetScroller>("background").enabled = false;
        Near(0.25f, material.GetTextureOffset("_MainTex").x, 0);
        Near(0.75f, material.GetTextureOffset("_MainTex").y, 0);
    }

    [Fact]
    public void JetFlame_cycles_fire1_fire2_fire3_fire2()
    {
        Quiet();
        var shown = new List<string>();
        for (int i = 0; i < 30; i++)
        {
            Engine.Frame();
            string name = Find("bluefire").renderer.material.mainTexture.name;
            // Only changes are kept, so however many frames each texture lasts, the list reads the
            // order of the cycle.
            if (shown.LastOrDefault() != name)
                shown.Add(name);
        }
        Assert.Equal(new[] { "fire1", "fire2", "fire3", "fire2", "fire1", "fire2" }, shown.Take(6));
    }

    [Fact]
    public void Steering_follows_the_finger_and_Back_pauses_and_resumes()
    {
        var player = Quiet();
        // The first touch sets where the finger starts; moving it by 320, 80 pixels must bring the
        // player to x -2, z 1.5.
        Engine.Touch(200, 360);
        Engine.Frame();
        Engine.Touch(520, 440);
        Engine.Frame();
        Near(-2, player.transform.position.x);
        Near(1.5f, player.transform.position.z);
        Escape();
        // Time.time is taken once the game is paused, and a second of frames must leave it
        // unchanged.
        float time = Time.time;
        Wait(1);
        Assert.Equal(1, PlayerPrefs.GetInt("Pause"));
        Assert.Equal(time, Time.time);
        Assert.Contains(Engine.drawn, d => d.Contains("PAUSED :: HIT BACK TO RESUME"));
        Escape();
        Wait(0.5f);
        Assert.Equal(0, PlayerPrefs.GetInt("Pause"));
        Assert.True(Time.time > time + 0.4f);
    }

    [Fact]
    public void PlayerWeapons_fire_while_touched_change_with_level_and_weapon_and_missiles_follow_the_ticker()
    {
        var player = Quiet();
        var ticker = Find("ticker").transform;
        Engine.Touch(200, 360);
        Assert.Equal(new[] { "weapon1(Clone)" }, Volley());
        player.SendMessage("levelup", 3f);
        Assert.Equal(new[] { "weapon1(Clone)", "weapon1(Clone)" }, Volley());
        player.SendMessage("switchweapon", 2);
        float switched = Time.time;
        Assert.Equal(new[] { "weapon2b(Clone)" }, Volley());
        Wait(6);
        // The ticker is expected to move 0.08 * 4.85 = 0.388 a second from x -4.1 after the
        // switch, so 6 s on it should be about -1.77.
        Near((Time.time - switched) * 0.08f * 4.85f - 4.1f, ticker.position.x, 0.02f);
        Assert.Equal(0, Count("missileB1"));
        // No missile by 6 s after the switch and one by 13 s, by which time the ticker is back
        // below x -3.
        Wait(7);
        Assert.Equal(1, Count("missileB1"));
        Assert.True(ticker.position.x < -3);
    }

    [Fact]
    public void Pickups_drift_in_expire_raise_the_level_and_switch_the_weapon()
    {
        var player = Quiet();
        for (int i = 0; i < 20; i++)
            Spawn(Spawner.powerup1, -8, 0, 0.5f);
        Engine.Frame();
        Assert.Equal(0, Count("experience"));
        Engine.Touch(200, 360);
        Assert.Equal(new[] { "weapon1(Clone)", "weapon1(Clone)" }, Volley());
        Spawn(Spawner.weaponcarrier2, -5, 0, 0);
        Wait(1);
        Assert.Equal(0, Count("weaponcarrier2"));
        Assert.Equal(new[] { "weapon2b(Clone)" }, Volley());
        Engine.Release();
        // With the player's collider off, the new orb stays uncollected, drifts left and must
        // expire between 9.8 and 10.1 s.
        player.collider.enabled = false;
        var orb = Spawn(Spawner.powerup1, 0, 3);
        Wait(1);
        Assert.True(orb.transform.position.x < 0);
        Wait(8.8f);
        Assert.Equal(1, Count("experience"));
        Wait(0.3f);
        Assert.Equal(0, Count("experience"));
    }

    [Fact]
    public void PlayerShots_kill_an_enemy_and_missiles_explode_on_hitting()
    {
        Quiet();
        Spawn(Spawner.debris1, -3, 0, 0.5f);
        Engine.Touch(200, 360);
        Wait(1.5f);
        Assert.Equal(0, Count("debris1"));
        Assert.Equal(5, Score);
        Engine.Release();
        var boss = Spawn(Spawner.boss, -2, 3, 0.5f).GetComponent<orbenemy>();
        // Turned to -90, 270, 0 so that from x -6 it flies toward +x at the boss's z of 3.
        Spawn(Weapons.missileA, -6, 3, 0.5f).transform.eulerAngles = new Vector3(-90, 270, 0);
        Wait(1);
        Assert.Equal(170, boss.health);
        Assert.Equal(1, Count("explosion"));
        Wait(0.7f);
        Assert.Equal(0, Count("explosion"));
    }

    [Fact]
    public void EnemyWaves_come_in_and_the_timed_spawns_follow()
    {
        Start("game");
        Find("player").collider.enabled = false;
        Wait(5);
        Assert.Contains(Engine.Objects, o => o.name.StartsWith("debris") || o.name.StartsWith("enemyship") || o.name == "experience(Clone)");
        Wait(31);
        Assert.Equal(1, Count("weaponcarrier2"));
    }

    [Fact]
    public void Enemies_fly_left_fire_and_die_paying_Score_and_orbs()
    {
        Quiet();
        var enemy = Spawn(Spawner.enemy2, 8);
        Wait(1.1f);
        Assert.True(enemy.transform.position.x < 6);
        Assert.Equal(2, Count("shipbullet"));
        enemy.SendMessage("hit", 3);
        enemy.SendMessage("missilehit");
        Engine.Frame();
        Assert.Equal(0, Count("enemyship2"));
        Assert.Equal(3, Count("experience"));
        // Three damage plus a missile hit must kill it within a frame, leaving 3 orbs and a Score
        // of 15.
        Assert.Equal(15, Score);
        var bomb = Spawn(Spawner.homingbomb1, 0, 4, 0.5f);
        Wait(1);
        Assert.True((bomb.transform.position - Find("player").transform.position).magnitude < 8.9f);
        bomb.SendMessage("hit", 20);
        bomb.SendMessage("missilehit");
        Engine.Frame();
        Assert.Equal(45, Score);
    }

    [Fact]
    public void ShipHealth_shows_the_HUD_loses_lives_and_reloads_after_game_over()
    {
        var player = Quiet();
        PlayerPrefs.SetInt("Score", 50);
        Engine.Frame();
        Assert.Contains("label \"Score: 50\"", Engine.drawn[0]);
        Assert.Equal(3, Engine.drawn.Count(d => d.StartsWith("texture [life]")));
        var shot = Spawner.enemy1.GetComponent<orbenemy>().bulletType;
        // Each enemy shot spawned at the player's x of -8 must take one life icon within 0.1 s,
        // counting from 3 down to 0.
        for (int lives = 2; lives >= 0; lives--)
        {
            Spawn(shot, -8, 0, 0.5f);
            Wait(0.1f);
            Assert.Equal(lives, Engine.drawn.Count(d => d.StartsWith("texture [life]")));
        }
        Wait(0.1f);
        Assert.Contains("text \"GAME OVER\"", Engine.drawn);
        Engine.Touch(200, 360);
        Engine.Frame();
        Engine.Touch(600, 360);
        Engine.Frame();
        // Moving the finger after game over must leave the player at x -8.
        Near(-8, player.transform.position.x);
        Wait(3.5f);
        Assert.Equal("game", Application.loadedLevelName);
        // 3.5 s after game over the game scene must have just reloaded, under 0.5 s ago, with the
        // Score back to 0.
        Assert.True(Time.timeSinceLevelLoad < 0.5f);
        Assert.Equal(0, Score);
    }
}
