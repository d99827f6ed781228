/*
 * Plays a 12-frame sprite-sheet loop by stepping the material's texture offset every 0.05 s.
 */
using UnityEngine;
using System.Collections;

public class PointSprite : MonoBehaviour
{
	public Material point;
	// Use this for initialization
	void Awake () {
		// Must re-align point after re-starting game...
		point.mainTextureOffset = new Vector2(-1.0f,0.75f);
	}
	
	IEnumerator Start () {
		while (true) {
			Vector2 offset = point.mainTextureOffset;
			offset.x += 0.25f;
			if (offset.y <= 0.0f && offset.x >= -0.25f) {
				offset.x = -0.25f;
				offset.y = 0.0f;
			}
			// x runs from -1 to -0.25 in quarter steps; reaching 0 wraps to the next row down, and
			// leaving row 0.25 restarts at (-1, 0.75).
			if (offset.x > -0.25f) {
				offset.x = -1.0f;
				offset.y -= 0.25f;
				if (offset.y <= 0.0f) {
					offset.x = -1.0f;
					offset.y = 0.75f;
				}
			}
			point.mainTextureOffset = offset;
			yield return new WaitForSeconds(0.05f);
		}
	}
}
