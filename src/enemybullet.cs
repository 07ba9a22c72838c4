/*
 * Drives one enemy projectile from spawn to removal. Start gives it its motion once: either a
 * single force toward the object named "player", or a fixed leftward velocity. Both grow with how
 * long the level has run. Update then removes the bullet when it passes x = -12 or outlives
 * bulletLife. With deployMine set, reaching the end of its lifetime also spawns explodeMineAnim at
 * the bullet's position before removal.
 */
using UnityEngine;

[System.Serializable]
public class enemybullet : MonoBehaviour
{
    /// <summary>
    /// Force magnitude used only by aimed shots; straight shots ignore it and take a fixed x speed
    /// instead.
    /// </summary>
    public float bulletSpeed;
    /// <summary>
    /// Seconds the bullet may live, compared against lifeCounter in Update.
    /// </summary>
    public float bulletLife;
    public bool aimedShot;
    public bool deployMine;
    public GameObject explodeMineAnim;
    private GameObject target;
    private float lifeCounter;

    public enemybullet()
    {
        bulletSpeed = 400.0f;
        bulletLife = 6;
    }

    public virtual void Start()
    {
        if (aimedShot == true)
        {
            target = GameObject.Find("player");
            // The level time bands do not overlap, so speed is scaled at most once; at 150 s the
            // default 400 becomes 480, and before 60 s it stays unchanged.
            if (Time.timeSinceLevelLoad >= 60 && Time.timeSinceLevelLoad < 120)
                bulletSpeed *= 1.1f;
            if (Time.timeSinceLevelLoad >= 120 && Time.timeSinceLevelLoad < 180)
                bulletSpeed *= 1.2f;
            if (Time.timeSinceLevelLoad >= 180 && Time.timeSinceLevelLoad < 220)
                bulletSpeed *= 1.3f;
            if (Time.timeSinceLevelLoad >= 220 && Time.timeSinceLevelLoad < 260)
                bulletSpeed *= 1.4f;
            if (Time.timeSinceLevelLoad >= 260)
                bulletSpeed *= 1.5f;
            // If no object named "player" exists, the aimed bullet gets no force at all.
            if (target != null)
            {
                Vector3 direction = target.transform.position - transform.position;
                direction = direction.normalized;
                // This one AddForce at spawn is the only push, and nothing here steers the bullet
                // later, so it keeps flying toward where the player stood.
                rigidbody.AddForce(direction * bulletSpeed);
            }
        }
        if (aimedShot == false)
        {
            if (Time.timeSinceLevelLoad < 100)
            {
                // Only x is overwritten, so any y and z velocity the body already has is kept; the
                // speed is -8, -10 or -12 depending on whether the level has passed 100 or 200 s.
                Vector3 velocity = rigidbody.velocity;
                velocity.x = -8;
                rigidbody.velocity = velocity;
            }
            if (Time.timeSinceLevelLoad >= 100 && Time.timeSinceLevelLoad < 200)
            {
                Vector3 velocity = rigidbody.velocity;
                velocity.x = -10;
                rigidbody.velocity = velocity;
            }
            if (Time.timeSinceLevelLoad >= 200)
            {
                Vector3 velocity = rigidbody.velocity;
                velocity.x = -12;
                rigidbody.velocity = velocity;
            }
        }
    }

    public virtual void Update()
    {
        // Despawn bullet logic
        {
            {
                lifeCounter += Time.deltaTime;

                // This means that the bullet is not a mine
                if (deployMine == false)
                {
                    // If the bullet goes off wayway, destroy it.
                    if (transform.position.x < -12)
                        Destroy(gameObject);

                    // If the lifetime of the bullet has expired
                    if (lifeCounter > bulletLife)
                        Destroy(gameObject);
                }

                // This means that if the bullet state is deploy mine is called.
                if (deployMine == true)
                {
                    // If the bullet goes off wayway, destroy it.
                    if (transform.position.x < -12)
                        Destroy(gameObject);

                    // If the lifetime of the bullet has expired
                    if (lifeCounter > bulletLife)
                    {
                        // The mine effect gets a random spin about one axis; a mine that leaves
                        // past x = -12 is removed without it.
                        Instantiate(explodeMineAnim, transform.position, Quaternion.Euler(-90, Random.Range(-180, 180), 0));
                        Destroy(gameObject);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Removes the bullet at once, with no mine effect even when deployMine is set.
    /// </summary>
    public virtual void DestroyBullet()
    {
        Destroy(gameObject);
    }

    public virtual void Main() {}
}
