/*
 * Drives an enemy that, once hit or activated through solderActive, turns to the player, plays its
 * fire animation and drains player health on a frame counter. ReceiveDamage lowers Life, and Die
 * runs once Life reaches 100 or below, spawning a ragdoll, reporting the kill to GamePlay and
 * destroying the enemy. The static isattacking and shootfire flags are shared by every instance.
 */
using UnityEngine;

public class StandingSoldierBodyScript : MonoBehaviour, SoldirBodyOneShoot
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
	public int i = 0;
	private Transform player;
	public bool isact;
	public AudioClip firesound;
	public  static bool isattacking= false;
	public GameObject UIscriptcallin;
	public GameObject GunFire;
	public GameObject Playerrr;
	public static bool shootfire;
	void Start ()
	{
		shootfire = false;
		SelfTransform = transform;
		player = PController.transform;
		GunFire.SetActive(false);
	}
	
	void Update ()
	{
		if (Life > 100) {
			if(isact)
			{
				i++;
				// The counter advances once per frame, so health falls by 2 every 20 frames, about
				// 6 per second at 60 frames per second.
				if(i==20)
				{
					i=0;
					PController.Health-=2;
					// Health at or below 0 kills the player and triggers game over through
					// GamePlay.
					if(PController.Health<=0)
					{
						Playerrr.GetComponent<TPSA_PlayerController>().Die();
						UIscriptcallin.GetComponent<GamePlay>().GameOverFunction ();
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
		
		// Life starts at 600 and death comes at 100, so two 250-point hits take it to 350, then
		// 100, and Die runs.
		if(Life > 100)
		{
			isact = true;
			howManyDamages++;
			
			
			//WOUNDED FLAG
			if(dmg.collider != null)
			{
				// Hits with no collider, or on a collider tagged Metal, leave Life unchanged.
				if (dmg.collider.tag != "Metal" && !isWounded)
				{
					Life -= dmg.Damage;
				}
			}
			
			if(!wasWounded)
			{
				if(Life <= 100)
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
			if(Life <= 100)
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
			
			rag =  Instantiate(EnemyRagdoll,transform.position,transform.rotation) as GameObject;
			GunFire.SetActive(false);
			UIscriptcallin.GetComponent<GamePlay> ().EnemyesDeadIncrement ();
			Destroy (gameObject);
			Destroy(rag,5);
		}
		
	}
	public void solderActive()
	{
		isact = true;

	}
}
