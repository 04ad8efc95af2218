/*
 * Works like level_A: any object entering the trigger freezes time, clears level_A.pauseButton and
 * shows the level-clear panel. Its buttons restore normal time and load scene 5, 6 or 2.
 */
using UnityEngine;

public class level_C : MonoBehaviour
{
    public GUISkin GUISkin;
    public Texture2D LevelClear;
    public bool ifTriger;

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
        // With time stopped, OnGUI still runs, so the panel's buttons remain usable.
        Time.timeScale = 0;
        ifTriger = true;
    }

    void OnGUI()
    {
        if (ifTriger == true)
        {

            GUI.DrawTexture(new Rect(Screen.width * 0.3f, Screen.height * 0.15f, Screen.width * 0.40f, Screen.height * 0.5f), LevelClear);
            if (GUI.Button(new Rect(Screen.width * 0.425f, Screen.height * 0.27f, Screen.width * 0.15f, Screen.height * 0.125f), "", GUISkin.customStyles[0]))
            {
                // The time scale carries over to the next scene, so it is set back to 1 before
                // each load.
                Time.timeScale = 1;
                Application.LoadLevel(5);
            }
            if (GUI.Button(new Rect(Screen.width * 0.425f, Screen.height * 0.39f, Screen.width * 0.15f, Screen.height * 0.125f), "", GUISkin.customStyles[1]))
            {
                Time.timeScale = 1;
                Application.LoadLevel(6);
            }
            if (GUI.Button(new Rect(Screen.width * 0.425f, Screen.height * 0.51f, Screen.width * 0.15f, Screen.height * 0.125f), "", GUISkin.customStyles[2]))
            {
                Time.timeScale = 1;
                Application.LoadLevel(2);
            }
        }
    }
}
