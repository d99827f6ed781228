/*
 * Plays the fuel material as a sprite sheet, stepping its texture offset every 0.05 seconds.
 */
using UnityEngine;
using System.Collections;

public class FuelSprite : MonoBehaviour {
	public Material fuel;
	
	void Awake () {
		fuel.mainTextureOffset = new Vector2 (-1, 0.75F);
	}
	
	IEnumerator Start () {
		while (true) {
			Vector2 offset = fuel.mainTextureOffset;
			offset.x += 0.25F;
			
			if ((offset.y <= 0) && (offset.x >= -0.25F)) {
				offset.x = -0.25F;
				offset.y = 0;
			}
			
			// Past -0.25, x wraps to -1 and y drops a row; rows 0.75, 0.5 and 0.25 give twelve
			// frames before the cycle restarts.
			if (offset.x > -0.25F) {
				offset.x = -1;
				offset.y -= 0.25F;
				
				if (offset.y <= 0) {
					offset.x = -1;
					offset.y = 0.75F;
				}
			}
			
			fuel.mainTextureOffset = offset;
			
			yield return new WaitForSeconds (0.05F);
		}
	}
}
