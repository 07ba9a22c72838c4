/*
 * Fires the player's touch-driven weapons. Each frame Update advances two timers, derives
 * effective fire and missile rates from the selected weapon, slides a cooldown marker along x, and
 * while any touch is held calls weaponoutputmaster and then missileoutputmaster.
 * weaponoutputmaster spawns the projectile pattern chosen by level and currentWeapon and resets
 * counter. missileoutputmaster spawns that level's missile, resets missilecounter and parks the
 * marker. levelup and switchweapon change the shared level, rates and weapon, and cyclefire is
 * shared by every weapon and level to space out bonus shots.
 */
using UnityEngine;

public class weaponsystem : MonoBehaviour {
	
	public GameObject weapon1;
	public GameObject weapon1b;
	public GameObject weapon2;
	public GameObject weapon2b;
	public GameObject weapon2c;
	public GameObject weapon3;
	public GameObject weapon3b;
	public GameObject weapon3c;
	public GameObject weapon3d;
	
	public GameObject missileA;
	public GameObject missileB1;
	public GameObject missileB2;
	public GameObject missileC1;
	public GameObject missileC2;
	
	public AudioClip weaponSound1;
	public AudioClip weaponSound2;
	public AudioClip weaponSound3;
	
	public AudioClip phoenixSound;
	public AudioClip nukeSound;
	
	
	/// <summary>
	/// Shots per second, so the interval between shots is 1/rate: 3 gives about 0.33 s. levelup
	/// adds to it, and Update scales it into adjFireRate.
	/// </summary>
	public float baseFireRate = 3f;
	/// <summary>
	/// Overwritten every frame in Update, so a value set on the component does not persist.
	/// </summary>
	public float adjFireRate = 3f;
	
	/// <summary>
	/// Missiles per second before the weapon multiplier: 0.1 means one missile every 10 s with
	/// weapon 1.
	/// </summary>
	public float missileRate = 0.1f;
	/// <summary>
	/// Recomputed each frame like adjFireRate, so the initial 3 only matters before the first
	/// Update.
	/// </summary>
	public float adjMissileRate = 3;
	
	/// <summary>
	/// Marker whose x position shows missile cooldown progress. Update moves it and
	/// missileoutputmaster resets it.
	/// </summary>
	public GameObject coolDownTicker;
	
	/// <summary>
	/// Seconds since the last main shot. It is reset only when weaponoutputmaster actually fires.
	/// </summary>
	float counter;
	/// <summary>
	/// Seconds since the last missile or weapon switch.
	/// </summary>
	float missilecounter;
	
	/// <summary>
	/// Upgrade tier. The branches test 1 to 5 exactly and 6 or more together, so 0 or a negative
	/// level fires nothing.
	/// </summary>
	int level=1;
	int currentWeapon = 1; 
	
	/// <summary>
	/// Counts main shots to space out bonus shots. All weapons share it and switchweapon never
	/// resets it, so a count built on one weapon carries over toward the next weapon's threshold.
	/// </summary>
	int cyclefire; 
	
	void Update () {
		counter += Time.deltaTime;
		missilecounter += Time.deltaTime; 
		
		// With baseFireRate 3, weapon 3 gets 1.95 shots/s (about 0.51 s between shots) and half
		// the missile rate, while weapon 2 keeps the base fire rate. Any other currentWeapon keeps
		// the rates from the last frame.
		if (currentWeapon==1){
			adjFireRate = baseFireRate;
			adjMissileRate = missileRate; }
		if (currentWeapon==2){
			adjFireRate = baseFireRate*1f;
			adjMissileRate = missileRate *0.8f; }
		if (currentWeapon==3){
			adjFireRate = baseFireRate*0.65f;
			adjMissileRate = missileRate *0.5f; }
	
		//very hacky missile rate thing, tuned to work with the animation timing
		if (coolDownTicker.transform.position.x <= 0.8f){
			// When missilecounter equals one missile interval, 1/adjMissileRate, the product
			// cancels to 0.1*48.5-4.1 = 0.75. So for any rate the marker runs from -4.1 at reset
			// to 0.75 when a missile is due. Once it is past 0.8, the guard stops moving it until
			// missileoutputmaster moves it back.
			float xPos = missilecounter*0.1f*adjMissileRate*48.5f-4.1f; 
			Vector3 curPos;
			curPos = coolDownTicker.transform.position;
			curPos.x = xPos;
			coolDownTicker.transform.position = curPos;
		}

	//Touch and click adjusted calling method
		
		if(Input.touchCount > 0 && counter > 1/baseFireRate){
			weaponoutputmaster();
			missileoutputmaster();
		}
		
	}
	
	/// <summary>
	/// Each call adds that level's delta to the current rates instead of setting them, so the
	/// values depend on every earlier call. Calling 2 through 10 in order takes baseFireRate from 3
	/// to 3.7 and missileRate from 0.1 to 0.5, and repeating a level applies its delta again. The
	/// float is truncated, so 2.9 means level 2, and levels outside 2 to 10 change only level.
	/// </summary>
	public void levelup(float lvlNumber){
		level = (int)lvlNumber;
		
		if (level == 2){baseFireRate += .5f; missileRate += 0;}
		if (level == 3){baseFireRate -= .75f; missileRate += 0;}
		if (level == 4){baseFireRate += .5f; missileRate += 0;}
		if (level == 5){baseFireRate -= .2f; missileRate += 0;}
		if (level == 6){baseFireRate += 0; missileRate += 0;}
		if (level == 7){baseFireRate += .2f; missileRate += .1f;}
		if (level == 8){baseFireRate += .15f; missileRate += .1f; }
		if (level == 9){baseFireRate += .15f; missileRate += .1f; }
		if (level == 10){baseFireRate += .15f; missileRate += .1f; }
	}
	
	/// <summary>
	/// Restarting missilecounter makes the new weapon wait a full missile interval. counter and
	/// cyclefire are left as they are.
	/// </summary>
	public void switchweapon(int wpnNumber){
		currentWeapon = wpnNumber;
		missilecounter =0;
	}
	
	public void weaponoutputmaster(){
	// Checks its own interval from adjFireRate, which for weapon 3 is longer than the caller's
	// base gate.
	if (counter > 1/adjFireRate){
			//##########################################################################
			//MINIMAL UPGRADES - STANDARD FUNCTIONS
			//##########################################################################
			if (level==1){
				if (currentWeapon == 1){
					//default - 1 projectile
					Instantiate(weapon1, transform.position + new Vector3(.5f,-.1f,0), Quaternion.Euler(-90,0,0));
					// The legacy audio shortcut plays through the AudioSource on this object, so
					// one must be attached. PlayOneShot lets overlapping shots stack instead of
					// cutting each other off.
					audio.PlayOneShot(weaponSound1);
				}
				if (currentWeapon == 2){
					//AOE type Yummy juicy lazors
					Instantiate(weapon2, transform.position + new Vector3(0,-.1f,0), Quaternion.Euler(-90,0,0));
					audio.PlayOneShot(weaponSound2);
				}
				if (currentWeapon == 3){
					//Weak but vampiric weapon 
					Instantiate(weapon3, transform.position + new Vector3(0,-.1f,0), Quaternion.Euler(-90,0,0));
					audio.PlayOneShot(weaponSound3);
				}
			}
			if(level==2){
				if (currentWeapon == 1){
					//default - 1 projectile
					Instantiate(weapon1, transform.position + new Vector3(.5f,-.1f,0), Quaternion.Euler(-90,0,0));
					audio.PlayOneShot(weaponSound1);
				}
				if (currentWeapon == 2){
					//default - 1 projectile
					Instantiate(weapon2, transform.position + new Vector3(0,-.1f,0), Quaternion.Euler(-90,0,0));
					audio.PlayOneShot(weaponSound2);
				}
				if (currentWeapon == 3){
					//default - 1 projectile
					Instantiate(weapon3, transform.position + new Vector3(.5f,-.1f,0), Quaternion.Euler(-90,0,0));
					audio.PlayOneShot(weaponSound3);
				}
			}
			
			//##########################################################################
			//LITE UPGRADES
			//##########################################################################
			if (level==3){
				if (currentWeapon == 1){
					//x2 default projectiles
					Instantiate(weapon1, transform.position + new Vector3(.3f,-.1f,.5f), Quaternion.Euler(-90,0,0));
					Instantiate(weapon1, transform.position + new Vector3(-.3f,-.1f,-.5f), Quaternion.Euler(-90,0,0));
					audio.PlayOneShot(weaponSound1);
				}
				if (currentWeapon == 2){
					//AOE type Yummy juicy lazors, stronger
					Instantiate(weapon2b, transform.position + new Vector3(0,-.1f,0), Quaternion.Euler(-90,0,0));
					audio.PlayOneShot(weaponSound2);
				}
				if (currentWeapon == 3){
					//vammy but stronger and faster
					Instantiate(weapon3b, transform.position + new Vector3(.5f,-.1f,0), Quaternion.Euler(-90,0,0));
					audio.PlayOneShot(weaponSound3);
				}
			}
			if (level==4){
				//ASPD buffs on weapons, works same as prior weapons but reaches cooldowns faster.
				//some weapons also gain new off-weapon type effects
				if (currentWeapon == 1){
					///default = x2 projectiles, faster
					//occassionally fire a missile that does AOE dmg. 
					Instantiate(weapon1, transform.position + new Vector3(.3f,-.1f,.5f), Quaternion.Euler(-90,0,0));
					Instantiate(weapon1, transform.position + new Vector3(-.3f,-.1f,-.5f), Quaternion.Euler(-90,0,0));
					audio.PlayOneShot(weaponSound1);
					// Checked before the increment. Starting from 0, the missile comes on the 15th
					// shot. After that cyclefire restarts at 1 through the ++ below, so later
					// missiles come every 14 shots.
					if (cyclefire >=14){
						Instantiate(missileA, transform.position + new Vector3(.5f,-.1f,0), Quaternion.Euler(-90,270,0));
						cyclefire =0;
					}
					cyclefire++;
				}
				if (currentWeapon == 2){
					//double variant
					Instantiate(weapon2b, transform.position + new Vector3(0,-.1f,0), Quaternion.Euler(-90,0,0));
					audio.PlayOneShot(weaponSound2);
					if (cyclefire >=28){
					GameObject FL = (GameObject) Instantiate(weapon2b, transform.position + new Vector3(.5f,-.1f,.5f), Quaternion.Euler(-90,0,0));
					GameObject FR = (GameObject) Instantiate(weapon2b, transform.position + new Vector3(-.5f,-.1f,-.5f), Quaternion.Euler(-90,0,0));
					// Only z is replaced, keeping the x and y the spawned body already has, so the
					// two extra beams spread to +z and -z.
					Vector3 flVel = FL.transform.rigidbody.velocity;
					flVel.z = 2;
					FL.transform.rigidbody.velocity = flVel;
					Vector3 frVel = FR.transform.rigidbody.velocity;
					frVel.z = -2;
					FR.transform.rigidbody.velocity = frVel;
						cyclefire =0;
					}
					cyclefire++;
				}
				if (currentWeapon == 3){
					//vammy hypertime x4 stronger and faster
					//occasionally fire a strong nuke to clear trash around it.
					Instantiate(weapon3b, transform.position + new Vector3(.5f,-.1f,0), Quaternion.Euler(-90,0,0));
					audio.PlayOneShot(weaponSound3);
					if (cyclefire >=36){
						// Uses nukeSound like the missile branch. The threshold of 36 shots at
						// level 4 drops to 30 from level 5.
						Instantiate(missileC1, transform.position + new Vector3(0,-.1f,0), Quaternion.Euler(-90,270,0));
						audio.PlayOneShot(nukeSound);
						cyclefire =0;
					}
					cyclefire++;
				}
			}
			
			//##########################################################################
			//FULL UPGRADES
			//##########################################################################
			if (level==5){
				if (currentWeapon == 1){
					//x3 upgraded projectiles
					Instantiate(weapon1b, transform.position + new Vector3(0,-.1f,.5f), Quaternion.Euler(-90,0,0));
					Instantiate(weapon1b, transform.position + new Vector3(0,-.1f,-.5f), Quaternion.Euler(-90,0,0));
					// Only this third copy gets a z velocity, 3.5, so it flies at an angle to the
					// other two.
					GameObject diag = (GameObject)Instantiate(weapon1b, transform.position + new Vector3(.5f,-.1f,.5f), Quaternion.Euler(-90,0,0));
					Vector3 diagVel = diag.transform.rigidbody.velocity;
					diagVel.z = 3.5f;
					diag.transform.rigidbody.velocity = diagVel;
					audio.PlayOneShot(weaponSound1);
					if (cyclefire >=14){
						Instantiate(missileA, transform.position + new Vector3(.5f,-.1f,0), Quaternion.Euler(-90,270,0));
						cyclefire =0;
					}
					cyclefire++;
				}
				if (currentWeapon == 2){
					//nuker+
					Instantiate(weapon2c, transform.position + new Vector3(0,-.1f,0), Quaternion.Euler(-90,0,0));
					audio.PlayOneShot(weaponSound2);
					if (cyclefire >=10){
						// Spawns a second weapon2c at the same spot as the first, doubling that
						// shot.
						Instantiate(weapon2c, transform.position + new Vector3(0,-.1f,0), Quaternion.Euler(-90,0,0));
						cyclefire =0;
					}
					cyclefire++;
				}
				if (currentWeapon == 3){
					//hyperdrive+
					Instantiate(weapon3c, transform.position + new Vector3(1,-.1f,0), Quaternion.Euler(-90,0,0));
					audio.PlayOneShot(weaponSound3);
					if (cyclefire >=30){
						Instantiate(missileC1, transform.position + new Vector3(.5f,-.1f,0), Quaternion.Euler(-90,270,0));
						audio.PlayOneShot(nukeSound);
						cyclefire =0;
					}
					cyclefire++;
				}
			}
			if(level>=6){
				if (currentWeapon == 1){
					//c_junker
					Instantiate(weapon1b, transform.position + new Vector3(.5f,-.1f,.5f), Quaternion.Euler(-90,0,0));
					Instantiate(weapon1b, transform.position + new Vector3(.5f,-.1f,-.5f), Quaternion.Euler(-90,0,0));
					// These two start at the same points as the first pair. Unlike that pair, they
					// get z velocity +6 and -6.
					GameObject flr = (GameObject)Instantiate(weapon1b, transform.position + new Vector3(.5f,-.1f,.5f), Quaternion.Euler(-90,0,0));
					GameObject fll = (GameObject)Instantiate(weapon1b, transform.position + new Vector3(.5f,-.1f,-.5f), Quaternion.Euler(-90,0,0));
					Vector3 flrVel = flr.transform.rigidbody.velocity;
					flrVel.z = 6;
					flr.transform.rigidbody.velocity = flrVel;
					Vector3 fllVel = fll.transform.rigidbody.velocity;
					fllVel.z = -6;
					fll.transform.rigidbody.velocity = fllVel;
					audio.PlayOneShot(weaponSound1);
					if (cyclefire >=10){
						Instantiate(missileA, transform.position + new Vector3(0,-.1f,0), Quaternion.Euler(-90,270,0));
						cyclefire =0;
					}
					cyclefire++;
				}
				if (currentWeapon == 2){
					//c_nuker
					Instantiate(weapon2b, transform.position + new Vector3(0,-.1f,.35f), Quaternion.Euler(-90,0,0));
					Instantiate(weapon2b, transform.position + new Vector3(0,-.1f,-.35f), Quaternion.Euler(-90,0,0));
					audio.PlayOneShot(weaponSound2);
					if (cyclefire >=20){
					GameObject UP = (GameObject) Instantiate(weapon2b, transform.position + new Vector3(.5f,-.1f,.5f), Quaternion.Euler(-90,0,0));
					GameObject DWN = (GameObject) Instantiate(weapon2b, transform.position + new Vector3(.5f,-.1f,-.5f), Quaternion.Euler(-90,0,0));
					Vector3 upVel = UP.transform.rigidbody.velocity;
					upVel.z = 3;
					UP.transform.rigidbody.velocity = upVel;
					Vector3 dwnVel = DWN.transform.rigidbody.velocity;
					dwnVel.z = -3;
					DWN.transform.rigidbody.velocity = dwnVel;
						cyclefire =0;
					}
					cyclefire++;
				}
				if (currentWeapon == 3){
					//hyperssive
					Instantiate(weapon3d, transform.position + new Vector3(1,-.1f,0), Quaternion.Euler(-90,0,0));
					audio.PlayOneShot(weaponSound3);
					if (cyclefire >=30){
						Instantiate(missileC1, transform.position + new Vector3(.5f,-.1f,0), Quaternion.Euler(-90,270,0));
						audio.PlayOneShot(nukeSound);
						cyclefire =0;
					}
					cyclefire++;
				}
			}
		//We call this as weapon outputs one weapon regardless
		counter =0;
		}
	}
	
	public void missileoutputmaster(){
		// Missile timing uses missilecounter, not counter. For weapon values other than 1 to 3,
		// nothing spawns and the timer is not reset.
		if (missilecounter > 1/adjMissileRate){
			//##########################################################################
			//MINIMAL UPGRADES - STANDARD FUNCTIONS
			//##########################################################################
			//pretty simple, level decides weapons, switching determines projectile type.
			if(currentWeapon ==1){
				// Without braces, this if guards only the next Instantiate. Levels 4 and up use
				// the twin pair below, offset ±0.4 in z.
				if (level<=3)
				Instantiate(missileA, transform.position + new Vector3(.5f,-.1f,0), Quaternion.Euler(-90,270,0));
				//SUPER HACKY - forces upon level-up
				if (level>=4){
					Instantiate(missileA, transform.position + new Vector3(.5f,-.1f,.4f), Quaternion.Euler(-90,270,0));
					Instantiate(missileA, transform.position + new Vector3(.5f,-.1f,-.4f), Quaternion.Euler(-90,270,0));
				}
				missilecounter =0;
				
				//VERY HACKY
				// Parks the ticker at 0.39, back under the 0.8 limit, so Update drives it again
				// next frame from the reset missilecounter. This also frees a ticker that ran past
				// 0.8 while nothing fired.
				Vector3 curPos;
				curPos = coolDownTicker.transform.position;
				curPos.x = 0.39f;
				coolDownTicker.transform.position = curPos;
			}
			if(currentWeapon ==2){
				// The phoenix missile upgrades at level 6 and the nuke missile at level 7, later
				// than weapon 1's twin missiles at level 4.
				if (level<=5){
					Instantiate(missileB1, transform.position + new Vector3(.5f,-.1f,0), Quaternion.Euler(-90,180,0));
					audio.PlayOneShot(phoenixSound);
				}
				if(level>=6){
					Instantiate(missileB2, transform.position + new Vector3(.5f,-.1f,0), Quaternion.Euler(-90,180,0));
					audio.PlayOneShot(phoenixSound);
				}
				missilecounter =0;
				
				//VERY HACKY
				Vector3 curPos;
				curPos = coolDownTicker.transform.position;
				curPos.x = 0.39f;
				coolDownTicker.transform.position = curPos;
			}
			if(currentWeapon ==3){
				if (level<=6){
					Instantiate(missileC1, transform.position + new Vector3(.5f,-.1f,0), Quaternion.Euler(-90,270,0));
					audio.PlayOneShot(nukeSound);
				}
				if(level>=7){
					Instantiate(missileC2, transform.position + new Vector3(.5f,-.1f,0), Quaternion.Euler(-90,270,0));
					audio.PlayOneShot(nukeSound);
				}
				missilecounter =0;
				
				//VERY HACKY
				Vector3 curPos;
				curPos = coolDownTicker.transform.position;
				curPos.x = 0.39f;
				coolDownTicker.transform.position = curPos;
			}
		}
	}
}
