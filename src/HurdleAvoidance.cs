using UnityEngine;

/// <summary>
/// While hill is set, the helicopters stop steering after their target.
/// </summary>
public class HurdleAvoidance : MonoBehaviour
{
    public static bool hill;
}
