/*
 * Recolours this object's sprite from the slider's value, which falls into one of six ranges that
 * pick an entry of colores. Start adds AjustaColor to the slider's onChange list and caches the
 * sprite.
 */
using UnityEngine;

public class FooterBarColorManager : MonoBehaviour {

    public Color[] colores;
    public UISlider slider;
    UISprite sprite;

	// Use this for initialization
	void Start () {

        EventDelegate.Add(slider.onChange, AjustaColor);
        
        sprite = gameObject.GetComponent<UISprite>();
	}
	
	// Update is called once per frame
	void Update () {
	}

    void AjustaColor() {

        // UIProgressBar.current is the bar raising the change. colores needs six entries; for
        // example, a value of 0.25 selects colores[1].
        if (UIProgressBar.current.value <= 0.1f) {
            sprite.color = colores[0];
        } else if(UIProgressBar.current.value > 0.1f && UIProgressBar.current.value <= 0.3f){
			sprite.color = colores[1];
		} else if(UIProgressBar.current.value > 0.3f && UIProgressBar.current.value <= 0.5f){
			sprite.color = colores[2];
		} else if(UIProgressBar.current.value > 0.5f && UIProgressBar.current.value <= 0.7f){
			sprite.color = colores[3];
		} else if(UIProgressBar.current.value > 0.7f && UIProgressBar.current.value <= 0.9f){
			sprite.color = colores[4];
		} else if(UIProgressBar.current.value > 0.9f){
			sprite.color = colores[5];
		}
    }
}
