/*
 * An empty component: Start and Update do nothing.
 */
using UnityEngine;

public class Shard : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
