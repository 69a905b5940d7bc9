using UnityEngine;

public class PanelHover : MonoBehaviour {

	public TweenPosition target;

	public GameObject backgroundTexture;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// NGUI hover callback. The tween plays forward on enter and in reverse on exit.
	/// </summary>
	void OnHover (bool isOver)
	{
	   if (isOver)
		{
		   target.Play(true);
		}
	   else
	   {
		   target.Play(false);
	   }
	}	
	
}
