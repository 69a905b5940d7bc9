using UnityEngine;

/// <summary>
/// Shows in a GUIText how far the main camera is from the start object. The value is scaled so the
/// straight start-to-end distance reads as distanciaTotal.
/// </summary>
public class DistanceDisplay : MonoBehaviour
{
    private Vector3 initialPosition;
    public GameObject PositionInicial;
    public GameObject PosicionFinal;

    public float distanciaTotal;
    private float distanciaTotalReal;
    private float distanciaActual;

    private float distancia;

    // Use this for initialization
    void Start()
    {
        initialPosition = PositionInicial.transform.position;
        distanciaTotalReal = Vector3.Distance(PosicionFinal.transform.position, PositionInicial.transform.position);
    }

    // Update is called once per frame
    void Update()
    {
        distanciaActual = Vector3.Distance(Camera.main.transform.position, PositionInicial.transform.position);
        // Example: with a real span of 200, distanciaTotal of 1000 and the camera 50 away, the
        // text shows "0250 m".
        distancia = distanciaActual * distanciaTotal / distanciaTotalReal;
        guiText.text = Mathf.Floor(distancia).ToString("0000") + " m";
    }


}
