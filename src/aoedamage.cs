/*
 * Sends hit with damage n to each enemy-tagged collider that enters its trigger while its age,
 * counted up from zero in Update, is at most 0.3 seconds.
 */
using UnityEngine;

[System.Serializable]
public class aoedamage
    : MonoBehaviour
{
    public int n;

    private float aoeActiveTimer;

    public aoedamage()
    {
        n = 10;
    }

    public virtual void Start()
    {
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "enemy" && aoeActiveTimer <= 0.3f)
        {
            other.BroadcastMessage("hit", n, SendMessageOptions.DontRequireReceiver);
        }
    }
    public virtual void Update()
    {
        aoeActiveTimer = aoeActiveTimer + Time.deltaTime;
    }
}
