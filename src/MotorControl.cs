using UnityEngine;

/// <summary>
/// The bike's control behaviour; Gameplay_Menu2 turns it off when a level ends.
/// </summary>
public class MotorControl : MonoBehaviour
{
}
