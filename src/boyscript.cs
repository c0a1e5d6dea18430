/*
 * Models a character with 600 Life that, once hit or activated through solderActive, drains 2
 * player health every 20 frames while Life stays above 300. ReceiveDamage subtracts damage from
 * hits not tagged Metal and calls Die at 300 or below; Die removes the character, leaves a ragdoll
 * for six seconds and calls GamePlay's game over.
 */
using UnityEngine;

public class boyscript : MonoBehaviour
{

	public TPSA_PlayerController PController;
	public bool IsDead;
	public Transform SelfTransform;
	public bool SawOrHeardTarget;
	public float Life = 600;
	private int howManyDamages = 0;
	private bool activateScreamAndFollow = false;
	private bool isWounded = false;
	private bool wasWounded = false;
	public GameObject ragdoll;
	private GameObject rag;
	public int i;
	private Transform player;
	public bool isact;
	public static bool isattacking= false;
	public GameObject UIScriptcalling;
	void Start ()
	{
		SelfTransform = transform;
		player = PController.transform;

	}
	
	void Update ()
	{
		if(Life > 300) {
			if(isact)
			{
				i++;
				if(i==20)
				{
					i=0;
					PController.Health-=2;
				}
			}

		}
	}
	
	public void ReceiveDamage (TPSA_Damage dmg)
	{
		if(IsDead)
		{
			return;
		}
		
		// Once Life is at or below 300, any further hit goes straight to Die.
		if(Life > 300)
		{
			isact = true;
			howManyDamages++;
			
			
			//WOUNDED FLAG
			if(dmg.collider != null)
			{
				if (dmg.collider.tag != "Metal" && !isWounded)
				{
					Life -= dmg.Damage;
				}
			}
			
			if(!wasWounded)
			{
				if(Life <= 300)
				{
					isWounded = true;
				}
			}
			
			
			//DIRECTION OF THE PAIN
			Vector3 rot = -dmg.ray.direction;
			rot = SelfTransform.InverseTransformDirection(rot);
			rot += Random.insideUnitSphere * 0.2f;
			rot.y = 0;
			rot = rot.normalized;
			
			float h = rot.z;
			float v = rot.x;
			
			if(howManyDamages == 1 && !SawOrHeardTarget)
			{
				activateScreamAndFollow = true;
			}
			
			//Die
			if(Life <= 300)
			{
				Die ();
			}
			
		}else{
			Die();
		}
	}
	
	public void Die ()
	{
		
		if(!IsDead)
		{
			IsDead = true;
			
			Destroy (gameObject);
			// Destroy takes effect at the end of the frame, so the transform still places the
			// ragdoll.
			rag =  Instantiate(ragdoll,transform.position,transform.rotation) as GameObject;
			UIScriptcalling.GetComponent<GamePlay>().GameOverFunction();
			Destroy(rag,6);
		}
	}
	public void solderActive()
	{
		isact = true;
	}
}
