using UnityEngine;

public class TriangleCount : MonoBehaviour {

	public GameObject terreno1;
	public GameObject terreno2;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		MeshFilter filter = null;
		
		// terreno1 is checked first. If neither terrain is active, the label is left as it was.
		if(terreno1.activeSelf)
			filter = terreno1.renderer.GetComponent<MeshFilter>();
		else if(terreno2.activeSelf)
			filter = terreno2.renderer.GetComponent<MeshFilter>();
		
		
		if(filter) {
			// A GUIText on this object is required. The text shows vertices, not triangles.
			guiText.text = "Vertex Count = " + filter.mesh.vertexCount;
			
		}
		
	}
}
