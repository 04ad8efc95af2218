/*
 * Sets up a level and handles its end, pause and navigation buttons. Start picks one of two
 * layouts from the static Menu.count. Fail, Complete, Pause and Resume freeze or resume play
 * through Time.timeScale and the audio. Home, Restart and Next each set timeScale and listener
 * volume back to 1 before loading a scene, because both values are global and carry over into the
 * loaded scene.
 */
using UnityEngine;

public class Gameplay_Menu2 : MonoBehaviour {

    public GameObject[] Traffic,HeliList,Bike1,Bike2;
    public AudioSource[] GameMusic;
    public GameObject LevelComplete, LevelFailed, PauseMenu;
    public static bool toggle,isAccelerated,view;
    public GameObject PauseBtn;
    public MotorControl[] BikeGui;
    public GameObject Barrier;

	// Use this for initialization
	void Start () {

        // Counts 2, 6 and 10 show the first traffic, helicopter and bike set, and 4 and 8 show the
        // second; any other count leaves both sets as the scene had them.
        if (Menu.count == 2 || Menu.count == 6 || Menu.count == 10)
        {
            Traffic[0].SetActive(true);
            Traffic[1].SetActive(false);
            HeliList[0].SetActive(true);
            HeliList[1].SetActive(false);
            Bike2[0].SetActive(false);
            Bike2[1].SetActive(false);
            Bike1[0].SetActive(true);
            Bike1[1].SetActive(true);
        }

        else if (Menu.count == 4 || Menu.count == 8)
        {
            Traffic[0].SetActive(false);
            Traffic[1].SetActive(true);
            HeliList[1].SetActive(true);
            HeliList[0].SetActive(false);
            Bike1[0].SetActive(false);
            Bike1[1].SetActive(false);
            Bike2[0].SetActive(true);
            Bike2[1].SetActive(true);
        }

        // The barrier appears only at count 2.
        if (Menu.count == 2)
        {
            Barrier.SetActive(true);
        }
        else
        {
            Barrier.SetActive(false);
        }

        GameMusic[0].mute = false;
        GameMusic[1].mute = false;

	}

    /// <summary>
    /// Fail and Complete differ only in the panel they show; both mute the music, hide the pause
    /// button and disable both bike controls before freezing time.
    /// </summary>
    public void Fail()
    {
        GameMusic[0].mute = true;
        GameMusic[1].mute = true;
        PauseBtn.SetActive(false);
        BikeGui[0].enabled = false;
        BikeGui[1].enabled = false;        
        Time.timeScale = 0 ;
        LevelFailed.SetActive(true);
    }

    public void Complete()
    {
        GameMusic[0].mute = true;
        GameMusic[1].mute = true;
        PauseBtn.SetActive(false);
        BikeGui[0].enabled = false;
        BikeGui[1].enabled = false;
        Time.timeScale = 0;
        LevelComplete.SetActive(true);
    }

    public void Home()
    {
        AudioListener.volume = 1;
        Time.timeScale = 1;
        Application.LoadLevel(1);
    }

    public void Restart()
    {
        AudioListener.volume = 1;
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);
    }

    public void Pause()
    {
        // Pause mutes through the global listener volume, which Resume sets back to 1.
        AudioListener.volume = 0;
        PauseMenu.SetActive(true);
        Time.timeScale = 0;
    }

    public void Resume()
    {
        Time.timeScale = 1;
        PauseMenu.SetActive(false);
        AudioListener.volume = 1;
    }

    public void Next()
    {
        AudioListener.volume = 1;
        Time.timeScale = 1;
        // Menu.count is static and picks the next layout; scene 2 plays the odd counts and scene 3
        // the even ones.
        Menu.count++;
        Application.LoadLevel(Menu.count % 2 == 1 ? 2 : 3);
    }
}
