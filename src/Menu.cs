using UnityEngine;

/// <summary>
/// The menu scene's script (scene 1); the level it picks stays in the static count for the level
/// scenes to read.
/// </summary>
public class Menu : MonoBehaviour
{
    public static int count = 1;
}
