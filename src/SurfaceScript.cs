/*
 * Gives this surface its own material at start, picked by the parent marker's materialType: 0
 * loads surfaceMaterial and any other value loads surfaceAlphaMaterial. Alpha comes from
 * surfaceOpacity.
 */
using UnityEngine;

public class SurfaceScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		Material surfaceMaterial;
		
		if(transform.parent.GetComponent<MarkerScript>().objectScript.materialType == 0)
		{
			surfaceMaterial = (Material)Instantiate(Resources.Load("surfaceMaterial",typeof(Material)));
		}
		else{
			surfaceMaterial = (Material)Instantiate(Resources.Load("surfaceAlphaMaterial",typeof(Material)));
		}
		
		Color myColor = surfaceMaterial.color;
		myColor.a = transform.parent.GetComponent<MarkerScript>().objectScript.surfaceOpacity;
		surfaceMaterial.color = myColor;
		
		// Because the material is an instantiated copy, the alpha edit stays off the loaded asset.
		GetComponent<Renderer>().sharedMaterial = surfaceMaterial;

	}
}
