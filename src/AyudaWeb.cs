/*
 * Dismisses a clickable help object. A press and release on it turns on navigation on the main
 * camera, shows the optional distance text and speed slider, and destroys the object.
 */
using UnityEngine;

public class AyudaWeb : MonoBehaviour {
    public GameObject mainCamera;
    public bool clicking;
    public GameObject textodistancia;
    public GameObject speedSlider;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
    void OnMouseDown()
    {
        clicking = true;
    }
    void OnMouseUp()
    {
        if (clicking)
        {
            mainCamera.GetComponent<CameraNavigation4>().enabled = true;
            if (textodistancia != null) textodistancia.SetActive(true);
            if (speedSlider != null) speedSlider.SetActive(true);
            Destroy(gameObject);
        }
    }
}
