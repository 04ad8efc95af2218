/*
 * Copies this object's position into the static pos every physics step, so other scripts can read
 * it.
 */
using UnityEngine;

public class RightCube : MonoBehaviour {

    public static Vector3 pos;
	void Start () 
    {
        
	
	}
	
    void FixedUpdate() 
    {
        pos = transform.position;
    }
}
