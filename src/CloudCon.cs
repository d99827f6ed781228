/*
 * Recycles one randomly chosen fluffy or stormy cloud about once a second, moving it above the
 * camera when it is out of view, while the cloud folder drifts sideways. Recycling runs only below
 * level 12 or while the level menu is open.
 */
using UnityEngine;

public class CloudCon : MonoBehaviour {
	
	private GameObject cam;
	private GameObject cloudFolder;
	private LevelLoader levelLoader;
	
	public GameObject[] fluffyClouds = new GameObject[6];
	public GameObject[] stormyClouds = new GameObject[6];
	public int randCloud;
	public float randScale;
	private float cloudMin = 100;
	
	public float cloudType = 1;
	
	void Awake() {
		//LINK//
		levelLoader = GameObject.Find("LevelLoader").GetComponent<LevelLoader>();
		
		////ASSIGN////
		cam = GameObject.Find("GameCam");
		cloudFolder = GameObject.Find("Clouds");
	}

	
	/// <summary>
	/// The first pick comes after 0.025 s; later picks wait 1 s.
	/// </summary>
	private float cloudPickTime = 0.025f;
	void Update () {
		if(levelLoader.CurrentLevel < 12 || (levelLoader.LevelMenu)) {
			cloudPickTime -= Mathf.Clamp01(Time.deltaTime * 1f);

			if(cloudPickTime < 0) { 
				Randomize();

				// cloudType 1 uses the fluffy set and -1 the stormy set; any other value moves
				// nothing.
				if(cloudType == 1) {
					float camY = cam.transform.position.y;
					float thisCloudY = fluffyClouds[randCloud].transform.position.y;
					
					// Only a cloud more than 100 from the camera's height is moved; one in view
					// stays put and the pick is spent.
					if(thisCloudY < (camY - cloudMin) || thisCloudY > (camY + cloudMin)) {
						float randX = Random.Range(-175, 175);
						// Random.Range with ints excludes the upper bound, so the cloud lands 300
						// to 499 above the camera.
						float randY = Random.Range(300, 500);
						float randZ = Random.Range(100, 340);
						fluffyClouds[randCloud].transform.position = new Vector3 (randX, camY + randY, randZ);
						fluffyClouds[randCloud].transform.localScale = new Vector3 (randScale, randScale, randScale);
					}

				} else if(cloudType == -1) {
					float camY = cam.transform.position.y;
					float thisCloudY = stormyClouds[randCloud].transform.position.y;
					
					if(thisCloudY < (camY - cloudMin) || thisCloudY > (camY + cloudMin)) {
						float randX = Random.Range(-225, 50);
						float randY = Random.Range(300, 500);
						float randZ = Random.Range(175, 340);
						stormyClouds[randCloud].transform.position = new Vector3 (randX, camY + randY, randZ);
						stormyClouds[randCloud].transform.localScale = new Vector3 (randScale, randScale, randScale);
					}
				}
				cloudPickTime = 1; 
			}
		}
	}
	
	void FixedUpdate () {
		float cloudFolderX = cloudFolder.transform.position.x;
		float cloudFolderY = cloudFolder.transform.position.y;
		float cloudFolderZ = cloudFolder.transform.position.z;
		
		// All clouds move with the folder, 0.25 per physics step.
		cloudFolderX += 0.25f;
		
		cloudFolder.transform.position = new Vector3(cloudFolderX, cloudFolderY, cloudFolderZ);
	}
	
	public void Randomize() {
		// An integer draw of 10 to 19 times 0.1 gives a scale of 1.0 to 1.9; the index is 0 to 109
		// scaled and rounded, so 43 becomes 4.3 and then 4.
		randScale = Random.Range (10, 20);
		randScale = randScale * 0.1f;
		
		float randPos = Random.Range (0, 110);
		randPos = randPos * 0.1f;
		
		randCloud = Mathf.RoundToInt(randPos);
	}
	
	public void DisableClouds () {
		cloudFolder.SetActiveRecursively(false);
	}
	
	public void EnableClouds() {
		cloudFolder.SetActiveRecursively(true);
	}
	
	
}
