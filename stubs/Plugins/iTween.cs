// Replacement for the iTween tweening package, not iTween: written from the scripts' calls (Hash,
// MoveTo, RotateTo and the keys they pass).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	bool mRotate;
	Vector3 mFromPosition;
	Vector3 mToPosition;
	Quaternion mFromRotation;
	Quaternion mToRotation;
	float mTime;
	float mElapsed;
	bool mLinear;
	bool mLoop;
	string mOnComplete;
	GameObject mOnCompleteTarget;
	object mOnCompleteParams;

	// Keys in any case, each followed by its value.
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[((string)args[i]).ToLowerInvariant()] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false); }

	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, true); }

	// A new tween replaces the object's running one of the same kind.
	static void Launch(GameObject target, Hashtable args, bool rotate)
	{
		Hashtable a = Hash();
		foreach (DictionaryEntry e in args) a[((string)e.Key).ToLowerInvariant()] = e.Value;

		foreach (iTween running in target.GetComponents<iTween>())
		{
			if (running.mRotate != rotate) continue;
			running.enabled = false;
			Destroy(running);
		}

		iTween tween = target.AddComponent<iTween>();
		tween.mRotate = rotate;
		tween.mTime = a.ContainsKey("time") ? Convert.ToSingle(a["time"]) : 1f;
		tween.mLinear = (a["easetype"] as string) == "linear";
		tween.mLoop = (a["looptype"] as string) == "loop";
		tween.mOnComplete = a["oncomplete"] as string;
		tween.mOnCompleteTarget = (a["oncompletetarget"] as GameObject) ?? target;
		tween.mOnCompleteParams = a["oncompleteparams"];
		tween.mFromPosition = target.transform.position;
		tween.mFromRotation = target.transform.rotation;
		if (rotate)
		{
			object r = a["rotation"];
			tween.mToRotation = r is Transform ? ((Transform)r).rotation : Quaternion.Euler((Vector3)r);
		}
		else
		{
			object p = a["position"];
			tween.mToPosition = p is Transform ? ((Transform)p).position : (Vector3)p;
		}
	}

	void Update()
	{
		mElapsed += Time.deltaTime;
		float t = mTime > 0 ? Mathf.Clamp01(mElapsed / mTime) : 1f;
		Apply(t);
		if (t < 1f) return;

		// A loop is back at its start when it reports, so oncomplete may start it again from there.
		if (mLoop)
		{
			mElapsed = 0;
			Apply(0);
		}
		if (mOnComplete != null) mOnCompleteTarget.SendMessage(mOnComplete, mOnCompleteParams);
		if (!mLoop) Destroy(this);
	}

	void Apply(float t)
	{
		float eased = mLinear ? t : (t < 0.5f ? 4 * t * t * t : 1 - Mathf.Pow(-2 * t + 2, 3) / 2);
		if (mRotate) transform.rotation = Quaternion.Slerp(mFromRotation, mToRotation, eased);
		else transform.position = mFromPosition + (mToPosition - mFromPosition) * eased;
	}
}
