/*
 * Drives one enemy that flies toward smaller x, can weave in z, fires bullet prefabs at a fixed
 * interval, and pays out experience orbs and score when killed. Start scales health by how long
 * the level has run, picks a random speed and wave phase, and looks up the player object once.
 * Update then moves, culls and fires using that cached target. Damage arrives through hit, which
 * runs as a coroutine, or through missilehit, and both end in onDeath. onDeath calls itself once
 * per orb until expDrop is used up, then destroys the object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class orbenemy : MonoBehaviour {
	
	/// <summary>
	/// Base health; Start adds a bonus based on time since level load, e.g. spawning at 130 s turns
	/// 2 into 10.
	/// </summary>
	public int health = 2;
	public GameObject explosion;
	public GameObject expOrb;
	public int expDrop = 3;
	public AudioClip hitSound;
	public int ScorePoints;
	
	public bool ExperienceCap;
	public float ExperienceCapTime;
	
	/// <summary>
	/// Percent chance, compared against a roll from 0 to 100, that a hit triggers onDeath before
	/// damage is applied.
	/// </summary>
	public float chanceToDieOnHit;
	
	/// <summary>
	/// Update destroys the enemy once its x falls below this value.
	/// </summary>
	public float CullingDistance = -12;
	
	public bool WaveFlightPath;
	public float WaveFlightVariation = 1.8f;
	
	public float minDirectFlightSpeed = 2;
	public float maxDirectFlightSpeed = 3;
	
	private GameObject target;
	private float zPosition;
	private float randomFlightSpeed;

	private float InstantDeathRoll;
	private bool dead;
	
	public virtual void Start () {
		if(Time.timeSinceLevelLoad >= 60 && Time.timeSinceLevelLoad < 120)
			health += 4;
		
		if(Time.timeSinceLevelLoad >= 120 && Time.timeSinceLevelLoad < 180)
			health += 8;
		
		if(Time.timeSinceLevelLoad >= 180 && Time.timeSinceLevelLoad < 220)
			health += 12;
		
		if(Time.timeSinceLevelLoad >= 220 && Time.timeSinceLevelLoad < 260)
			health += 16;
		
		if(Time.timeSinceLevelLoad >= 260)
			health += 15;
		
		// Both bounds are negated, so the speed is negative and the enemy travels toward smaller
		// x, where CullingDistance removes it.
		randomFlightSpeed = Random.Range((minDirectFlightSpeed * -1), (maxDirectFlightSpeed * -1));
		
		Vector3 flightVelocity = rigidbody.velocity;
		flightVelocity.x = randomFlightSpeed;
		rigidbody.velocity = flightVelocity;
		
		if(rotateBody == true) {
		
			Vector3 spin = rigidbody.angularVelocity;
			// Integer overload of Random.Range, so the spin is a whole number from -6 to 5.
			spin.y = Random.Range(-6,6);
			rigidbody.angularVelocity = spin;

		}
		
		// Per-enemy phase offset so enemies spawned together don't weave in step.
		randomTimeOffSet = Random.Range(-0.4f, 0.4f);
		
		// The wave in Update oscillates around this starting z.
		zPosition = transform.position.z;
		
		// Looked up once; if no object named player exists, or it is later destroyed, every firing
		// branch and the dying shot are skipped.
		target = GameObject.Find("player");
	}
	
	private float randomTimeOffSet;
	
	
	public virtual void Update() {
		counter += Time.deltaTime;
		
		if(transform.position.x < CullingDistance)
			Destroy(gameObject);
				
		// Only runs at normal time scale. With WaveFlightVariation 1.8, z swings 1.8 either side
		// of zPosition with a period of about 3.5 s.
		if(Time.timeScale == 1 && WaveFlightPath == true) {
			Vector3 wavePosition = transform.position;
			wavePosition.z = zPosition + Mathf.Sin((Time.time + randomTimeOffSet) * WaveFlightVariation) * WaveFlightVariation;
			transform.position = wavePosition;
		}

		// Every enabled pattern below fires in the same volley, each only while the enemy is more
		// than minAttackRange ahead of the player in x.
		if(counter > FireRate) {
			
			if(twinShotRNG == true && target != null)
			if(transform.position.x > target.transform.position.x + minAttackRange) {
				// Shots spawn 0.5 behind and 0.1 below the enemy, and each gets its own random z
				// velocity within plus or minus fireAccuracy while keeping its x and y.
				GameObject instantiatedShot = (GameObject)Instantiate(bulletType, transform.position - new Vector3(0.5f, 0.1f, 0), Quaternion.Euler(-90, 0, 0));
				GameObject instantiatedShot2 = (GameObject)Instantiate(bulletType, transform.position - new Vector3(0.5f, 0.1f, 0), Quaternion.Euler(-90, 0, 0));
				
				randomAccuracy = Random.Range(fireAccuracy * -1, fireAccuracy);
				Vector3 shotVelocity = instantiatedShot.rigidbody.velocity;
				shotVelocity.z = randomAccuracy;
				instantiatedShot.rigidbody.velocity = shotVelocity;
			
				randomAccuracy = Random.Range(fireAccuracy * -1, fireAccuracy);
				shotVelocity = instantiatedShot2.rigidbody.velocity;
				shotVelocity.z = randomAccuracy;
				instantiatedShot2.rigidbody.velocity = shotVelocity;
				
				counter = 0;
			}
			
			if(singleShotRNG == true && target != null)
			if(transform.position.x > target.transform.position.x + minAttackRange) {
				
				GameObject instantiatedShot3 = (GameObject)Instantiate(bulletType, transform.position - new Vector3(0.5f, 0.1f, 0), Quaternion.Euler(-90, 0, 0));
				
				randomAccuracy = Random.Range(fireAccuracy * -1, fireAccuracy);
				Vector3 shotVelocity = instantiatedShot3.rigidbody.velocity;
				shotVelocity.z = randomAccuracy;
				instantiatedShot3.rigidbody.velocity = shotVelocity;
			
				counter = 0;
			}

			// Aimed and straight single shots spawn at the enemy's position and keep whatever
			// velocity the prefab gives them.
			if(aimedShot == true && target != null)
			if(transform.position.x > target.transform.position.x + minAttackRange)
				Instantiate(bulletType, transform.position, Quaternion.Euler(-90, 0, 0));

			
			if(singleShotStraight == true && target != null)				
			if(transform.position.x > target.transform.position.x + minAttackRange)
				Instantiate(bulletType, transform.position, Quaternion.Euler(-90, 0, 0));
			
				
			if(doubleShotStraight == true && target != null)
			if(transform.position.x > target.transform.position.x + minAttackRange) {
				// Fixed spread: two shots at z speeds 2 and -2; the triple pattern adds a centre
				// shot at 0.
				GameObject instantiatedShot = (GameObject)Instantiate(bulletType, transform.position - new Vector3(0.5f, 0.1f, 0), Quaternion.Euler(-90, 0, 0));
				GameObject instantiatedShot2 = (GameObject)Instantiate(bulletType, transform.position - new Vector3(0.5f, 0.1f, 0), Quaternion.Euler(-90, 0, 0));
				
				Vector3 shotVelocity = instantiatedShot.rigidbody.velocity;
				shotVelocity.z = 2;
				instantiatedShot.rigidbody.velocity = shotVelocity;
			
				shotVelocity = instantiatedShot2.rigidbody.velocity;
				shotVelocity.z = -2;
				instantiatedShot2.rigidbody.velocity = shotVelocity;
			}
				
			if(triShotStraight == true && target != null)
			if(transform.position.x > target.transform.position.x + minAttackRange) {
				GameObject instantiatedShot = (GameObject)Instantiate(bulletType, transform.position - new Vector3(0.5f, 0.1f, 0), Quaternion.Euler(-90, 0, 0));
				GameObject instantiatedShot2 = (GameObject)Instantiate(bulletType, transform.position - new Vector3(0.5f, 0.1f, 0), Quaternion.Euler(-90, 0, 0));
				GameObject instantiatedShot3 = (GameObject)Instantiate(bulletType, transform.position - new Vector3(0.5f, 0.1f, 0), Quaternion.Euler(-90, 0, 0));
				
				Vector3 shotVelocity = instantiatedShot.rigidbody.velocity;
				shotVelocity.z = 2;
				instantiatedShot.rigidbody.velocity = shotVelocity;
			
				shotVelocity = instantiatedShot2.rigidbody.velocity;
				shotVelocity.z = 0;
				instantiatedShot2.rigidbody.velocity = shotVelocity;
				
				shotVelocity = instantiatedShot3.rigidbody.velocity;
				shotVelocity.z = -2;
				instantiatedShot3.rigidbody.velocity = shotVelocity;
			}
			// The counter resets after each check even when nothing fired, so a blocked volley
			// waits a full FireRate before the next try.
			counter = 0;
		}
	}

	
	/// <summary>
	/// Coroutine; the random-death roll runs before damage, and a roll that kills leaves nothing
	/// for the onDeath below to pay.
	/// </summary>
	public virtual IEnumerator hit(int damagetaken) {
		
		if(chanceToDieOnHit > 0) {
			InstantDeathRoll = Random.Range(0, 100f);

			if(InstantDeathRoll <= chanceToDieOnHit) 
				onDeath();			
			
			// An orb drops on every hit whenever chanceToDieOnHit is above zero, whether or not
			// the roll kills.
			Instantiate(expOrb, transform.position, Quaternion.Euler(-90, 0, 0));	
		}		
		
		health -= damagetaken;
		// Health of exactly 0 skips the flash; a negative value still flashes before onDeath.
		if(health != 0) {
			if(audio.enabled == true) 
				audio.PlayOneShot(hitSound);
			gameObject.renderer.material.color = Color.white;
			// Coroutines stop when their object is destroyed, so the colour reset and death check
			// after the wait run only if the enemy survives it.
			yield return new WaitForSeconds(0.1f);
			gameObject.renderer.material.color = new Color(0.8f, 0.8f, 0.8f);
		}			
		if(health <= 0)
			onDeath();
	}	

	public virtual void missilehit() {
		// Fixed 30 damage, with the hit sound but no flash.
		health -= 30;
		if(health != 0) {
			if(audio.enabled == true) 
				audio.PlayOneShot(hitSound);
		}			
		if(health <= 0)
			onDeath();
	}		
	
	public bool rotateBody;
	public GameObject bulletType;
	/// <summary>
	/// Seconds between volley checks; Update fires once counter exceeds it.
	/// </summary>
	public float FireRate = 1;
	public float fireAccuracy = 3;	
	private float randomAccuracy;	
	private float counter;
	
	public bool singleShotRNG = true;
	public bool twinShotRNG;
	
	public bool aimedShot;
	public bool dyingShot;
	
	public bool singleShotStraight;
	public bool doubleShotStraight;
	public bool triShotStraight;
	
	public float minAttackRange = 4;

	public virtual void onDeath () {

		// A second killing hit before the Destroy takes effect pays nothing more.
		if(dead)
			return;
		// Once the level has run past ExperienceCapTime, a capped enemy drops no orbs and dies on
		// this call.
		if(ExperienceCap == true && Time.timeSinceLevelLoad > ExperienceCapTime)
			expDrop = 0;			
		else {
			// Each call drops one orb. With expDrop 3, the recursion at the end gives three calls,
			// three orbs, and death on the third. Starting at 0 or below still drops one orb.
			Instantiate(expOrb, transform.position, Quaternion.Euler(-90, 0, 0));	
			expDrop--;
		}

		if(expDrop <= 0) {
			dead = true;
			// Score accumulates in PlayerPrefs and is saved on every kill.
			PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + ScorePoints);
			PlayerPrefs.Save();			
			Instantiate(explosion, transform.position, Quaternion.Euler(-90, Random.Range(-180, 180), 0));
		
			// Uses a fixed 5-unit lead over the player instead of minAttackRange.
			if(dyingShot == true && target != null)
			if(transform.position.x > target.transform.position.x + 5)
				Instantiate(bulletType, transform.position, Quaternion.Euler(-90, 0, 0));
		
			Destroy(gameObject);
		}
		
		if(expDrop > 0)
			onDeath();
	}
	
}
