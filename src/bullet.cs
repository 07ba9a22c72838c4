/*
 * Drives a projectile along +x at bulletSpeed and decides by tag what each contact does. Enemies
 * take hit damage and may spawn a sub-explosion, mirrors may deflect it, enemy bullets may be
 * erased, and black holes absorb it. With penetration, the bullet survives enemy hits while
 * PenetrateForce charges remain.
 */
using UnityEngine;

[System.Serializable]
public class bullet
    : MonoBehaviour
{
    public int bulletDamage;

    public float bulletSpeed;

    public bool PenetrateAbility;

    public int PenetrateForce;

    public bool SubAoe;

    public GameObject SubExplosion;

    public float SubAoeChance;

    public bool EraseEnemyBullets;

    public float ReflectChance;

    private int RollForAOE;

    private int RollForReflect;

    public bullet()
    {
        bulletDamage = 1;
        bulletSpeed = 24f;
        SubAoeChance = 50f;
        ReflectChance = 60f;
    }

    public virtual void Start()
    {
        // Only the x component is overwritten, so any y or z velocity the rigidbody already has is
        // kept.
        Vector3 velocity = rigidbody.velocity;
        velocity.x = bulletSpeed;
        rigidbody.velocity = velocity;
    }

    public virtual void Update()
    {
        // Start sends bullets toward +x, so this removes them once they pass x = 12.
        if (transform.position.x > 12)
        {
            Object.Destroy(gameObject);
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "enemy")
        {
            // This check runs before the decrement below, so a hit that spends the last charge
            // does not also destroy the bullet in that call. A spent bullet deals a third of its
            // damage by integer division, so 10 becomes 3.
            if (PenetrateAbility && PenetrateForce <= 0)
            {
                other.BroadcastMessage("hit", bulletDamage / 3, SendMessageOptions.DontRequireReceiver);
                Object.Destroy(gameObject);
            }
            if (PenetrateAbility && PenetrateForce >= 1)
            {
                other.BroadcastMessage("hit", bulletDamage, SendMessageOptions.DontRequireReceiver);
                PenetrateForce--;
            }
            if (!PenetrateAbility)
            {
                other.BroadcastMessage("hit", bulletDamage, SendMessageOptions.DontRequireReceiver);
                Object.Destroy(gameObject);
            }
            if (SubAoe)
            {
                // The integer Range excludes its upper bound and gives 0 to 98. With a chance of
                // 50, rolls 0 to 50 succeed, which is 51 of 99 values. Destroy is deferred, so the
                // explosion still spawns at this position.
                RollForAOE = Random.Range(0, 99);
                if (RollForAOE <= SubAoeChance)
                {
                    Object.Instantiate(SubExplosion, transform.position, Quaternion.Euler(-90, Random.Range(-180, 180), 0));
                }
            }
        }
        if (other.tag == "enemybullet" && EraseEnemyBullets)
        {
            other.BroadcastMessage("DestroyBullet", 1, SendMessageOptions.DontRequireReceiver);
        }
        if (other.tag == "mirror")
        {
            // The roll is 1 to 98, so a ReflectChance of 60 deflects on 60 of 98 values. Otherwise
            // the mirror is hit and the bullet is removed.
            RollForReflect = Random.Range(1, 99);
            if (RollForReflect <= ReflectChance)
            {
                Vector3 velocity = rigidbody.velocity;
                velocity.z = Random.Range(11, -11);
                rigidbody.velocity = velocity;
            }
            else
            {
                other.BroadcastMessage("hit", bulletDamage, SendMessageOptions.DontRequireReceiver);
                Object.Destroy(gameObject);
            }
        }
        if (other.tag == "blackhole")
        {
            Object.Destroy(gameObject);
        }
    }
}
