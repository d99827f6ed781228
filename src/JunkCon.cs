/*
 * Every 10 s, the first time after 2 s, moves any junk piece more than 150 below or 250 above the
 * camera to a random spot above it; each piece spins at its own rate and the folder drifts
 * sideways.
 */
using UnityEngine;

public class JunkCon : MonoBehaviour {
	
	public GameObject cam;
	public GameObject junkFolder;
	public GameObject[] storedJunk = new GameObject[39];
	public float[] randSpin = new float[39];
	private float setJunk = 2;
	
	void Awake () {
		for (int i = 0; i < storedJunk.GetLength(0); i++) {
			// An integer -10 to 9 times 0.1 gives -1.0 to 0.9 degrees of spin per physics step.
			randSpin[i] = Random.Range (-10, 10);
			randSpin[i] = randSpin[i] * 0.1f;
		}
	}
	
	void Update() {
		setJunk -= Mathf.Clamp01(Time.deltaTime / 1.0f);
		if(setJunk < 0) {
			float camY = cam.transform.position.y;
			for (int i = 0; i < storedJunk.GetLength(0); i++) {
				if(storedJunk[i].transform.position.y < (camY - 150) || storedJunk[i].transform.position.y > (camY + 250)) {
					float randX = Random.Range(-200, 200);
					// New heights run 200 to 799 above the camera; any above 250 count as out of
					// range again at the next check unless the camera has climbed.
					float randY = Random.Range(200, 800);
					float randZ = Random.Range(150, 350);
					storedJunk[i].transform.position = new Vector3(randX, camY + randY, randZ);
				}
			}
			setJunk = 10;
		}
	}
	
	void FixedUpdate() {
		for (int i = 0; i < storedJunk.GetLength(0); i++) {
			float thisSpin = storedJunk[i].transform.eulerAngles.z;
			thisSpin += randSpin[i];
			storedJunk[i].transform.eulerAngles = new Vector3(0, 0, thisSpin);
		}
		
		float junkFolderX = junkFolder.transform.position.x;
		float junkFolderY = junkFolder.transform.position.y;
		float junkFolderZ = junkFolder.transform.position.z;
		
		junkFolderX += 0.2f;
		
		junkFolder.transform.position = new Vector3(junkFolderX, junkFolderY, junkFolderZ);
	}
	
	public void DisableSpaceJunk () {
		junkFolder.SetActiveRecursively(false);
	}
	
	public void EnableSpaceJunk() {
		junkFolder.SetActiveRecursively(true);
	}
}
