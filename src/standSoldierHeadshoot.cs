/*
 * Drives an enemy that, once hit or activated through solderActive, faces the player, plays its
 * fire animation and drains player health every 20 frames, ending the game when health reaches 0.
 * ReceiveDamage subtracts damage from hits not tagged Metal and calls Die once Life falls to 300
 * or below. Die destroys the Soldierformoveenable object rather than this one, reports the kill to
 * GamePlay and leaves a ragdoll for five seconds.
 */
using UnityEngine;

public class standSoldierHeadshoot : MonoBehaviour, SoldirBodyOneShoot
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
	public AnimationClip fire;
	public GameObject EnemyRagdoll;
	private GameObject rag;
	public GameObject Soldierformoveenable;
	public int i = 0;
	private Transform player;
	public bool isact;
	public AudioClip firesound;
	public  static bool isattacking= false;
	public GameObject GunFire;
	public GameObject Playerrr;
	public static bool shootfire;
	public GameObject UIScriptcalling;
	void Start ()
	{
		shootfire = false;
		SelfTransform = transform;
		player = PController.transform;
		GunFire.SetActive(false);
	}
	
	void Update ()
	{
		if (Life > 300) {
			if(isact)
			{
				i++;
				// Frame-counted, so the 2-point drain comes every 20 frames regardless of elapsed
				// time.
				if(i==20)
				{
					i=0;
					PController.Health-=2;
					if(PController.Health<=0)
					{
						Playerrr.GetComponent<TPSA_PlayerController>().Die();
						UIScriptcalling.GetComponent<GamePlay>().GameOverFunction();
					}
					GetComponent<AudioSource>().PlayOneShot(firesound);
				}
				transform.LookAt (player.transform);
				gameObject.GetComponent<Animation>().Play (fire.name);
				
				if(GetComponent<Animation>().Play(fire.name))
				{
					isattacking = true;
					GunFire.SetActive(true);
					shootfire = true;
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
		
		// Starting from 600 with death at 300, a single 300-point hit is enough: 600 minus 300 is
		// 300, so Die runs.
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
			Destroy (Soldierformoveenable);
			UIScriptcalling.GetComponent<GamePlay> ().EnemyesDeadIncrement ();
			// Destroy is deferred to the end of the frame, so Soldierformoveenable's transform is
			// still readable for placing the ragdoll.
			rag =  Instantiate(EnemyRagdoll,Soldierformoveenable.transform.position,Soldierformoveenable.transform.rotation) as GameObject;
			Destroy(rag,5);
		}
		
	}
	public void solderActive()
	{
		isact = true;
	}
}
