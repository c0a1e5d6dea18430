/*
 * Each frame casts a ray five units along the object's forward axis and activates the
 * SoldirBodyOneShoot component of any hit collider named Enemy.
 */
using UnityEngine;

public class EnemySightRay : MonoBehaviour {

	private RaycastHit hit;

	void Start () {
	

	}
	
	void Update () {
		Vector3 forward = transform.TransformDirection (Vector3.forward);
				Debug.DrawRay (transform.position, forward, Color.red);
				if (Physics.Raycast (transform.position, forward, out hit, 5)) {
						if (hit.collider.name == "Enemy") {
								hit.collider.gameObject.GetComponent<SoldirBodyOneShoot> ().solderActive ();		
						}
		
				}
	}
}
