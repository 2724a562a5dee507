// Stand-in for the Unity 3/4 engine (not Unity's code): legacy animation — named states with a length whose time runs at their speed.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps, per Animation, named states copied from clips; Play starts one and stops the others
	/// on its layer or all layers, and AdvanceAll moves playing states at their speed, stopping
	/// them past their length unless clamped.
	/// </summary>
	public enum WrapMode { Default = 0, ClampForever = 8 }
	public enum AnimationBlendMode { Blend = 0 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	// blank placeholder art: a clip is a name and a length
	public class AnimationClip : Object
	{
		public float length { get; set; }
	}

	public class AnimationState
	{
		internal bool playing;
		internal float time;

		public string name { get; internal set; }
		public float length { get; internal set; }
		public float speed { get; set; }
		public int layer { get; set; }
		public WrapMode wrapMode { get; set; }
		public AnimationBlendMode blendMode { get; set; }
		public float normalizedTime { get { return length > 0 ? time / length : 0f; } set { time = value * length; } }

		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }

		internal void Advance(float dt)
		{
			if (!playing) return;
			time += speed * dt;
			if (wrapMode == WrapMode.ClampForever) time = Mathf.Clamp(time, 0f, length);
			else if (time > length || time < 0f) { playing = false; time = 0f; }
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = new AnimationState();
			s.name = newName;
			s.length = clip.length;
			s.speed = 1f;
			states.Add(s);
		}

		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in states) if (s.name == name) return s;
				return null;
			}
		}

		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState target = this[animation];
			if (target == null) return false;
			foreach (AnimationState s in states)
				if (s != target && (mode == PlayMode.StopAll || s.layer == target.layer)) { s.playing = false; s.time = 0f; }
			if (!target.playing) { target.playing = true; target.time = target.speed < 0 ? target.length : 0f; }
			return true;
		}

		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }

		internal override void OnCloned(Dictionary<Object, Object> map)
		{
			List<AnimationState> copies = new List<AnimationState>();
			foreach (AnimationState s in states) copies.Add(s.Copy());
			states = copies;
		}

		internal static void AdvanceAll(List<GameObject> objects, float dt)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || !go.activeSelf) continue;
				Animation a = go.Get<Animation>();
				if ((object)a != null && a.enabled) foreach (AnimationState s in a.states) s.Advance(dt);
			}
		}
	}
}
