/*
 * Starts with a random integer velocity from -4 to 3 on x and z. Each frame a constant force pulls
 * it toward the object named player, if one was found. After lifeDuration seconds it destroys
 * itself.
 */
using UnityEngine;

[System.Serializable]
public class experience
    : MonoBehaviour
{
    private GameObject target;

    private float lifeTimeCountDown;

    public float lifeDuration;

    private float counter;

    public experience()
    {
        lifeDuration = 10f;
    }

    public virtual void Start()
    {
        target = GameObject.Find("player");
        rigidbody.velocity = new Vector3(Random.Range(-4, 4), 0, Random.Range(-4, 4));
    }

    public virtual void Update()
    {
        if (target != null)
        {
            Vector3 direction = (target.transform.position - transform.position);
            direction = direction.normalized;
            // The direction is normalized, so the pull is 820 per second whatever the distance.
            rigidbody.AddForce(direction * 820 * Time.deltaTime);
        }
        lifeTimeCountDown += Time.deltaTime;
        if (lifeTimeCountDown > lifeDuration)
        {
            Object.Destroy(gameObject);
        }
        counter += Time.deltaTime;
    }
}
