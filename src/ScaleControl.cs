using UnityEngine;

public class ScaleControl : MonoBehaviour {
	
	/// <summary>
	/// Touch control relative to the transform, zoom with the two fingers
	/// </summary>
	public MobileTouchControl mMobileControl;
	
	/// <summary>
	/// The step taken in zoom in..
	/// </summary>
	public float ZoomInStep = 1.1f;
	
	/// <summary>
	/// The step taken in zoom out..
	/// </summary>
	public float ZoomOutStep = 0.9f;

	float mLastScale ;
	
	// Use this for initialization
	void Start () {
		mMobileControl.OnTransform += HandleMobileTransform;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// Only the sign is used. Each frame with scroll input scales by one fixed step, so 1.1
		// grows the object by 10%.
		float delta = Input.GetAxis("Mouse ScrollWheel");
		
		if(delta > 0)
			this.transform.localScale *= ZoomInStep;
		else if (delta < 0)
			this.transform.localScale *= ZoomOutStep;
	}
	


	void HandleMobileTransform (Vector2 center, float rotation, float scale)
	{

		// Only the sign of scale matters, and zero leaves the size unchanged.
		if(scale > 0.0f)
			this.transform.localScale *= ZoomInStep;
		else if(scale < 0.0f)
			this.transform.localScale *= ZoomOutStep;
		
		mLastScale = scale;
	}
}
