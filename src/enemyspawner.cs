/*
 * Spawns enemies, debris and pickups at this object's x position. Update rolls one of eleven
 * outcomes each time counter passes spawnRate, which shrinks over time so spawns come faster; some
 * outcomes also depend on how long the level has run. Main schedules the timed events by name: two
 * experience carriers, a rotating weapon drop, homing bombs, platforms when the loaded level index
 * is above 2, and a repeating boss. Spawned objects take x from this object, a fixed y, and a z
 * chosen at random.
 */
using UnityEngine;

[System.Serializable]
public class enemyspawner : MonoBehaviour
{
    public GameObject debris1;
    public GameObject debris2;
    public GameObject debris3;
    public GameObject platform1;
    public GameObject platform2;
    public GameObject platform3;
    public GameObject enemy1;
    public GameObject enemy2;
    public GameObject enemy3;
    public GameObject enemy4;
    public GameObject eliteenemy1;
    public GameObject eliteenemy2;
    public GameObject eliteenemy1B;
    public GameObject eliteenemy2B;
    /// <summary>
    /// Seconds before elite enemies replace the debris rolls; from three times this value the B
    /// variants take over.
    /// </summary>
    public int eliteTimer;
    /// <summary>
    /// Divisor on the per-second cut to spawnRate, so a larger value means a slower ramp.
    /// </summary>
    public float difficultyGrowth;
    public GameObject powerup1;
    public GameObject xpcarrier;
    public GameObject xpcarrier2;
    public GameObject rarespawn;
    public GameObject rarespawn2;
    public GameObject weaponcarrier1;
    public GameObject weaponcarrier2;
    public GameObject weaponcarrier3;
    public GameObject boss;
    public GameObject homingbomb1;
    public GameObject homingbomb2;
    /// <summary>
    /// These limits bound the z coordinate of most spawns, not y.
    /// </summary>
    public float maxHeight;
    public float minHeight;
    public float EliteMaxHeight;
    public float EliteMinHeight;
    private float counter;
    private GameObject player;
    private int randomChoice;
    private float spawnRate;
    private float timecount;
    /// <summary>
    /// Selects the next weapon drop: 1 spawns weaponcarrier2, 2 spawns weaponcarrier3, 3 spawns
    /// weaponcarrier1.
    /// </summary>
    private int weapontypecounter;
    private int weapondropcount;

    public enemyspawner()
    {
        eliteTimer = 30;
        difficultyGrowth = 110.0f;
        maxHeight = 5.5f;
        minHeight = -5.5f;
        EliteMaxHeight = 5.0f;
        EliteMinHeight = -5.0f;
        spawnRate = 2.0f;
        weapontypecounter = 1;
    }

    public virtual void Update()
    {
        counter += Time.deltaTime;
        timecount += Time.deltaTime;
        // spawnRate falls by 1/110 of a second each second, so from 2.0 it reaches the 0.38 floor
        // after about 1.62 × 110 ≈ 178 s; the last step may take it slightly under 0.38.
        if (spawnRate > 0.38f)
            spawnRate -= Time.deltaTime / difficultyGrowth;
        if (counter > spawnRate)
        {
            // The integer overload excludes the upper bound, so each value from 1 to 11 has a 1 in
            // 11 chance.
            randomChoice = Random.Range(1, 12);
            if (randomChoice == 1)
                Instantiate(debris1, new Vector3(transform.position.x, 0.9f, Random.Range(minHeight, maxHeight)), Quaternion.Euler(90, 270, 0));
            if (randomChoice == 2)
                Instantiate(debris2, new Vector3(transform.position.x, 0.9f, Random.Range(minHeight, maxHeight)), Quaternion.Euler(90, 270, 0));
            if (randomChoice == 3)
                Instantiate(debris3, new Vector3(transform.position.x, 0.9f, Random.Range(minHeight, maxHeight)), Quaternion.Euler(90, 270, 0));
            // Dividing the limits by three keeps these two types within about ±1.83 of the centre.
            if (randomChoice == 4)
                Instantiate(enemy1, new Vector3(transform.position.x, 1, Random.Range(minHeight / 3, maxHeight / 3)), Quaternion.Euler(90, 270, 0));
            if (randomChoice == 5)
                Instantiate(enemy2, new Vector3(transform.position.x, 1, Random.Range(minHeight / 3, maxHeight / 3)), Quaternion.Euler(90, 270, 0));
            if (randomChoice == 6)
                Instantiate(enemy3, new Vector3(transform.position.x, 1, Random.Range(minHeight, maxHeight)), Quaternion.Euler(90, 270, 0));
            if (randomChoice == 7)
                Instantiate(enemy4, new Vector3(transform.position.x, 1, Random.Range(minHeight, maxHeight)), Quaternion.Euler(90, 270, 0));
            // For rolls of 8 and 9, exactly one of the three time tests holds. Up to eliteTimer
            // the roll gives three debris pieces; after it, the first elite; from eliteTimer × 3
            // (90 s by default), the B variant.
            if (randomChoice == 8 && Time.timeSinceLevelLoad > eliteTimer && Time.timeSinceLevelLoad < eliteTimer * 3)
                Instantiate(eliteenemy1, new Vector3(transform.position.x, 0.8f, Random.Range(EliteMinHeight, EliteMaxHeight)), Quaternion.Euler(90, 270, 0));
            if (randomChoice == 8 && Time.timeSinceLevelLoad >= eliteTimer * 3)
                Instantiate(eliteenemy1B, new Vector3(transform.position.x, 0.8f, Random.Range(EliteMinHeight, EliteMaxHeight)), Quaternion.Euler(90, 270, 0));
            if (randomChoice == 8 && Time.timeSinceLevelLoad <= eliteTimer)
            {
                Instantiate(debris1, new Vector3(transform.position.x, 1, Random.Range(minHeight, maxHeight)), Quaternion.Euler(90, 270, 0));
                Instantiate(debris2, new Vector3(transform.position.x, 1, Random.Range(minHeight, maxHeight)), Quaternion.Euler(90, 270, 0));
                Instantiate(debris1, new Vector3(transform.position.x, 1, Random.Range(minHeight, maxHeight)), Quaternion.Euler(90, 270, 0));
            }
            if (randomChoice == 9 && Time.timeSinceLevelLoad > eliteTimer && Time.timeSinceLevelLoad < eliteTimer * 3)
                Instantiate(eliteenemy2, new Vector3(transform.position.x, 0.8f, Random.Range(EliteMinHeight, EliteMaxHeight)), Quaternion.Euler(90, 270, 0));
            if (randomChoice == 9 && Time.timeSinceLevelLoad >= eliteTimer * 3)
                Instantiate(eliteenemy2B, new Vector3(transform.position.x, 0.8f, Random.Range(EliteMinHeight, EliteMaxHeight)), Quaternion.Euler(90, 270, 0));
            if (randomChoice == 9 && Time.timeSinceLevelLoad <= eliteTimer)
            {
                Instantiate(debris2, new Vector3(transform.position.x, 1, Random.Range(minHeight, maxHeight)), Quaternion.Euler(90, 270, 0));
                Instantiate(debris1, new Vector3(transform.position.x, 1, Random.Range(minHeight, maxHeight)), Quaternion.Euler(90, 270, 0));
                Instantiate(debris2, new Vector3(transform.position.x, 1, Random.Range(minHeight, maxHeight)), Quaternion.Euler(90, 270, 0));
            }
            if (randomChoice == 10)
                Instantiate(powerup1, new Vector3(transform.position.x, 0, Random.Range(minHeight, maxHeight)), Quaternion.Euler(-90, 90, 180));
            if (randomChoice == 11)
            {
                // A second roll from 1 to 11 decides the outcome: 7 to 11 gives one debris, 4 to 6
                // gives three, and 1 to 3 gives rarespawn. Overall, 3 in 121 spawn rolls produce
                // rarespawn.
                randomChoice = Random.Range(1, 12);

                if (randomChoice >= 7)
                    Instantiate(debris1, new Vector3(transform.position.x, 1, Random.Range(minHeight, maxHeight)), Quaternion.Euler(90, 270, 0));
                if (randomChoice > 3 && randomChoice < 7)
                {
                    Instantiate(debris1, new Vector3(transform.position.x, 1, Random.Range(minHeight, maxHeight)), Quaternion.Euler(90, 270, 0));
                    Instantiate(debris2, new Vector3(transform.position.x, 1, Random.Range(minHeight, maxHeight)), Quaternion.Euler(90, 270, 0));
                    Instantiate(debris3, new Vector3(transform.position.x, 1, Random.Range(minHeight, maxHeight)), Quaternion.Euler(90, 270, 0));
                }
                if (randomChoice <= 3)
                    Instantiate(rarespawn, new Vector3(transform.position.x, 1, Random.Range(minHeight, maxHeight)), Quaternion.Euler(90, 270, 0));
            }
            // Reset after each spawn, so any time that ran past spawnRate is dropped.
            counter = 0;
        }
    }

    public virtual void WeaponDropRotate()
    {
        // Cleared on entry and set after a drop, so only one of the three blocks runs per call;
        // without it, state 1 would chain through 2 and 3 in the same call. Scheduled from 35 s
        // every 48 s, the drops go carrier2 at 35 s, carrier3 at 83 s, carrier1 at 131 s, then
        // repeat.
        weapondropcount = 0;

        if (weapontypecounter == 1 && weapondropcount == 0)
        {
            Instantiate(weaponcarrier2, new Vector3(transform.position.x, 0, Random.Range(minHeight, maxHeight)), Quaternion.Euler(-90, 0, 0));
            weapontypecounter = 2;
            weapondropcount = 1;
        }
        if (weapontypecounter == 2 && weapondropcount == 0)
        {
            Instantiate(weaponcarrier3, new Vector3(transform.position.x, 0, Random.Range(minHeight, maxHeight)), Quaternion.Euler(-90, 0, 0));
            weapontypecounter = 3;
            weapondropcount = 1;
        }
        if (weapontypecounter == 3 && weapondropcount == 0)
        {
            Instantiate(weaponcarrier1, new Vector3(transform.position.x, 0, Random.Range(minHeight, maxHeight)), Quaternion.Euler(-90, 0, 0));
            weapontypecounter = 1;
            weapondropcount = 1;
        }
    }

    public virtual void HomingDeathBomb()
    {
        // Yields 1 or 2, an even choice between the two bombs.
        randomChoice = Random.Range(1, 3);
        if (randomChoice == 1)
            Instantiate(homingbomb1, new Vector3(transform.position.x, 0.9f, Random.Range(minHeight, maxHeight)), Quaternion.Euler(90, 270, 0));
        if (randomChoice == 2)
            Instantiate(homingbomb2, new Vector3(transform.position.x, 0.9f, Random.Range(minHeight, maxHeight)), Quaternion.Euler(90, 270, 0));
    }

    public virtual void SpawnPlatform()
    {
        // Yields 1 to 3; the integer z range below places platforms at -2, -1, 0 or 1.
        randomChoice = Random.Range(1, 4);
        if (randomChoice == 1)
            Instantiate(platform1, new Vector3(transform.position.x + 6, -1, Random.Range(-2, 2)), Quaternion.Euler(90, 270, 0));
        if (randomChoice == 2)
            Instantiate(platform2, new Vector3(transform.position.x + 6, -1, Random.Range(-2, 2)), Quaternion.Euler(90, 270, 0));
        if (randomChoice == 3)
            Instantiate(platform3, new Vector3(transform.position.x + 6, -1, Random.Range(-2, 2)), Quaternion.Euler(90, 270, 0));
    }

    public virtual void Boss()
    {
        // The integer Range puts z at 0 to 3 only, six units ahead of the spawner.
        Instantiate(boss, new Vector3(transform.position.x + 6, 0.85f, Random.Range(0, 4)), Quaternion.Euler(90, 270, 0));
    }

    public virtual void XPCarrier()
    {
        // Same placement as Boss: z of 0 to 3, six units ahead.
        Instantiate(xpcarrier, new Vector3(transform.position.x + 6, 0.75f, Random.Range(0, 4)), Quaternion.Euler(90, 0, 0));
    }

    public virtual void XPCarrier2()
    {
        Instantiate(xpcarrier2, new Vector3(transform.position.x + 6, 0.75f, Random.Range(0, 4)), Quaternion.Euler(90, 0, 0));
    }

    public virtual void Main()
    {
        // Invoke finds methods by their string names, so these strings must match the method names
        // exactly.
        Invoke("XPCarrier", 44.0f);
        Invoke("XPCarrier2", 210.0f);
        InvokeRepeating("WeaponDropRotate", 35.0f, 48.0f);
        // Each interval is drawn once here and then stays fixed; the homing bombs repeat every 25
        // to 39 s from 60 s on.
        InvokeRepeating("HomingDeathBomb", 60.0f, Random.Range(25, 40));
        // Platforms only spawn on levels with an index above 2
        if (Application.loadedLevel > 2)
            InvokeRepeating("SpawnPlatform", 4.0f, Random.Range(25, 45));
        // First boss at 100 to 109 s, then one every 80 to 89 s.
        InvokeRepeating("Boss", Random.Range(100, 110), Random.Range(80, 90));
    }
}
