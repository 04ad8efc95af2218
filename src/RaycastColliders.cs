/*
 * Casts a 10-unit ray forward every physics step. Each time it hits a "finish"-tagged object, it
 * counts a pass and, once the level's required count is reached, sends "Complete" to the "canvas"
 * object. A latch ignores further hits until the Delay coroutine clears it 5 seconds later. On
 * levels 3 to 10 the finish-pole renderers start hidden, and Delay shows them again once count
 * reaches one less than the level number. The static count and exit are reset each time a level
 * starts.
 */
using UnityEngine;
using System.Collections;


public class RaycastColliders : MonoBehaviour {

	public static int exit;
	private Rigidbody rb;
	private bool collision;
	public static int count;
	public Renderer[] FinishPoles;
	public GameObject complete;

	RaycastHit hit;
	
	void Start () {
		rb = GetComponent<Rigidbody>();
		exit = 0;	//Set to 0 at the start of each level
		collision = false;
		// Resetting the time scale undoes any freeze left by a level-clear screen that set it to
		// 0.
		Time.timeScale = 1;
		count = 0;
		if (Menu.count == 3 || Menu.count == 4 || Menu.count == 5 || Menu.count == 6 || Menu.count == 7 || Menu.count == 8
		    || Menu.count == 9 || Menu.count == 10) 
		{
			foreach (Renderer rend in FinishPoles) 
			{
				rend.enabled  = false;
			}
		}
	}

	IEnumerator Delay()
	{
		yield return new WaitForSeconds (5); 
		collision = false;
		// Level n shows the poles when count equals n − 1; for example, on level 5 they appear
		// after the fourth pass.
		if (Menu.count == 3) 
		{
			if (count == 2)
			{
				foreach (Renderer rend in FinishPoles) 
				{
					rend.enabled  = true;
				}
			}
		} 
		else if (Menu.count == 4) 
		{
			if (count == 3)
			{
				foreach (Renderer rend in FinishPoles) 
				{
					rend.enabled  = true;
				}
			}
		} 
		else if (Menu.count == 5)
		{
			if (count == 4) 
			{
				foreach (Renderer rend in FinishPoles) 
				{
					rend.enabled  = true;
				}
			}
		} 
		else if (Menu.count == 6) 
		{
			if (count == 5)
			{
				foreach (Renderer rend in FinishPoles) 
				{
					rend.enabled  = true;
				}
			}
		} 
		else if (Menu.count == 7) 
		{
			if (count == 6)
			{
				foreach (Renderer rend in FinishPoles) 
				{
					rend.enabled  = true;
				}
			}
		} 
		else if (Menu.count == 8) 
		{
			if (count == 7)
			{
				foreach (Renderer rend in FinishPoles) 
				{
					rend.enabled  = true;
				}
			}
		} 
		else if (Menu.count == 9)
		{
			if (count == 8) 
			{
				foreach (Renderer rend in FinishPoles) 
				{
					rend.enabled  = true;
				}
			}
		} 
		else if (Menu.count == 10)
		{
			if (count == 9) 
			{
				foreach (Renderer rend in FinishPoles) 
				{
					rend.enabled  = true;
				}
			}
		}
	}
	
	void LateUpdate () {
		
	}
	void FixedUpdate () {
		
		// The ×10 scaling only affects the debug line; the cast's reach is set by the 10f distance
		// argument.
		Vector3 fwd = transform.TransformDirection (Vector3.forward) * 10f;
		Debug.DrawRay (transform.position, fwd, Color.magenta);
		
		// The raycast runs before the latch check, so hit is refreshed every step even while the
		// latch is set.
		if (Physics.Raycast (transform.position, fwd, out hit, 10f) && collision == false) 
		{
			
			if(hit.transform.tag=="finish") 
			{
				// Latching first keeps the same pole, still under the ray on later steps, from
				// being counted again.
				collision = true;
				// Required passes per level: levels 1 and 2 need 1, level 3 needs 2, 4 and 5 need
				// 3, 6 and 7 need 4, 8 needs 5, 9 needs 6 and 10 needs 7.
				if (Menu.count == 1)
				{
					GameObject.FindWithTag ("canvas").SendMessage("Complete");	
				}
				else if (Menu.count == 2) 
				{
					GameObject.FindWithTag ("canvas").SendMessage("Complete");
				}
				else if (Menu.count == 3) 
				{
					count++;
					if (count == 2)
					{
						GameObject.FindWithTag ("canvas").SendMessage ("Complete");
					}
				}
				else if (Menu.count == 4)
				{
					count++;
					if (count == 3)
					{
						GameObject.FindWithTag ("canvas").SendMessage ("Complete");
					}
				}
				else if (Menu.count == 5)
				{
					count++;
					if (count == 3)
					{
						GameObject.FindWithTag ("canvas").SendMessage ("Complete");
					}
				}
				else if (Menu.count == 6)
				{
					count++;
					if (count == 4)
					{
						GameObject.FindWithTag ("canvas").SendMessage ("Complete");
					}
				}
				else if (Menu.count == 7)
				{
					count++;
					if (count == 4)
					{
						GameObject.FindWithTag ("canvas").SendMessage ("Complete");
					}
				}
				else if (Menu.count == 8)
				{
					count++;
					if (count == 5)
					{
						GameObject.FindWithTag ("canvas").SendMessage ("Complete");
					}
				}
				else if (Menu.count == 9)
				{
					count++;
					if (count == 6)
					{
						GameObject.FindWithTag ("canvas").SendMessage ("Complete");
					}
				}
				else if (Menu.count == 10)
				{
					count++;
					if (count == 7)
					{
						GameObject.FindWithTag ("canvas").SendMessage ("Complete");
					}
				}
				
				// Runs after every counted hit, including levels 1 and 2, and unlocks the latch
				// after 5 seconds.
				StartCoroutine(Delay());
			}
		}
		else 
		{
			
		}
	}	
}
