/*
 * Tracks the player ship's hit points, reacts to trigger contacts, and draws the score, hit-point
 * icons and pause menu, using PlayerPrefs as state shared with other scripts. Start clears the
 * end-screen, pause and button flags, and zeroes or keeps the score depending on the saved
 * "selection" value. A fatal hit starts two coroutines together: one shows the game-over text
 * after 0.15 seconds, and the other disables the ship and reloads the scene after 3.65 seconds
 * with "selection" set to 1. OnGUI reads the "Pause" flag on every call to decide whether to draw
 * the sound toggle and main-menu buttons.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class shiphealth : MonoBehaviour {
	
	public GameObject explosion;
	public GUIText gameOverText;
	public AudioClip PlayerHurtSound;
	
	/// <summary>
	/// OnGUI draws icons only when this is 3, 2 or 1, so any other value shows no icons.
	/// </summary>
	public int hitPoints = 3;
	
	//UI Textures
	public Texture2D texHitPoints;

	
	
	public GUISkin myGUISkin;
	
	
	//Buttons
	public Texture2D pauseBG;
	private Texture2D texMenuButton;
 
	//Pause Toggle 
	private bool isPaused = false;
	private bool isPauseBGActive =false;
	
	
	void Awake(){
		Application.targetFrameRate = 60;
	}
	
	void Start () {
		// The reload in death passes through here again, so the new scene starts with no end
		// screen and no pause.
		PlayerPrefs.SetInt("isEndScreen",0);
		PlayerPrefs.SetInt("Pause",0);
		PlayerPrefs.SetInt("iOSButtonDisplay",0);
		PlayerPrefs.Save();
	
		gameOverText.guiText.enabled = false;
		// The font scales with screen width. For example, 1280 * 0.027 = 34.56, which truncates to
		// 34.
		myGUISkin.customStyles[0].fontSize = (int)(Screen.width *0.027f);
		
		
		// death stores 1 before reloading, so a restart begins at zero. A value of 0 carries the
		// saved score forward.
		if (PlayerPrefs.GetInt("selection") == 1){
			PlayerPrefs.SetInt("Score",0);
			PlayerPrefs.Save();
		}
		if (PlayerPrefs.GetInt("selection") == 0){
			PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score"));
			PlayerPrefs.Save();
		}
		// The saved sound choice is kept, and a saved "False" silences this run too.
	
	
		if (PlayerPrefs.GetString("SoundOn") == "False") {
			PlayerPrefs.SetString("SoundOn", "False");
			PlayerPrefs.Save();
			AudioListener.volume = 0;
		}else{
			PlayerPrefs.SetString("SoundOn", "True");
			PlayerPrefs.Save();
		}

	}
	
	void OnTriggerEnter (Collider other) {
	
		// Only these three tags cost a hit point. The name checks below only remove objects.
		if(other.tag == "enemy" || other.tag == "enemybullet" || other.tag == "mirror"){
			hitPoints -= 1;
		
			// The y rotation uses the int overload, so it falls in -180..179.
			Instantiate(explosion, transform.position, Quaternion.Euler(-90, Random.Range(-180, 180), 0));
			audio.PlayOneShot(PlayerHurtSound);
			
			if(hitPoints <= 0){
				// death runs up to its first yield at once, so the collider is off before this
				// method returns, and later contacts can't lower hitPoints further.
				StartCoroutine(displayScore());
				StartCoroutine(death());
				Destroy(other.gameObject);
				
			}
		}
		
		
		// Names must match exactly, including the "(Clone)" suffix that Unity adds to instantiated
		// copies.
		if (other.name == "enemyhomingbomb(Clone)"){
			Destroy(other.gameObject);
		}
		
		if (other.name == "enemyhomingblade(Clone)"){
			Destroy(other.gameObject);
		}
		
		if (other.name == "enemyhomingweak(Clone)"){
			Destroy(other.gameObject);
		}
		
		
		if (other.name == "shipbullet(Clone)"){
			Destroy(other.gameObject);
		}
		
		
		if (other.name == "shipbulletbig(Clone)"){
			Destroy(other.gameObject);
		}
		
		
		if (other.name == "shipbullet aimed(Clone)"){
			Destroy(other.gameObject);
		}
		
		
		if (other.name == "mine1(Clone)"){
			Destroy(other.gameObject);
		}
		
		if (other.name == "mine2(Clone)"){
			Destroy(other.gameObject);
		}
		
		if (other.name == "enemyship(Clone)"){
			Destroy(other.gameObject);
		}
		
		if (other.name == "enemyship2(Clone)"){
			Destroy(other.gameObject);
		}
		
		if (other.name == "enemyship3(Clone)"){
			Destroy(other.gameObject);
		}
		
		if (other.name == "enemyship4(Clone)"){
			Destroy(other.gameObject);
		}
		
		if (other.name == "mirror(Clone)"){
			Destroy(other.gameObject);
		}
	} 	
	
	
	/// <summary>
	/// These flags are persisted by death's final Save after its wait.
	/// </summary>
	IEnumerator displayScore() {
		yield return new WaitForSeconds(0.15f);
		gameOverText.guiText.enabled = true;
		PlayerPrefs.SetInt("isEndScreen",1);
		PlayerPrefs.SetInt("iOSButtonDisplay",1);
				
	}
	
	
	IEnumerator death() {
		PlayerPrefs.Save();
		playercontrols playerControls = (playercontrols) gameObject.GetComponent(typeof(playercontrols));
		weaponsystem weaponSystem = (weaponsystem) gameObject.GetComponent(typeof(weaponsystem));
		GameObject jetengine = GameObject.Find("bluefire");
		
		playerControls.enabled = false;
		weaponSystem.enabled = false;
		jetengine.renderer.enabled = false;
		collider.enabled = false;

			
				// Color is a struct, so the alpha is changed on a copy that is assigned back.
				Color c = renderer.material.color;
				c.a = 0;
				renderer.material.color = c;
		
		
		yield return new WaitForSeconds(3.65f);
		
		PlayerPrefs.SetInt("selection",1);
		PlayerPrefs.SetInt("iOSButtonDisplay",0);
		PlayerPrefs.Save();
		System.GC.Collect();
		// Reloading reruns Start, which resets the flags and zeroes the score because "selection"
		// is now 1.
		Application.LoadLevel(Application.loadedLevelName);
		
					
				
	}
	
	
	
	void OnGUI()
	{
		
			
					
			
			if(PlayerPrefs.GetInt("Pause") == 1){
			
				gameOverText.guiText.enabled = false;
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.width), pauseBG);
				
				// Each branch sets both the stored preference and AudioListener.volume, so Start
				// restores the same choice after a reload.
				if (PlayerPrefs.GetString("SoundOn") == "True") {
					if(GUI.Button(new Rect((Screen.width*0.11f),(Screen.width*0.475f), (Screen.width*0.35f), (Screen.width*0.09f)), texMenuButton)) {
						PlayerPrefs.SetString("SoundOn","False");
						PlayerPrefs.Save();
						AudioListener.volume = 0;
					}
					GUI.Label(new Rect((Screen.width*0.2f),(Screen.width*0.5f), (Screen.width*0.25f), (Screen.width*0.15f)), "DISABLE SOUND", myGUISkin.customStyles[0]);
				} else {
				  if(GUI.Button(new Rect((Screen.width*0.11f),(Screen.width*0.475f), (Screen.width*0.35f), (Screen.width*0.09f)), texMenuButton)) {
						PlayerPrefs.SetString("SoundOn","True");
						PlayerPrefs.Save();
						AudioListener.volume = 1;
						
					}
					GUI.Label(new Rect((Screen.width*0.2f),(Screen.width*0.5f), (Screen.width*0.25f), (Screen.width*0.15f)), "ENABLE SOUND", myGUISkin.customStyles[0]);
				}
				
				
				
		    	
				// Setting isPauseBGActive makes the end of OnGUI cover the screen with pauseBG
				// until the menu scene loads. The handler also clears Pause and sets
				// Time.timeScale to 1.
				if(GUI.Button(new Rect((Screen.width*0.51f),(Screen.width*0.475f), (Screen.width*0.35f), (Screen.width*0.09f)), texMenuButton)) {
					isPauseBGActive = true;
					Resources.UnloadUnusedAssets();
					PlayerPrefs.SetInt("Pause",0);
					PlayerPrefs.Save();
					Application.LoadLevel("menu");
				    Time.timeScale = 1;
		   	 	}			
				
				GUI.Label(new Rect((Screen.width*0.6f),(Screen.width*0.5f), (Screen.width*0.25f), (Screen.width*0.15f)), "MAIN MENU", myGUISkin.customStyles[0]);
					    
			    
				GUI.Label(new Rect((Screen.width*0.3f),(Screen.width*0.05f), (Screen.width*0.5f), (Screen.width*0.15f)), "PAUSED :: HIT BACK TO RESUME", myGUISkin.customStyles[0]);
				
			
			}
		
		
		GUI.Label(new Rect((Screen.width*0.73f),(Screen.width*0.008f), 20, 20), "Score: " + PlayerPrefs.GetInt("Score"), myGUISkin.customStyles[0]);

		// Icons sit 0.07 screen widths apart. At 1280 pixels wide they start at x = 12.8, 102.4
		// and 192.
		if(hitPoints == 3){
			GUI.DrawTexture(new Rect((Screen.width*0.01f),(Screen.width*0.004f), (Screen.width*0.075f), (Screen.width*0.025f)), texHitPoints);
			GUI.DrawTexture(new Rect((Screen.width*0.08f),(Screen.width*0.004f), (Screen.width*0.075f), (Screen.width*0.025f)), texHitPoints);
			GUI.DrawTexture(new Rect((Screen.width*0.15f),(Screen.width*0.004f), (Screen.width*0.075f), (Screen.width*0.025f)), texHitPoints);
			
		}else if(hitPoints == 2){
			GUI.DrawTexture(new Rect((Screen.width*0.01f),(Screen.width*0.004f), (Screen.width*0.075f), (Screen.width*0.025f)), texHitPoints);
			GUI.DrawTexture(new Rect((Screen.width*0.08f),(Screen.width*0.004f), (Screen.width*0.075f), (Screen.width*0.025f)), texHitPoints);
			
		}else if(hitPoints == 1){
			GUI.DrawTexture(new Rect((Screen.width*0.01f),(Screen.width*0.004f), (Screen.width*0.075f), (Screen.width*0.025f)), texHitPoints);
		
		}
		
		if(isPauseBGActive == true){
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), pauseBG);
		}
		
	}
}
