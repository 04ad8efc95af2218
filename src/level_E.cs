/*
 * On trigger entry, clears level_A.pauseButton and loads scene 1 right away, without freezing
 * time.
 */
using UnityEngine;

public class level_E : MonoBehaviour
{

    void Start ()
    {
        level_A.pauseButton = true;
    }
    void Update ()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        level_A.pauseButton = false;
         Application.LoadLevel(1);
    }
}
