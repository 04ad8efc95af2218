/*
 * When anything enters this object's trigger, freezes game time, clears the shared pauseButton
 * flag and shows a level-clear panel. The panel has three buttons that restore normal time and
 * load scene 3, 4 or 2.
 */
using UnityEngine;

public class level_A : MonoBehaviour
{
    public GUISkin GUISkin;
    public Texture2D LevelClear;
    public bool ifTriger = false;
    /// <summary>
    /// Static and shared: level_b, level_C, level_D and level_E set it true in Start and false on
    /// their triggers too.
    /// </summary>
    public static bool pauseButton;



	void Start ()
	{
        pauseButton = true;
	}
	void Update ()
	{
		
	}

    void OnTriggerEnter(Collider other)
    {
        
        pauseButton = false;
        ifTriger = true;
        // A time scale of 0 stops physics and time-based movement, but OnGUI keeps running, so the
        // buttons still respond.
        Time.timeScale = 0;
    }

    void OnGUI()
    {
        if (ifTriger == true)
        {
            
                GUI.DrawTexture(new Rect(Screen.width * 0.3f, Screen.height * 0.15f, Screen.width * 0.40f, Screen.height * 0.5f), LevelClear);
            // The three buttons use custom styles 0, 1 and 2 of the assigned skin, so those
            // entries must exist.
            if (GUI.Button(new Rect(Screen.width * 0.425f,Screen.height * 0.27f,Screen.width * 0.15f,Screen.height * 0.125f),"",GUISkin.customStyles[0]))
            {
                // The time scale carries over to the next scene, so it is restored before loading.
                Time.timeScale = 1;
                Application.LoadLevel(3);
            }
            if (GUI.Button(new Rect(Screen.width * 0.425f, Screen.height * 0.39f, Screen.width * 0.15f, Screen.height * 0.125f), "", GUISkin.customStyles[1]))
            {
                Time.timeScale = 1;
                Application.LoadLevel(4);
            }
            if (GUI.Button(new Rect(Screen.width * 0.425f, Screen.height * 0.51f, Screen.width * 0.15f, Screen.height * 0.125f), "", GUISkin.customStyles[2]))
            {
                Time.timeScale = 1;
                Application.LoadLevel(2);
            }
        }
    }

}
