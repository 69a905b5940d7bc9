/*
 * Makes the named clip the default and plays it at normal speed from the configured start time.
 */
using UnityEngine;

public class InitAnimation : MonoBehaviour {

	public AnimationClip animClip;
	public float time;
	void Start () {
		this.animation.clip =  this.animation.GetClip(animClip.name);
		this.animation[animClip.name].speed = 1f;

		this.animation[animClip.name].time = time;
		this.animation.Play(animClip.name);
	}
}
