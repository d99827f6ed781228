/*
 * Cycles three background pieces around the camera's height, moving whichever leaves range to the
 * opposite end and creeping each piece's depth forward every frame.
 */
using UnityEngine;

public class BackPan : MonoBehaviour {

	public GameObject cam;
	public GameObject[] backPiece = new GameObject[3];

	public int[] zPositions = new int[3];

	void Update () {
		float camY = cam.transform.position.y;
		// At camY 1000 the window is 819 to 1381.
		float minCamY = camY - 181;
		float maxCamY = camY + 381;

		//Front Move
		float backPos_1Y = backPiece[2].transform.position.y;
		// Slot 2 holds the lowest piece; below the window it wraps to slot 0, 379 above the
		// camera.
		if (backPos_1Y < minCamY) {
			GameObject frontPiece = backPiece[2];
			backPiece[2] = backPiece[1];
			backPiece[1] = backPiece[0];
			backPiece[0] = frontPiece;

			float frontY = camY + 379;
			float frontZ = 350;
			backPiece[0].transform.position = new Vector3 (0, frontY, frontZ);
			backPiece[1].transform.position = new Vector3 (0, camY + 200, 375);
			backPiece[2].transform.position = new Vector3 (0, camY, 400);
		}

		//Back Move
		float backPos_3Y = backPiece[0].transform.position.y;
		// Mirror case: a top piece above the window wraps to slot 2, just under the camera.
		if (backPos_3Y > maxCamY) {
			GameObject backFront = backPiece[0];
			backPiece[0] = backPiece[1];
			backPiece[1] = backPiece[2];
			backPiece[2] = backFront;

			float frontY = camY - 179;
			float frontZ = 400;
			backPiece[0].transform.position = new Vector3 (0, backPiece[0].transform.position.y, 350);
			backPiece[1].transform.position = new Vector3 (0, backPiece[1].transform.position.y, 375);
			backPiece[2].transform.position = new Vector3 (0, frontY, frontZ);
		}

		//Move All
		for(int i = 0; i < backPiece.GetLength(0); i++) {
			float camDist = backPiece[i].transform.position.y;
			float zPos = backPiece[i].transform.position.z;
			// Depth rises 0.25 per frame until it passes this slot's zPositions entry.
			if(zPos > zPositions[i]) { 
				zPos = zPositions[i]; 
			} else { 
				backPiece[i].transform.position = new Vector3 (0, camDist, zPos + 0.25f);
			}
		}
	}
}
