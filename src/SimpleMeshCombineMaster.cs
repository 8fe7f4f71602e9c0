/*
 * Holds one inspector flag for lightmap UV generation and has no behaviour.
 */
using UnityEngine;


public class SimpleMeshCombineMaster : MonoBehaviour {

	public bool generateLightmapUV;
}
