/*
 * Holds a single public string, terrainid, on the GameObject it is attached to.
 */
using UnityEngine;

public class EasyRoads3DTerrainID : MonoBehaviour {

    public string terrainid;
}
