using UnityEngine;

/// <summary>
/// Every RandomTime seconds, cross-fades to a clip picked at random from RandomAnimations.
/// </summary>
public class Espectador : MonoBehaviour {
	private Animation mAnimation;
	private MeshRenderer mRenderer;
	
	public string[] RandomAnimations;
	public float RandomTime;
	private float mLastTime;
	
	// Use this for initialization
	void Start () 
	{
		mAnimation = animation;		
		mRenderer = (MeshRenderer)GetComponentInChildren(typeof(MeshRenderer));
		
		// Each instance shifts its interval by up to half a second, never going below 0.5, so
		// instances change clips at different moments.
		RandomTime += Random.Range(-0.5f, 0.5f);
		RandomTime = Mathf.Max(0.5f, RandomTime);
	}
	
	// Update is called once per frame
	void Update () 
	{
		mLastTime += Time.deltaTime;
		
		if (mLastTime > RandomTime)
		{
			mAnimation.CrossFade(RandomAnimations[Random.Range(0, RandomAnimations.Length)]);
			mLastTime = 0;
		}
	}
}
