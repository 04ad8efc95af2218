/*
 * Removes any Rigidbody on the same object as soon as it wakes, so the object has no physics body.
 */
using UnityEngine;


public class GSDRigidBody : MonoBehaviour
{
		private Rigidbody RB;
		public float MinCollVelocity = 2f;
		private void Awake ()
		{
				RB = transform.GetComponent<Rigidbody> ();
				if (RB != null) {
						DestroyImmediate (RB);
				}
		}
}
