// Stand-in for the Unity engine's Animator: plain. The host gives each state its length, whether it loops,
// the state that follows when it ends, its animation events (a method name at a time, with its string or int
// parameter), which are sent to the object as a clip would send them, and the objects its clip shows (active
// while the state plays, inactive otherwise, as an IsActive curve with write defaults). Parameters are kept;
// no pose is computed.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string stateName;
        public float length { get; internal set; }
        public float normalizedTime { get; internal set; }
        public bool loop { get; internal set; }
        public bool IsName(string name) { return stateName == name || (stateName != null && stateName.EndsWith("." + name)) || name.EndsWith("." + stateName); }
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
        public string stringParameter;
        public int intParameter;
        internal object argument;
    }

    public class Animator : Behaviour
    {
        public class State
        {
            public string name, next;
            public float length = 1f;
            public bool loop;
            public List<AnimationEvent> events = new List<AnimationEvent>();
            public List<GameObject> shows = new List<GameObject>();
        }

        public List<State> states = new List<State>();
        public float speed = 1f;
        public AnimatorUpdateMode updateMode;
        string current;
        float time;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        // Host side: declares a state (the first declared is the default one).
        public State AddState(string name, float length, bool loop = false, string next = null)
        {
            var s = new State { name = name, length = length, loop = loop, next = next };
            states.Add(s);
            return s;
        }
        public Animator AddEvent(string state, float at, string functionName, string parameter = null)
        {
            Find(state).events.Add(new AnimationEvent { time = at, functionName = functionName, stringParameter = parameter, argument = parameter });
            return this;
        }
        public Animator AddEvent(string state, float at, string functionName, int parameter)
        {
            Find(state).events.Add(new AnimationEvent { time = at, functionName = functionName, intParameter = parameter, argument = parameter });
            return this;
        }

        public Animator AddShown(string state, GameObject shown)
        {
            Find(state).shows.Add(shown);
            return this;
        }

        State Find(string name) { return states.Find(s => s.name == name || name.EndsWith("." + s.name)); }
        State Current { get { if (current == null && states.Count > 0) current = states[0].name; return current == null ? null : Find(current); } }

        // Without a time, a state that is already playing goes on from where it is (Unity's negative infinity).
        public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
        public void Play(string stateName, int layer, float normalizedTime)
        {
            var s = Find(stateName);
            if (s == null) { Debug.LogWarning("Animator.GotoState: State could not be found"); return; }
            if (float.IsNegativeInfinity(normalizedTime) && Current == s) return;
            current = s.name;
            time = float.IsNegativeInfinity(normalizedTime) ? 0 : normalizedTime * s.length;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            var s = Current;
            if (s == null) return new AnimatorStateInfo { stateName = "", length = 0 };
            return new AnimatorStateInfo { stateName = s.name, length = s.length, loop = s.loop, normalizedTime = s.length > 0 ? time / s.length : 1f };
        }

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void SetTrigger(string name) { parameters[name] = true; }

        // Advances the current state, sending each event whose time is passed; then shows what the state shows.
        public void Update(float deltaTime)
        {
            Advance(deltaTime);
            var now = Current;
            foreach (var s in states)
                foreach (var g in s.shows)
                    if (g && g.activeSelf != (now != null && now.shows.Contains(g))) g.SetActive(!g.activeSelf);
        }

        void Advance(float deltaTime)
        {
            var s = Current;
            if (s == null) return;
            float before = time;
            time += deltaTime * speed;
            foreach (var e in s.events.ToArray())
                if (e.time > before && e.time <= time || (before == 0 && e.time == 0 && time > 0))
                {
                    SendMessage(e.functionName, e.argument, SendMessageOptions.RequireReceiver);
                    if (current != s.name) return;
                }
            if (time < s.length) return;
            if (s.loop && s.length > 0) time %= s.length;
            else if (s.next != null) { current = s.next; time = 0; }
        }

        internal override void EngineTick(float deltaTime, float unscaledDeltaTime)
        {
            Update(updateMode == AnimatorUpdateMode.UnscaledTime ? unscaledDeltaTime : deltaTime);
        }
    }
}
