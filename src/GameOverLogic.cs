/*
 * Ends the game when a particle from an object tagged "Bike" hits this object: a coroutine freezes
 * time and shows the Fail panel.
 */
using UnityEngine;
using System.Collections;

public class GameOverLogic : MonoBehaviour {

    public GameObject Fail;

	// Use this for initialization
	void Start () {
	 
	}
	
	// Update is called once per frame
	void Update () {
	}

    private void OnParticleCollision(GameObject other)
    {
        Debug.Log("Collision");
        if (other.gameObject.tag == "Bike")
        {
            StartCoroutine(FailDelay());          
        }
    }

    IEnumerator FailDelay()
    {
        yield return new WaitForSeconds(0f);
        Time.timeScale = 0;
        Fail.SetActive(true);
    }
}
