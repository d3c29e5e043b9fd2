// Stand-in for UnityEngine's Animation (not the real engine): clip states by name, each 1 s long; nothing is posed.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationState
	{
		public string name;
		public float time, speed = 1, length = 1;
		public WrapMode wrapMode;
		public bool enabled;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		/// <summary>The state of that clip, created on first use.</summary>
		public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState { name = name };
		public bool isPlaying => states.Values.Any(s => s.enabled);
		public bool IsPlaying(string name) => this[name].enabled;

		/// <summary>Starts the clip from 0 unless it is playing already; stops the others.</summary>
		public bool Play(string name)
		{
			var p = this[name];
			foreach (var s in states.Values.Where(s => s != p))
				s.enabled = false;
			if (!p.enabled)
			{
				p.enabled = true;
				p.time = 0;
			}
			return true;
		}
		public void Stop()
		{
			foreach (var s in states.Values)
				Stop(s.name);
		}
		public void Stop(string name)
		{
			this[name].enabled = false;
			this[name].time = 0;
		}
		public void Sample() { }

		/// <summary>Playing clips advance by speed x deltaTime and stop on reaching their length, but for ClampForever ones, which play on.</summary>
		internal void Tick()
		{
			foreach (var s in states.Values.Where(s => s.enabled))
			{
				s.time += s.speed * Time.deltaTime;
				if (s.speed > 0 && s.time >= s.length && s.wrapMode != WrapMode.ClampForever)
					s.enabled = false;
			}
		}
	}
}
