/*
 * Turns a mouse click or a new touch into a raycast from Cam and records the first object hit
 * within 1000 units. After a hit, Selected blocks further input for about one second and then
 * clears. All input is ignored while the level loader is loading.
 */
using UnityEngine;

public class ButtonPress : MonoBehaviour
{	
	LevelLoader levelLoader;
	public bool Selected = false;
	public string selectedName;
	public GameObject selectedObject;
	public Camera Cam;
	float selectedTime = 1f;
	
	void Awake ()
	{
		levelLoader = GameObject.Find("LevelLoader").GetComponent<LevelLoader>();
	}
	
	void Update ()
	{
		if (levelLoader.Loading == false)
		{
			if (Selected == false)
			{
				if(Input.GetKeyDown(KeyCode.Mouse0))
				{
					FireRay(Input.mousePosition);
				}
				
	            foreach (Touch touch in Input.touches)
	            {
					if (touch.phase == TouchPhase.Began)
	                {
						FireRay(touch.position);
	                }
	            }
			}
		}
		
		if (Selected == true)
		{
			// Clamp01 caps each frame's step at 1, so one very long frame ends the lockout without
			// going far below zero.
			selectedTime -= Mathf.Clamp01(Time.deltaTime/ 1f);
			if (selectedTime < 0f)
			{
				selectedTime = 1f;
				Selected = false;
			}
		}
	}
	
	public void FireRay(Vector2 pos)
	{
		RaycastHit hit;
		Ray ray = Cam.ScreenPointToRay(pos);
		if (Physics.Raycast (ray, out hit, 1000f))
		{
			selectedName = hit.transform.name;
			selectedObject = hit.transform.gameObject;
			Selected = true;
			Debug.Log ("Hit");
		}
	}
}
