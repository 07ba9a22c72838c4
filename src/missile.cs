/*
 * Moves its object along local up, speeding up each frame until it reaches maxSpeed. In normal
 * mode it is removed past x = 12 and explodes on enemy, blackhole or mirror contact, sending
 * missilehit. In bombMode it ignores contacts and explodes by itself after 0.8 seconds.
 */
using UnityEngine;

[System.Serializable]
public class missile
    : MonoBehaviour
{
    public float acceleration;

    public float maxSpeed;

    public GameObject explosionanim;

    public bool bombMode;

    public GameObject particleExplosion;

    private float timecount;

    public missile()
    {
        acceleration = 0.2f;
        maxSpeed = 10;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        timecount += Time.deltaTime;
        if (!bombMode)
        {
            transform.Translate(0, acceleration * Time.deltaTime, 0);
            if (acceleration < maxSpeed)
            {
                // Speed grows by a flat 0.1 per frame, not per second, so ramp time depends on
                // frame rate: from 0.2 it reaches 10 after about 98 frames.
                acceleration += 0.1f;
            }
            if (transform.position.x > 12)
            {
                Object.Destroy(gameObject);
            }
        }
        if (bombMode)
        {
            transform.Translate(0, acceleration * Time.deltaTime, 0);
            if (acceleration < maxSpeed)
            {
                acceleration += 0.2f;
            }
            // timecount counts from the first Update, so the bomb always detonates about 0.8
            // seconds after it starts.
            if (timecount >= 0.8f )
            {
                Object.Instantiate(explosionanim, transform.position, Quaternion.Euler(-90, Random.Range(-180, 180), 0));
                Object.Destroy(gameObject);
            }
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (!bombMode)
        {
            if (other.tag == "enemy" || other.tag == "blackhole" || other.tag == "mirror")
            {
                other.BroadcastMessage("missilehit", SendMessageOptions.DontRequireReceiver);
                Object.Instantiate(explosionanim, transform.position, Quaternion.Euler(-90, Random.Range(-180, 180), 0));
                Object.Destroy(gameObject);
            }
        }
    }
}
