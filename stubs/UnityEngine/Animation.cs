// Stand-in for the Unity engine, not the engine: legacy Animation with clip states that advance by
// their speed and fire their clip's AnimationEvents; no transform is moved.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Unity's WrapMode also has PingPong and Clamp, which this stub leaves out.
	/// </summary>
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Loop = 2,
		ClampForever = 8
	}

	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
		public float floatParameter;
		public int intParameter;
		public string stringParameter;
		public Object objectReferenceParameter;
	}

	public sealed class AnimationClip : Object
	{
		List<AnimationEvent> m_Events = new List<AnimationEvent>();

		public float length;
		public WrapMode wrapMode;

		public void AddEvent(AnimationEvent evt) { m_Events.Add(evt); }
		public AnimationEvent[] events { get { return m_Events.ToArray(); } }
	}

	[Serializable]
	public sealed class AnimationState
	{
		internal bool m_Playing;

		public string name;
		public AnimationClip clip;
		public float time;
		public float speed = 1f;
		public WrapMode wrapMode;

		public float length { get { return clip.length; } }
		public bool enabled { get { return m_Playing; } set { m_Playing = value; } }
	}

	public sealed class Animation : Behaviour
	{
		Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();

		public AnimationClip clip;

		public void AddClip(AnimationClip clip, string newName)
		{
			m_States[newName] = new AnimationState { name = newName, clip = clip, wrapMode = clip.wrapMode };
		}

		public AnimationClip GetClip(string name)
		{
			AnimationState s;
			return m_States.TryGetValue(name, out s) ? s.clip : null;
		}

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				return m_States.TryGetValue(name, out s) ? s : null;
			}
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in m_States.Values) if (s.m_Playing) return true;
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.m_Playing;
		}

		public bool Play() { return clip != null && Play(clip.name); }

		// Plays the state from its current time and stops the others.
		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null) return false;
			foreach (AnimationState other in m_States.Values) other.m_Playing = false;
			s.m_Playing = true;
			return true;
		}

		/// <summary>
		/// Both CrossFade overloads only call Play here, so the switch is immediate and fadeLength
		/// is ignored, unlike Unity, which blends the states over the fade length.
		/// </summary>
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }

		internal void Advance(float deltaTime)
		{
			foreach (AnimationState s in new List<AnimationState>(m_States.Values))
			{
				if (!s.m_Playing || s.speed == 0) continue;
				float from = s.time;
				s.time += deltaTime * s.speed;
				foreach (AnimationEvent e in s.clip.events)
				{
					bool crossed = s.speed > 0 ? (e.time > from && e.time <= s.time) : (e.time < from && e.time >= s.time);
					if (crossed) gameObject.SendMessage(e.functionName, e);
				}
				if (s.time < s.length && s.time >= 0) continue;
				if (s.wrapMode == WrapMode.Loop) s.time = ((s.time % s.length) + s.length) % s.length;
				else if (s.wrapMode == WrapMode.ClampForever) s.time = Mathf.Clamp(s.time, 0, s.length);
				else
				{
					// Once: the clip stops and rewinds.
					s.m_Playing = false;
					s.time = 0;
				}
			}
		}
	}
}
