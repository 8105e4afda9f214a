// Stands in for Unity's engine API: the legacy Animation component, AnimationState and
// AnimationClip. Clips here hold no keys (length 0), so a clip that is played ends at once.
using System.Collections.Generic;
namespace UnityEngine
{
	public enum QueueMode
	{
		CompleteOthers = 0
	}

	public class AnimationClip : Object
	{
		public float length { get { return 0f; } }
	}

	public class AnimationState
	{
		public AnimationClip clip { get; internal set; }
		public string name { get; set; }
		public float time { get; set; }
	}

	public class Animation : Behaviour
	{
		readonly List<AnimationState> m_States = new List<AnimationState>();

		AnimationClip m_Clip;
		// On a blank placeholder the default clip is a blank clip too.
		public AnimationClip clip { get { if (m_Clip == null && gameObject.m_AutoAdd) m_Clip = new AnimationClip { name = gameObject.name }; return m_Clip; } set { m_Clip = value; } }
		public bool playAutomatically { get; set; } = true;
		public bool isPlaying { get { return false; } }

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state = Find(name);
				// The default clip has a state even when it was never added.
				if (state == null && clip != null && clip.name == name)
					state = AddState(clip, name);
				// On a blank placeholder (a prefab that is not here) every clip asked of it is a blank clip.
				if (state == null && gameObject.m_AutoAdd)
					state = AddState(new AnimationClip { name = name }, name);
				return state;
			}
		}

		AnimationState Find(string name)
		{
			foreach (AnimationState s in m_States)
				if (s.name == name)
					return s;
			return null;
		}

		AnimationState AddState(AnimationClip c, string name)
		{
			AnimationState state = new AnimationState { clip = c, name = name };
			m_States.Add(state);
			return state;
		}

		public void AddClip(AnimationClip c, string newName)
		{
			AnimationState state = Find(newName);
			if (state != null) state.clip = c;
			else AddState(c, newName);
		}

		public AnimationClip GetClip(string name)
		{
			AnimationState state = this[name];
			return state == null ? null : state.clip;
		}

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string animation) { return this[animation] != null; }
		public AnimationState PlayQueued(string animation, QueueMode queue) { return this[animation]; }
		public bool IsPlaying(string name) { return false; }

		public void Stop() { foreach (AnimationState s in m_States) s.time = 0f; }
		public void Rewind() { foreach (AnimationState s in m_States) s.time = 0f; }
		public void Sample() { }
	}
}
