// Stand-in for the EasyRoads3D road tool's marker script: only the road settings that
// SurfaceScript reads from the marker it sits under.
using UnityEngine;

public class MarkerScript : MonoBehaviour
{
    public RoadSettings objectScript;
}

public class RoadSettings
{
    public int materialType;
    public float surfaceOpacity;
}
