/*
 * Steers this object toward a point 5 units above the target each physics step, except while
 * HurdleAvoidance.hill is set. Every 2 seconds a coroutine computes a first-order intercept point
 * from the shooter's and target's positions and velocities, then spawns a Rocket at the shooter.
 * The intercept math is split into two steps: one turns positions and velocities into relative
 * terms, and the other solves for the time at which a shot at constant speed meets the target.
 */
using UnityEngine;
using System.Collections;

public class ProjectileTesting : MonoBehaviour {


	public Transform target;
	private Rigidbody rocketInstance;
	
	public GameObject Fire;
	public Rigidbody Rocket;
	public Transform shooter;
	private float shotSpeed;
	
	// Use this for initialization
	void Start () {
		StartCoroutine (MissileGenerator());
		
	}
	
	// FixedUpdate runs once per physics step
	void FixedUpdate () 
	{
		if (!HurdleAvoidance.hill) 
		{
			Vector3 directionToSphere = (target.position + new Vector3(0, 5, 0)) - transform.position;
			Quaternion lookToSphere = Quaternion.LookRotation (directionToSphere);
			Quaternion currentRot = transform.localRotation;
			
			// A Slerp factor of Time.deltaTime turns the object only a fraction of the way each
			// step, so it curves toward the target instead of snapping.
			transform.localRotation = Quaternion.Slerp (currentRot, lookToSphere, Time.deltaTime);
			// Moves forward 30 units per second plus a sideways shift of 1.5 units every physics
			// step, as BikeFollow does.
			transform.Translate (1.5f, 0.0f, 30f * Time.deltaTime);
		}
	}

	public static Vector3 FirstOrderIntercept(Vector3 shooterPosition, Vector3 shooterVelocity, float shotSpeed, Vector3 targetPosition, Vector3 targetVelocity)
	{
		
		// Working in the shooter's frame reduces the problem to a stationary shooter and a target
		// moving at the relative velocity.
		Vector3 targetRelativePosition = targetPosition - shooterPosition;
		Vector3 targetRelativeVelocity = targetVelocity - shooterVelocity;
		float t = FirstOrderInterceptTime
			(
				shotSpeed,
				targetRelativePosition,
				targetRelativeVelocity
				);
		// The aim point is where the target will be after t seconds at its relative velocity; a t
		// of 0 means aim at the target's current position.
		return targetPosition + t*(targetRelativeVelocity);
	}
	
	/// <summary>
	/// Solves |P + V·t| = shotSpeed·t as the quadratic (V·V − s²)t² + 2(V·P)t + P·P = 0. For
	/// example, with P = (10,0,0), V = (0,3,0) and s = 5, a = −16, b = 0, c = 100 and the
	/// determinant is 6400. That gives t1 = −2.5 and t2 = 2.5, so the method returns 2.5, when the
	/// target is 12.5 units away, exactly 5 × 2.5.
	/// </summary>
	public static float FirstOrderInterceptTime(float shotSpeed, Vector3 targetRelativePosition, Vector3 targetRelativeVelocity)
	{
		float velocitySquared = targetRelativeVelocity.sqrMagnitude;
		// A target with almost no relative motion is hit by aiming straight at it, so the time is
		// 0.
		if(velocitySquared < 0.001f)
			return 0f;
		
		float a = velocitySquared - shotSpeed*shotSpeed;
		
		//handle similar velocities
		if (Mathf.Abs(a) < 0.001f)
		{
			// When a is close to 0 the quadratic becomes linear, b·t + c = 0, so t = −c/b; this is
			// positive only when the target is closing in (V·P < 0).
			float t = -targetRelativePosition.sqrMagnitude/
				(
					2f*Vector3.Dot
					(
						targetRelativeVelocity,
						targetRelativePosition
						)
					);
			return Mathf.Max(t, 0f); //don't shoot back in time
		}
		
		float b = 2f*Vector3.Dot
			(
				targetRelativeVelocity, 
				targetRelativePosition
				);
		float c = targetRelativePosition.sqrMagnitude;  
		float determinant = b*b - 4f*a*c;
		
		if (determinant > 0f)
		{ //determinant > 0; two intercept paths (most common)
			float t1 = (-b + Mathf.Sqrt(determinant))/(2f*a);
			float t2 = (-b - Mathf.Sqrt(determinant))/(2f*a); 
			// The smallest positive root is the earliest possible hit; negative roots are hits in
			// the past.
			if(t1 > 0f)
			{
				if(t2 > 0f) return Mathf.Min(t1, t2);
				else return t1;
			}
			return Mathf.Max(t2, 0f);   
		}
		else if (determinant < 0f) //determinant < 0; no intercept path
			return 0f;
		else //determinant = 0; one intercept path, pretty much never happens
			return Mathf.Max(-b/(2f*a), 0f);  
	}
	
	IEnumerator MissileGenerator()
	{
		
		yield return new WaitForSeconds(2);              
		
		Vector3 shooterPosition = shooter.transform.position;
		Vector3 targetPosition = target.transform.position;
		// Objects without a Rigidbody count as stationary.
		Vector3 shooterVelocity = (shooter.rigidbody)?shooter.rigidbody.velocity: Vector3.zero;
		Vector3 targetVelocity = (target.rigidbody)?target.rigidbody.velocity: Vector3.zero;
		Vector3 interceptPoint = FirstOrderIntercept(shooterPosition, shooterVelocity, shotSpeed, targetPosition, targetVelocity);
		rocketInstance = Instantiate(Rocket, shooter.transform.position, shooter.transform.rotation) as Rigidbody;
		// Each run starts the next one after its own wait, so rockets spawn every 2 seconds for as
		// long as this object lives.
		StartCoroutine (MissileGenerator());
		
	}
}
