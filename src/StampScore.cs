/*
 * Record stamp: ActivateStamp shows it and shrinks it each frame toward stampScale, snapping once
 * the x gap is under 0.1. Reset hides it at startScale so it is ready for the next use.
 */
using UnityEngine;

public class StampScore : MonoBehaviour {
	public bool stamp = false;
	public Vector3 stampScale = new Vector3(.75f, .75f, .75f);
	public Vector3 startScale = new Vector3 (2.5f, 2.5f, 2.5f);
	
	void Update () {
		if (stamp == true)
		{
			Vector3 curScale = transform.localScale;
			transform.localScale = Vector3.Lerp(curScale, stampScale, Time.deltaTime/ .1f);
			float scaleDist = curScale.x - stampScale.x;
			if (scaleDist < 0f)
			{
				scaleDist = -scaleDist;
			}
			if (scaleDist < .1f)
			{
				stamp = false;
				transform.localScale = stampScale;
			}
		}
	}
	
	public void ActivateStamp()
	{
		renderer.enabled = true;
		stamp = true;
	}
	
	public void Reset()
	{
		transform.localScale = startScale;
		renderer.enabled = false;
	}
}
