using UnityEngine;
using System.Collections;

public class PresentationManager : MonoBehaviour {

	public string LevelName;
	
	bool mIsDone;
	
	
	public bool IsDone
	{
		get { return mIsDone; }
		set{
			 mIsDone = value;
			
			// Activation can only be released once Start has created the load.
			if( mIsDone && mAsync != null )
				mAsync.allowSceneActivation = true;
		}
	}
	
	
	AsyncOperation mAsync;
	
	IEnumerator Start(){
		
			mAsync = Application.LoadLevelAsync(LevelName);
			// The scene loads in the background but stays hidden until IsDone is set to true, which
			// may already have happened.
			mAsync.allowSceneActivation = mIsDone;
		
			yield return mAsync;
	}
	
	
}
