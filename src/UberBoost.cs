/*!
 *	Uber boost. Really boosts player, and dislodges the 
 * 	nosecone (if already "dead").
 */

using UnityEngine;

public class UberBoost: MonoBehaviour {	
	void OnTriggerEnter (Collider info) {
		var propObj = GameObject.Find ("RocketControl");
		var prop = propObj.GetComponent <Propulsion> ();
		
		prop.UberBoost(transform.up);
		
		// Detects nosecone, loosely.
		if (info.gameObject.layer == 17) {
			info.gameObject.rigidbody.velocity = new Vector3 (info.gameObject.rigidbody.velocity.x, 200, 0);
		}
	}
}
