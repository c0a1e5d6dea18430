/*
 * Spins the object about its local up axis at twenty degrees per second.
 */
using UnityEngine;

public class rotate : MonoBehaviour {

	void Start () {
	}
	
	void Update ()
	{
		transform.Rotate (Vector3.up * Time.deltaTime * 20);
	}
}
