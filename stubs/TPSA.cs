// Stand-in for the shooter kit (TPSA_): the player's controller, and the damage that the kit's weapon
// hands to a target's ReceiveDamage.
using UnityEngine;

public class TPSA_PlayerController : MonoBehaviour
{
	public float Health = 100;

	// Ends the player's control.
	public void Die () => enabled = false;
}

public class TPSA_Damage
{
	public float Damage;
	public Collider collider;
	public Ray ray;
}
