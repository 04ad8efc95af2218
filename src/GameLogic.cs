/*
 * Reacts to particle hits on this object: a particle from an object tagged "fire" makes the Canvas
 * object run its Fail handler.
 */
using UnityEngine;

public class GameLogic : MonoBehaviour {
   
    public GameObject Canvas;
    bool run = false;
    bool run2 = false;
    private Positions pos;
    public GameObject Fail,Complete;

    int FireAlongX_Min;
    int FireAlongX_Max;
    int FireAlongZ_Min;
    int FireAlongZ_Max;

    private enum Positions
    {
        MinX=0,
        MaxX=1,
        MinZ=2,
        MaxZ=3
    }

    private readonly object locker = new object();

    private void OnTriggerEnter(Collider col)
    {
    }

    private void OnParticleCollision(GameObject other)
    {
        if (other.gameObject.tag == "fire")
        {
            // SendMessage calls Fail on each script on the Canvas object that defines a method
            // with that name.
            Canvas.gameObject.SendMessage("Fail");
        }
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
