/*
 * Shows an altitude on this object's GUIText, found from a downward ray cast from the main camera.
 */
using UnityEngine;

public class HeightDisplay : MonoBehaviour {

	RaycastHit hit;
	float altura;
	public GameObject PosicionInicial;
	public GameObject PosicionFinal;
	float alturaInicial;
	float alturaActual;
	public float offset = 1840;

	// Use this for initialization
	void Start () {

		alturaInicial = PosicionInicial.transform.position.y - PosicionFinal.transform.position.y;

	}
	
	// Update is called once per frame
	void Update () { 

		if (Physics.Raycast(Camera.main.transform.position, Vector3.down, out hit)) { 
			alturaActual = hit.point.y - PosicionFinal.transform.position.y;
		}

		// PosicionInicial maps to 400 and PosicionFinal to 0. Halfway between them gives Ceil(200
		// + 1840) = 2040 m.
		altura = alturaActual * 400 / alturaInicial;

		guiText.text = Mathf.Ceil(altura + offset) + " m";

	}
}
