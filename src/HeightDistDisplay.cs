/*
 * Shows distance and altitude on this object's GUIText every frame, measured from the main camera
 * against two marker objects.
 */
using UnityEngine;

public class HeightDistDisplay : MonoBehaviour {

	RaycastHit hit;
	float altura;
	Vector3 initialPosition;
	public GameObject PositionInicial;
	public GameObject PosicionFinal;
	public float distanciaTotal;
	float distanciaTotalReal;
	float distanciaActual;
	float distancia;
	float alturaInicial;
	float alturaActual;
	public float offset = 1840;

	// Use this for initialization
	void Start () {

		initialPosition = PositionInicial.transform.position;
		distanciaTotalReal = Vector3.Distance(PosicionFinal.transform.position, PositionInicial.transform.position);
		alturaInicial = PositionInicial.transform.position.y - PosicionFinal.transform.position.y;

	}

	// Update is called once per frame
	void Update () { 

		distanciaActual = Vector3.Distance(Camera.main.transform.position, PositionInicial.transform.position);
		// The real distance is rescaled so the full marker-to-marker span equals distanciaTotal.
		// With a 500-unit span, distanciaTotal 3000 and the camera 100 units from the start, this
		// gives 600.
		distancia = distanciaActual * distanciaTotal / distanciaTotalReal;

		// If the ray hits nothing, alturaActual keeps its last value, which is 0 before any hit.
		if (Physics.Raycast(Camera.main.transform.position, Vector3.down, out hit)) { 
			alturaActual = hit.point.y - PosicionFinal.transform.position.y;
		}

		altura = alturaActual * 400 / alturaInicial;

		// The distance is floored and padded to four digits, so 600 shows as "0600 m".
		guiText.text = "<b>Distance:</b> " + (Mathf.Floor(distancia)).ToString("0000") + " m"; 
        guiText.text += "   <b>Height:</b> " + Mathf.Ceil(altura + offset) + " m"; 

	}
}
