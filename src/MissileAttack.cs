/*
 * A missile that lives at most 1.3 seconds and each physics step moves 20 units per second toward
 * BikeFollow.HitPoint, or on level 10 toward the nearest "Bike"-tagged object. On any collision it
 * records its position, raises the static OnExplosion event and destroys itself. Every enabled
 * missile is subscribed to that event, so each one spawns a Fire object at its own recorded point
 * and schedules its Fire objects for removal after 2 seconds. When disabled, it sets the static
 * MissileInactive flag, which MissileLauncher polls to play the blast and launch the next missile.
 */
using UnityEngine;
using System.Collections.Generic;


public class MissileAttack : MonoBehaviour {
	public float missileVelocity = 10.0f;
	public float turn = 10.0f;
	public Rigidbody homingMissile;
	public float fuseDelay = 0.5f;
	public GameObject missileMod;
		
	Transform target;
	/// <summary>
	/// Shared by all instances; MissileLauncher resets it to false after reacting, so each disable
	/// triggers one relaunch.
	/// </summary>
	public static bool MissileInactive;
	public GameObject Fire;
	Vector3 hit;
	bool attack = false;
	private int count = 0;
	List<GameObject> References;


	void Start () 
	{

		MissileInactive = false;
		homingMissile = transform.rigidbody;
	    Destroy(gameObject, 1.3f);
		References = new List<GameObject>();
		attack =  false;
	}
	
	
	void FixedUpdate ()
	{
		    // Squared distances keep the same order as real distances, so the nearest bike is
		    // found without square roots; with no bikes, target keeps its previous value.
		    float distance = Mathf.Infinity;
		    GameObject[] Bike = GameObject.FindGameObjectsWithTag ("Bike");
		
		    foreach (GameObject go in Bike) 
		    {
			    float curDistance = (go.transform.position - transform.position).sqrMagnitude;			
			    if (curDistance < distance) 
			    {
				    distance = curDistance;
				    target = go.transform;
			    }
				
		    }

		    // Only level 10 homes on the nearest bike; other levels fly toward
		    // BikeFollow.HitPoint instead.
		    if (Menu.count != 10) 
				transform.position = Vector3.MoveTowards (transform.position, BikeFollow.HitPoint, 20 * Time.deltaTime);
			else if (target)
				transform.position = Vector3.MoveTowards (transform.position, target.position, 20 * Time.deltaTime);
	}

	public delegate void Explosion ();
	/// <summary>
	/// Static, so raising it runs the handlers of every missile currently subscribed, not only the
	/// one that collided.
	/// </summary>
	public static event Explosion OnExplosion;

	void OnEnable()
	{
		OnExplosion += Explode;
		OnExplosion += FireEnd;
	}
	
	void OnDestroy()
	{
		// Unsubscribing here keeps the static event from calling handlers on destroyed missiles.
		OnExplosion -= Explode;
		OnExplosion -= FireEnd;
	}
	
	  void Explode()
	  {
	  	// Fire objects are kept so FireEnd can schedule their removal.
	  	References.Add (((GameObject)Instantiate (Fire, hit, Quaternion.identity)));	 
	  }

	void FireEnd()
	{
		foreach (GameObject Reference in References) 
		{
		Destroy(Reference.gameObject,2f);
		}
	}

	void OnTriggerEnter (Collider coll)
	{
	}
	
	void OnCollisionEnter (Collision col)
	{
		attack = true;
		if (attack) 
		{
			attack = false;
			// The impact point is stored before raising the event so Explode places the Fire
			// object here.
			hit = transform.position;
			OnExplosion();
			Destroy (gameObject);
		}
	
	}
 
	void OnDisable()
	{
		MissileInactive = true;
	} 
}
