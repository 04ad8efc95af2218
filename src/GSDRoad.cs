/*
 * Switches itself off on its first Start, which runs in edit mode as well as in play mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GSDRoad : MonoBehaviour
{
		private void Start ()
		{
				enabled = false;
		}
}
