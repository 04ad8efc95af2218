/*
 * Launches a missile prefab from this object's position after a delay set by the level, then plays
 * the launch sound. Each frame it watches MissileAttack.MissileInactive; when the flag is set, it
 * plays the blast sound, clears the flag and schedules the next launch after the same delay.
 */
using UnityEngine;
using System.Collections;

public class MissileLauncher : MonoBehaviour
{
		public AudioClip launchSound;
		public AudioClip blastSound;
		private AudioSource sound;
		
		public Transform target;
		public Rigidbody missile;
		float LaunchDelay;
		
		void Start()
		{
			// The delay falls from 10 seconds on level 1 to 2.5 on level 10; any other level
			// leaves it at 0, so the launch happens after the first yield.
			if (Menu.count == 1) 
			{
				LaunchDelay = 10f;
			} 
			else if (Menu.count == 2) 
			{
				LaunchDelay = 9f;
			} 
			else if (Menu.count == 3) 
			{
				LaunchDelay = 8f;
			} 
			else if (Menu.count == 4) 
			{
				LaunchDelay = 7f;
			}
			else if (Menu.count == 5) 
			{
				LaunchDelay = 6f;
			}
			else if (Menu.count == 6) 
			{
				LaunchDelay = 5f;
			}
			else if (Menu.count == 7) 
			{
				LaunchDelay = 4f;
			}
			else if (Menu.count == 8) 
			{
				LaunchDelay = 3.5f;
			}
			else if (Menu.count == 9) 
			{
				LaunchDelay = 3f;
			}
			else if (Menu.count == 10) 
			{
				LaunchDelay = 2.5f;
			}
			StartCoroutine (delay());
			// The coroutine yields before it uses sound, so fetching the AudioSource after
			// StartCoroutine still happens before it is needed.
			sound = GetComponent<AudioSource>();
		}
		
		IEnumerator delay()
		{
			yield return new WaitForSeconds (LaunchDelay);
			Instantiate (missile,gameObject.transform.position, gameObject.transform.rotation);
			sound.clip = launchSound;
			sound.volume = 0.3f;
			sound.pitch = 1.0f;
			sound.Play ();
		}
		
		void Update()
		{
			
			
			if (MissileAttack.MissileInactive) 
			{
				sound.clip = blastSound;
				sound.volume = 1.0f;
				sound.pitch = 1.0f;
				sound.Play ();
				// The flag is cleared at once so the blast and the relaunch happen only once per
				// disabled missile.
				MissileAttack.MissileInactive = false;
				StartCoroutine (delay ());
						
			}	
		}	
			
}
