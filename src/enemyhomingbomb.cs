/*
 * Runs a homing bomb enemy. Start scales its chase force and health by how long the level has run
 * and finds the object named "player". Each Update pushes the bomb toward that player, spins it,
 * counts down to a self-detonation and, if enabled, fires BulletType every FireRate seconds.
 * Damage arrives through hit or missilehit, and both hand off to onDeath once health reaches zero
 * or below. onDeath drops experience orbs, adds ScorePoints to the saved "Score" and replaces the
 * bomb with explosion.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class enemyhomingbomb : MonoBehaviour
{
    public int health;
    public GameObject explosion;
    public GameObject expOrb;
    public int expDrop;
    public AudioClip hitSound;
    public int ScorePoints;
    public float lifeDuration;
    public float HomingAggression;
    public bool ExperienceCap;
    public float ExperienceCapTime;
    public GameObject BulletType;
    public bool AbilityToShoot;
    public float FireRate;
    private float lifeTimeCountDown;
    private GameObject target;
    private float counter;
    public float rotationSpeed;
    /// <summary>
    /// Own copy of the rotation, advanced every frame, so the spin builds from the angles captured
    /// in Start.
    /// </summary>
    private Vector3 euler;     
    private bool dead;

    public enemyhomingbomb()
    {
        health = 20;
        expDrop = 1;
        HomingAggression = 900;
        FireRate = 1.0f;
        rotationSpeed = 180;
    }

    public virtual void Start()
    {
        // The bands do not overlap, so at most one applies; a bomb spawned at 130 s gets 900 × 1.1
        // = 990 force and 20 + 5 = 25 health.
        if (Time.timeSinceLevelLoad >= 60 && Time.timeSinceLevelLoad < 120)
        {
            HomingAggression *= 1.05f;
            health += 2;
        }
        if (Time.timeSinceLevelLoad >= 120 && Time.timeSinceLevelLoad < 180)
        {
            HomingAggression *= 1.1f;
            health += 5;
        }
        if (Time.timeSinceLevelLoad >= 180 && Time.timeSinceLevelLoad < 220)
        {
            HomingAggression *= 1.15f;
            health += 9;
        }
        if (Time.timeSinceLevelLoad >= 220 && Time.timeSinceLevelLoad < 260)
        {
            HomingAggression *= 1.20f;
            health += 12;
        }
        if (Time.timeSinceLevelLoad >= 260)
        {
            HomingAggression *= 1.25f;
            health += 15;
        }
        target = GameObject.Find("player");
        euler = transform.eulerAngles;
    }

    public virtual void Update()
    {
        // CODE FOR HOMING

        {
            if (target != null)
            {
                Vector3 direction = target.transform.position - transform.position;
                direction = direction.normalized;
                // Scaling by deltaTime keeps the pull per second the same whatever the frame rate.
                rigidbody.AddForce(direction * HomingAggression * Time.deltaTime);
            }
            // smooth rotation
            euler.y = (euler.y + rotationSpeed * Time.deltaTime) % 360;
            transform.eulerAngles = euler;
        }

        // CODE FOR DETONATION TIMER
        
        {
            // lifeDuration has no default here, so it must be set above zero or the bomb detonates
            // on its first frame.
            lifeTimeCountDown += Time.deltaTime;

            // If the lifetime of the bomb has expired
            if (lifeTimeCountDown > lifeDuration)
            {
                Instantiate(explosion, transform.position, Quaternion.Euler(-90, Random.Range(-180, 180), 0));
                Destroy(gameObject);
            }
        }

        // CODE FOR BULLET FIRING
        
        {
            counter += Time.deltaTime;
            if (AbilityToShoot == true && counter > FireRate)
            {
                Instantiate(BulletType, transform.position, Quaternion.Euler(-90, 0, 0));
                // Resetting to zero rather than subtracting FireRate means shots come slightly
                // more than FireRate seconds apart.
                counter = 0;
            }
        }
    }

    /// <summary>
    /// When run as a coroutine, the wait only delays restoring the colour. If health lands below
    /// zero, the sound and flash still happen and onDeath runs 0.1 s later; at exactly zero,
    /// onDeath runs at once with no flash.
    /// </summary>
    public virtual IEnumerator hit(int damagetaken)
    {
        health -= damagetaken;
        if (health != 0)
        {
            // Plays when the bomb is damaged
            if (audio.enabled == true)
                audio.PlayOneShot(hitSound);
            // The below function changes the colour of the enemy when it is hit
            gameObject.renderer.material.color = Color.white;
            yield return new WaitForSeconds(0.1f);
            // The below function changes the colour of the enemy back to normal
            gameObject.renderer.material.color = new Color(0.8f, 0.8f, 0.8f);
        }
        if (health <= 0)
            onDeath();
    }

    public virtual void missilehit()
    {
        // Fixed damage of 3, with sound but no colour flash and no delay before onDeath.
        health -= 3;
        if (health != 0)
        {
            // Plays when the bomb is damaged
            if (audio.enabled == true)
                audio.PlayOneShot(hitSound);
        }
        if (health <= 0)
            onDeath();
    }

    public virtual void onDeath()
    {
        // A second killing hit before the Destroy takes effect pays nothing more.
        if (dead)
            return;
        // Each pass drops one orb and recurses until expDrop is used up, so with expDrop 3 the
        // bomb leaves three orbs and pays the score on the third pass. An expDrop of 0 without the
        // cap still drops one orb. With the cap on and ExperienceCapTime passed, no orb drops and
        // the score is paid straight away.
        if (ExperienceCap == true && Time.timeSinceLevelLoad > ExperienceCapTime)
            expDrop = 0;
        else
        {
            Instantiate(expOrb, transform.position, Quaternion.Euler(-90, 0, 0));
            expDrop -= 1;
        }
        if (expDrop <= 0)
        {
            dead = true;
            PlayerPrefs.SetInt("Score", (PlayerPrefs.GetInt("Score") + ScorePoints));
            PlayerPrefs.Save();
            Instantiate(explosion, transform.position, Quaternion.Euler(-90, Random.Range(-180, 180), 0));
            Destroy(gameObject);
        }
        if (expDrop > 0)
            onDeath();
    }

    public virtual void Main() {}
}
