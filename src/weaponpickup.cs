/*
 * Moves the pickup leftward at a fixed speed and removes it past x = -12.
 */
using UnityEngine;

[System.Serializable]
public class weaponpickup : MonoBehaviour {
	
	
	void Start () {
	
	}
	
	void Update () {
		
		// The y and z velocity are kept, and x is forced to -5 every frame.
		Vector3 velocity = rigidbody.velocity;
		velocity.x = -5f;
		rigidbody.velocity = velocity;
		
		if(transform.position.x < -12){
			Destroy(gameObject);
			
		}
			

	}
}
