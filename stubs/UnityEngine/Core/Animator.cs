// Stand-in for UnityEngine.Animator (Unity engine, not available here): controllers are art, so a plain state machine of named states.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public string defaultState = "idle";
		public Dictionary<string, string> nextStates = new Dictionary<string, string>();
		public float speed = 1f;
		string state;
		float stateTime;

		string Current { get { return state ?? defaultState; } }

		internal void ResetState() { state = null; stateTime = 0f; }

		public void SetTrigger(string name) { Enter(name); }

		public void Play(string stateName) { Enter(stateName); }

		void Enter(string name)
		{
			state = name;
			stateTime = 0f;
		}

		// A state's clip lasts 1 s of scaled time divided by speed, then it passes to the next state, else "end".
		internal void Advance(float deltaTime)
		{
			string current = Current;
			string next;
			bool hasNext = nextStates != null && nextStates.TryGetValue(current, out next);
			if (!hasNext && (current == defaultState || current == "end")) return;
			stateTime += deltaTime * speed;
			if (stateTime < 1f) return;
			Enter(hasNext ? nextStates[current] : "end");
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(Current, stateTime); }
	}

	public struct AnimatorStateInfo
	{
		readonly string state;
		readonly float time;

		internal AnimatorStateInfo(string state, float time) { this.state = state; this.time = time; }

		public bool IsTag(string tag) { return state == tag; }
		public bool IsName(string name) { return state == name; }
		public float normalizedTime { get { return time; } }
	}
}
