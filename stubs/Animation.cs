// Stand-in for the Unity engine's legacy Animation (Animation, AnimationState, AnimationClip, AnimationEvent), written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Unity's WrapMode also has PingPong and ClampForever, while this stub only has these three;
	/// StepState loops only on Loop and ends the state for every other mode.
	/// </summary>
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Loop = 2
	}

	public class AnimationEvent
	{
		public string functionName = "";
		public float time;
		public float floatParameter;
		public SendMessageOptions messageOptions = SendMessageOptions.RequireReceiver;
	}

	public class AnimationClip : Object
	{
		internal List<AnimationEvent> events = new List<AnimationEvent>();
		float clipLength;

		// host hook: called with (object, state time) each frame the clip plays, as a curve would move things
		public Action<GameObject, float> sample;

		public AnimationClip(string name, float length)
		{
			this.name = name;
			clipLength = length;
		}

		public float length
		{
			get { return clipLength; }
		}

		public void AddEvent(AnimationEvent evt)
		{
			events.Add(evt);
		}
	}

	public class AnimationState
	{
		internal AnimationClip stateClip;

		public string name;
		public float time;
		public float speed = 1f;
		public bool enabled;
		public WrapMode wrapMode;

		public AnimationClip clip
		{
			get { return stateClip; }
		}

		public float length
		{
			get { return stateClip.length; }
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		internal List<AnimationState> states = new List<AnimationState>();
		AnimationClip defaultClip;
		WrapMode defaultWrapMode = WrapMode.Default;

		public bool playAutomatically = true;

		public AnimationClip clip
		{
			get
			{
				if (defaultClip == null && states.Count > 0)
					return states[0].clip;
				return defaultClip;
			}
			set { defaultClip = value; }
		}

		public WrapMode wrapMode
		{
			get { return defaultWrapMode; }
			set
			{
				defaultWrapMode = value;
				foreach (AnimationState s in states)
					s.wrapMode = value;
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = this[newName];
			if (s == null)
			{
				s = new AnimationState();
				s.name = newName;
				states.Add(s);
			}
			s.stateClip = clip;
		}

		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in states)
				{
					if (s.name == name)
						return s;
				}
				return null;
			}
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in states)
				{
					if (s.enabled)
						return true;
				}
				return false;
			}
		}

		public bool Play()
		{
			AnimationClip c = clip;
			if (c == null)
				return false;
			AnimationState found = null;
			foreach (AnimationState s in states)
			{
				if (s.clip == c)
				{
					found = s;
					break;
				}
			}
			if (found == null)
			{
				AddClip(c, c.name);
				found = this[c.name];
			}
			return PlayState(found);
		}

		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null)
			{
				Debug.Log("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			return PlayState(s);
		}

		bool PlayState(AnimationState state)
		{
			foreach (AnimationState s in states)
			{
				if (s != state)
					s.enabled = false;
			}
			if (!state.enabled)
			{
				if (state.speed >= 0 && state.time >= state.length)
					state.time = 0;
				else if (state.speed < 0 && state.time <= 0)
					state.time = state.length;
				state.enabled = true;
			}
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState s in states)
			{
				s.enabled = false;
				s.time = 0;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return new List<AnimationState>(states).GetEnumerator();
		}

		internal override void CopyFrom(Component source)
		{
			Animation a = (Animation)source;
			foreach (AnimationState s in a.states)
				AddClip(s.clip, s.name);
			defaultClip = a.defaultClip;
			defaultWrapMode = a.defaultWrapMode;
			playAutomatically = a.playAutomatically;
		}

		// advances the playing states by one frame
		internal void Step(float deltaTime)
		{
			foreach (AnimationState s in states.ToArray())
			{
				if (s.enabled)
					StepState(s, deltaTime);
			}
		}

		void StepState(AnimationState s, float deltaTime)
		{
			List<AnimationEvent> due = new List<AnimationEvent>();
			float from = s.time;
			float to = from + deltaTime * s.speed;
			float len = s.length;
			WrapMode mode = s.wrapMode;
			if (mode == WrapMode.Default)
				mode = defaultWrapMode;
			if (to >= from && to >= len)
			{
				Collect(s.clip, from, len, false, due);
				if (mode == WrapMode.Loop && len > 0)
				{
					to = to % len;
					Collect(s.clip, 0, to, true, due);
				}
				else
				{
					// A clip that does not loop stops here and keeps its end time, so sample is
					// called with the full length. Unity's Once instead resets time to the start
					// of the clip when it ends. PlayState rewinds the state to 0 when it is played
					// again.
					to = len;
					s.enabled = false;
				}
			}
			else if (to < from && to <= 0)
			{
				Collect(s.clip, from, 0, false, due);
				if (mode == WrapMode.Loop && len > 0)
				{
					to = len + to % len;
					Collect(s.clip, len, to, true, due);
				}
				else
				{
					to = 0;
					s.enabled = false;
				}
			}
			else
			{
				Collect(s.clip, from, to, false, due);
			}
			s.time = to;
			if (s.clip.sample != null)
				s.clip.sample(gameObject, to);
			foreach (AnimationEvent e in due)
				Messages.Send(gameObject, e.functionName, e, true, e.messageOptions);
		}

		// events whose time lies between from (included only if asked) and to (included), in the order crossed
		static void Collect(AnimationClip clip, float from, float to, bool fromIncluded, List<AnimationEvent> due)
		{
			List<AnimationEvent> found = new List<AnimationEvent>();
			foreach (AnimationEvent e in clip.events)
			{
				bool inside;
				if (to >= from)
					inside = (e.time > from || (fromIncluded && e.time == from)) && e.time <= to;
				else
					inside = (e.time < from || (fromIncluded && e.time == from)) && e.time >= to;
				if (inside)
					found.Add(e);
			}
			// in the order crossed; OrderBy keeps the clip's order for equal times
			due.AddRange(to >= from ? found.OrderBy(e => e.time) : found.OrderByDescending(e => e.time));
		}
	}
}
