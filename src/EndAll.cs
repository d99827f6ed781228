/*
 * Empty behaviour: its start and frame hooks do nothing.
 */
using UnityEngine;

public class EndAll : MonoBehaviour {

	void Start () {
	}
	
	void Update () {
	
	}
}
