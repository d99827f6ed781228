/*
 * Makes an object throb between minScale and maxScale while pulse is set; once pulse is cleared,
 * it shrinks the object to nothing and disables itself.
 */
using UnityEngine;

public class Pulse : MonoBehaviour
{
	public int pulseNum = 0;
	public bool pulse = true;
	public float pulseSpeed = 0.2f;
	public float minScale = 0.05f;
	public float maxScale = 0.3f;
	public Vector3 setScale = new Vector3(0.35f,0.35f,0.35f);

	void LateUpdate ()
	{
		if(pulse == true)
		{
			Vector3 curScale = transform.localScale;
			// Each frame covers deltaTime/pulseSpeed of the gap, about 8% at 60 fps with 0.2; the
			// target lies 0.025 past the limit, so the eased scale actually crosses the limit and
			// flips direction.
			transform.localScale = Vector3.Lerp(curScale,setScale,Time.deltaTime / pulseSpeed);
			
			if(transform.localScale.x < minScale)
			{
				// pulseNum counts bounces off the lower limit.
				pulseNum++;
				transform.localScale = new Vector3(minScale,minScale,minScale);
				ScaleUp();
			}
			if(transform.localScale.x > maxScale)
			{
				transform.localScale = new Vector3(maxScale,maxScale,maxScale);
				ScaleDown();
			}
		}
		else
		{
			Vector3 curScale = transform.localScale;
			transform.localScale = Vector3.Slerp(curScale,Vector3.zero,Time.deltaTime / pulseSpeed);
			if(transform.localScale.x < 0.01f)
			{
				pulseNum = 0;
				transform.localScale = Vector3.zero;
				this.enabled = false;
			}
		}
	}
	
	public void Default()
	{
		this.enabled = false;
		pulse = false;
		transform.localScale = Vector3.zero;
	}
	void ScaleDown()
	{
		float minClamp = minScale - 0.025f;
		setScale = new Vector3(minClamp,minClamp,minClamp);
	}
	void ScaleUp()
	{
		float maxClamp = maxScale + 0.025f;
		setScale = new Vector3(maxClamp,maxClamp,maxClamp);
	}
}
