/*
 * A missile that destroys itself after 1.5 seconds or on its first collision. Each physics step it
 * picks the nearest "Bike"-tagged object and moves toward it at 20 units per second. When
 * disabled, it sets its own static MissileInactive flag, which is separate from MissileAttack's
 * flag.
 */
using UnityEngine;
using System.Collections;

public class MissileAttack2 : MonoBehaviour {
	public float missileVelocity = 10.0f;
    public float turn = 10.0f;
    public Rigidbody homingMissile;
    public float fuseDelay = 0.5f;
    public GameObject missileMod;
		
    Transform target;
    public static bool MissileInactive;

    void Start () 
    {

        MissileInactive = false;
        homingMissile = transform.rigidbody;
        Destroy (gameObject, 1.5f);
    }
	
	
    /// <summary>
    /// Waits fuseDelay seconds, then picks the nearest bike using the same squared-distance search
    /// as FixedUpdate.
    /// </summary>
    IEnumerator Fire() 
    {
        yield return new WaitForSeconds(fuseDelay);
        float distance = Mathf.Infinity;
        GameObject[] Bike = GameObject.FindGameObjectsWithTag("Bike");
		
        foreach(GameObject go in Bike)
        {
            float curDistance = (go.transform.position - transform.position).sqrMagnitude;			
            if(curDistance < distance)
            {
                distance = curDistance;
                target = go.transform;
            }
			
        }
    }
	
    void FixedUpdate ()
    {
        // Target is recomputed every step, so the missile switches to whichever bike is currently
        // closest.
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
	      
	      
        // The Unity null check skips movement while no bike has been found or the last target was
        // destroyed.
        if (target)
            transform.position = Vector3.MoveTowards (transform.position, target.position, 20 * Time.deltaTime);

    }

    void LateUpdate()
    {
		
    }
	
    /// <summary>
    /// The missile is destroyed on contact with anything, whatever the other object's tag.
    /// </summary>
    void OnCollisionEnter (Collision col)
    {
        if(col.gameObject.tag == "Bike")        
        {        
            Destroy (gameObject);            
        }     
        Destroy (gameObject);
    }
    void OnDisable()
    {
        MissileInactive = true;
    } 
}
