/*
 * Holds prefab references for a point, a fuel item and an obstacle array sized nine by default.
 */
using UnityEngine;

public class ObstacleStorage : MonoBehaviour {
	public GameObject point;
	public GameObject fuel;
	
	public GameObject[] obstacles = new GameObject[9];
}
