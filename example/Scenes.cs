// The host's scenes, in place of the engine's scene files: each builder makes a scene's objects
// with the scripts from src/ and their fields set. Art and sound are blank placeholders.
using UnityEngine;

/// <summary>
/// Builds scenes in code through Engine.AddScene; each builder runs inside Engine.Load after the
/// old scene's objects are removed and before Engine.Wake, so a field set right after AddComponent
/// is already in place when that script's Awake and Main run.
/// </summary>
public static class Scenes
{
    /// <summary>Registered in this order, which is Application.loadedLevel.</summary>
    public static void Register()
    {
        // Indexes follow call order, since Engine.Load takes the level index from the list
        // position: loader is 0, menu 1, game to game5 are 2 to 6, and storyscroller is 7.
        Engine.AddScene("loader", () => new GameObject("loader").AddComponent<menuloader>());
        Engine.AddScene("menu", Menu);
        // All five game levels share one builder, so they start with identical objects and differ
        // only in name and index.
        foreach (var name in new[] { "game", "game2", "game3", "game4", "game5" })
            Engine.AddScene(name, Game);
        Engine.AddScene("storyscroller", () => new GameObject("story").AddComponent<ScrollText>());
    }

    /// <summary>
    /// Suits asset types such as Texture and AudioClip, whose name is a plain property; a
    /// Component's name goes through its gameObject, which a bare new one lacks.
    /// </summary>
    static T Blank<T>(string name) where T : Object, new() => new T { name = name };

    static void Menu()
    {
        var menuObject = new GameObject("menu");
        menuObject.AddComponent<menu>().ButtonGfx = Blank<Texture>("button");
        var music = new GameObject("music");
        music.AddComponent<musicmanager>();
        music.AddComponent<AudioSource>();
        // myObject points at the live menu object made above, not at a template.
        new GameObject("quit").AddComponent<quitClass>().myObject = menuObject;
    }

    /// <summary>A prefab with a body, a look and a sound source; it is hit where it has a collider.</summary>
    static GameObject Body(string name, string tag = "Untagged", float radius = 0.5f)
    {
        // Engine.Prefab keeps the object out of the scene, so it is never updated, found or hit,
        // and its scripts are not woken. Instantiate copies it under the name plus "(Clone)", and
        // that is the name playercontrols compares.
        var o = Engine.Prefab(name);
        o.tag = tag;
        o.AddComponent<Rigidbody>();
        o.AddComponent<Renderer>();
        o.AddComponent<AudioSource>();
        // A radius of zero or less means no collider at all, so the explosion prefab below can
        // never trigger anything; the default 0.5 equals Collider's own default.
        if (radius > 0)
            o.AddComponent<Collider>().radius = radius;
        return o;
    }

    static void Game()
    {
        var sound = Blank<AudioClip>("sound");
        var boom = Body("explosion", radius: 0);
        boom.AddComponent<explosion>().explodeSound = sound;
        // This 1.5 sphere, three times the default radius, is the one the bullets' SubExplosion
        // and the bomb missiles use.
        var blast = Body("aoeblast", radius: 1.5f);
        blast.AddComponent<aoedamage>();
        blast.AddComponent<explosion>().explodeSound = sound;
        // The "experience" tag is what playercontrols.OnTriggerEnter checks before it counts an
        // orb.
        var orb = Body("experience", "experience");
        orb.AddComponent<experience>();

        GameObject Shot(string name, bool aimed = false, float mineLife = 0)
        {
            var b = Body(name, "enemybullet", 0.3f).AddComponent<enemybullet>();
            b.aimedShot = aimed;
            // A positive mineLife turns the shot into a mine and becomes its bulletLife: mine1
            // gets 1.5 and mine2 2.5, while the plain shots keep the script's own bulletLife.
            b.deployMine = mineLife > 0;
            if (b.deployMine)
                b.bulletLife = mineLife;
            b.explodeMineAnim = boom;
            return b.gameObject;
        }
        var shot = Shot("shipbullet");
        var aimedShot = Shot("shipbullet aimed", aimed: true);
        var bigShot = Shot("shipbulletbig");
        var mine1 = Shot("mine1", mineLife: 1.5f);
        var mine2 = Shot("mine2", mineLife: 2.5f);

        GameObject Enemy(string name, string tag, GameObject bullet, int health, int score, System.Action<orbenemy> set)
        {
            // Every enemy shares the explosion, the orb and the hit sound. The five arguments are
            // set next, and set runs last, so its lambda can change any field, including ones just
            // given.
            var e = Body(name, tag).AddComponent<orbenemy>();
            e.explosion = boom;
            e.expOrb = orb;
            e.hitSound = sound;
            e.bulletType = bullet;
            e.health = health;
            e.ScorePoints = score;
            set(e);
            return e.gameObject;
        }
        GameObject Debris(string name) => Enemy(name, "enemy", shot, 3, 5, e => { e.singleShotRNG = false; e.rotateBody = true; e.expDrop = 1; });
        // Platforms are untagged, have 50 health, give no score and drop no orbs.
        GameObject Platform(string name) => Enemy(name, "Untagged", shot, 50, 0, e => { e.singleShotRNG = false; e.expDrop = 0; });
        GameObject Homing(string name, bool shoots)
        {
            // Homing enemies use enemyhomingbomb rather than orbenemy and are given the aimed
            // shot; only the blade variant gets AbilityToShoot.
            var h = Body(name, "enemy").AddComponent<enemyhomingbomb>();
            h.explosion = boom;
            h.expOrb = orb;
            h.hitSound = sound;
            h.ScorePoints = 30;
            h.lifeDuration = 8;
            h.BulletType = aimedShot;
            h.AbilityToShoot = shoots;
            h.FireRate = 1.5f;
            return h.gameObject;
        }

        // The spawner is a live scene object at x 12, while the player starts at x -8; every field
        // set on it below holds a template.
        var spawner = new GameObject("spawner");
        spawner.transform.position = new Vector3(12, 0, 0);
        var s = spawner.AddComponent<enemyspawner>();
        s.enemy1 = Enemy("enemyship", "enemy", shot, 2, 10, e => e.WaveFlightPath = true);
        s.enemy2 = Enemy("enemyship2", "enemy", shot, 3, 15, e => { e.singleShotRNG = false; e.twinShotRNG = true; });
        s.enemy3 = Enemy("enemyship3", "enemy", aimedShot, 3, 20, e => { e.singleShotRNG = false; e.aimedShot = true; });
        s.enemy4 = Enemy("enemyship4", "enemy", bigShot, 4, 25, e => { e.singleShotRNG = false; e.doubleShotStraight = true; e.WaveFlightPath = true; });
        s.debris1 = Debris("debris1");
        s.debris2 = Debris("debris2");
        s.debris3 = Debris("debris3");
        // Mirror and blackhole carry their own tags instead of "enemy".
        s.eliteenemy1 = Enemy("mirror", "mirror", mine1, 20, 100, e => { e.singleShotRNG = false; e.triShotStraight = true; e.expDrop = 5; });
        s.eliteenemy2 = Enemy("blackhole", "blackhole", aimedShot, 10, 100, e => { e.singleShotRNG = false; e.aimedShot = true; e.expDrop = 5; });
        s.eliteenemy1B = Enemy("eliteenemy1B", "enemy", mine2, 30, 150, e => { e.singleShotRNG = false; e.triShotStraight = true; e.ExperienceCap = true; e.ExperienceCapTime = 200; });
        s.eliteenemy2B = Enemy("eliteenemy2B", "enemy", shot, 30, 150, e => { e.singleShotRNG = false; e.twinShotRNG = true; e.dyingShot = true; });
        s.powerup1 = orb;
        s.xpcarrier = Enemy("xpcarrier", "enemy", shot, 6, 50, e => { e.singleShotRNG = false; e.expDrop = 10; });
        s.xpcarrier2 = Enemy("xpcarrier2", "enemy", shot, 10, 80, e => { e.singleShotRNG = false; e.expDrop = 15; e.chanceToDieOnHit = 20; });
        s.rarespawn = Enemy("rarespawn", "enemy", bigShot, 15, 500, e => { e.singleShotRNG = false; e.singleShotStraight = true; e.expDrop = 8; });
        s.boss = Enemy("boss", "enemy", bigShot, 200, 2000, e => { e.singleShotRNG = false; e.triShotStraight = true; e.FireRate = 0.7f; e.expDrop = 20; e.minDirectFlightSpeed = 0.5f; e.maxDirectFlightSpeed = 1; });
        s.platform1 = Platform("platform1");
        s.platform2 = Platform("platform2");
        s.platform3 = Platform("platform3");
        s.homingbomb1 = Homing("enemyhomingbomb", false);
        s.homingbomb2 = Homing("enemyhomingblade", true);
        // Weapon carriers are plain bodies with only weaponpickup. playercontrols matches clones
        // named weaponcarrier1(Clone) to weaponcarrier3(Clone) and sends switchweapon with that
        // number, so renaming these stops pickups from registering.
        s.weaponcarrier1 = Body("weaponcarrier1").AddComponent<weaponpickup>().gameObject;
        s.weaponcarrier2 = Body("weaponcarrier2").AddComponent<weaponpickup>().gameObject;
        s.weaponcarrier3 = Body("weaponcarrier3").AddComponent<weaponpickup>().gameObject;

        GameObject Bullet(string name, int damage, System.Action<bullet> set = null)
        {
            // Player bullets stay untagged, get a 0.3 sphere, and all use blast as SubExplosion;
            // set may be null.
            var b = Body(name, radius: 0.3f).AddComponent<bullet>();
            b.bulletDamage = damage;
            b.SubExplosion = blast;
            set?.Invoke(b);
            return b.gameObject;
        }
        GameObject Missile(string name, bool bomb, float maxSpeed)
        {
            var m = Body(name, radius: 0.3f).AddComponent<missile>();
            m.bombMode = bomb;
            m.maxSpeed = maxSpeed;
            // Bomb missiles explode with the 1.5 blast, the others with the colliderless boom.
            m.explosionanim = bomb ? blast : boom;
            return m.gameObject;
        }

        var ticker = new GameObject("ticker");
        ticker.transform.position = new Vector3(-4.1f, 0, 6);
        // The player is built directly rather than through Body, so it is a live object from the
        // start; the host's show command finds it by the name "player".
        var player = new GameObject("player");
        player.transform.position = new Vector3(-8, 0.5f, 0);
        player.AddComponent<Rigidbody>();
        player.AddComponent<Collider>();
        player.AddComponent<Renderer>();
        player.AddComponent<AudioSource>();
        var health = player.AddComponent<shiphealth>();
        var gameover = new GameObject("gameover").AddComponent<GUIText>();
        gameover.text = "GAME OVER";
        health.explosion = boom;
        health.gameOverText = gameover;
        health.PlayerHurtSound = sound;
        health.texHitPoints = Blank<Texture2D>("life");
        health.pauseBG = Blank<Texture2D>("pausebg");
        // The skin holds exactly one custom style, at index 0.
        health.myGUISkin = new GUISkin { customStyles = new[] { new GUIStyle() } };
        var w = player.AddComponent<weaponsystem>();
        w.weapon1 = Bullet("weapon1", 1);
        w.weapon1b = Bullet("weapon1b", 2);
        w.weapon2 = Bullet("weapon2", 2, b => { b.PenetrateAbility = true; b.PenetrateForce = 2; });
        w.weapon2b = Bullet("weapon2b", 3, b => { b.PenetrateAbility = true; b.PenetrateForce = 3; });
        w.weapon2c = Bullet("weapon2c", 3, b => b.SubAoe = true);
        w.weapon3 = Bullet("weapon3", 1, b => b.EraseEnemyBullets = true);
        w.weapon3b = Bullet("weapon3b", 2, b => b.EraseEnemyBullets = true);
        w.weapon3c = Bullet("weapon3c", 3, b => { b.EraseEnemyBullets = true; b.bulletSpeed = 30; });
        w.weapon3d = Bullet("weapon3d", 4, b => { b.EraseEnemyBullets = true; b.SubAoe = true; });
        w.missileA = Missile("missileA", false, 10);
        w.missileB1 = Missile("missileB1", false, 12);
        w.missileB2 = Missile("missileB2", false, 14);
        w.missileC1 = Missile("missileC1", true, 8);
        w.missileC2 = Missile("missileC2", true, 10);
        // One chained assignment gives all five sound fields the same clip.
        w.weaponSound1 = w.weaponSound2 = w.weaponSound3 = w.phoenixSound = w.nukeSound = sound;
        w.coolDownTicker = ticker;
        // playercontrols is added last on the player. Its SendMessage calls (levelup,
        // switchweapon) go to every script here in the order they were added, and print an error
        // if none of them answers.
        player.AddComponent<playercontrols>();

        var fire = new GameObject("bluefire");
        fire.transform.position = new Vector3(-8.8f, 0.5f, 0);
        fire.AddComponent<Renderer>();
        var animator = fire.AddComponent<fireanimator>();
        animator.fire1 = Blank<Texture>("fire1");
        animator.fire2 = Blank<Texture>("fire2");
        animator.fire3 = Blank<Texture>("fire3");

        var background = new GameObject("background");
        // In this engine sharedMaterial is the same Material as material, so the offset (0.25,
        // 0.75) is what the show command reports for the background.
        background.AddComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", new Vector2(0.25f, 0.75f));
        background.AddComponent<offsetScroller>().scrollspeed = 0.1f;
    }
}
