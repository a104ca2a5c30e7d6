// Stand-in for the Unity engine, not the engine: animators, colliders, sound, camera and UI parts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum AnimatorCullingMode { AlwaysAnimate, CullUpdateTransforms, CullCompletely }

    public struct AnimatorStateInfo { }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        internal StateMachineBehaviour Copy() => (StateMachineBehaviour)MemberwiseClone();
    }

    /// <summary>
    /// Named states, each with a length, an optional next state and its behaviours, set as an animator
    /// controller would set them. An active animator enters its first state.
    /// </summary>
    public class Animator : Behaviour
    {
        class State { public string name, next; public float length; public List<StateMachineBehaviour> behaviours; }

        public AnimatorCullingMode cullingMode;
        [NonSerialized] List<State> _states = new List<State>();
        [NonSerialized] State _state;
        [NonSerialized] bool _entered;
        [NonSerialized] float _stateTime;

        /// <summary>The stand-in's own: adds a state; the first added is entered first.</summary>
        public void AddState(string name, float length, string next, params StateMachineBehaviour[] behaviours) =>
            _states.Add(new State { name = name, length = length, next = next, behaviours = behaviours.ToList() });

        /// <summary>The current state's name, or null.</summary>
        public string stateName => _state?.name;

        public void Play(string stateName)
        {
            if (_state != null) Exit(_state);
            Enter(_states.First(s => s.name == stateName));
        }

        /// <summary>Back to the start: the first state is entered again once the animator is active.</summary>
        internal void Rewind()
        {
            _state = null;
            _entered = false;
        }

        internal override void CopyFrom(Component source) =>
            _states = ((Animator)source)._states.Select(s => new State { name = s.name, next = s.next, length = s.length, behaviours = s.behaviours.Select(b => b.Copy()).ToList() }).ToList();

        void Enter(State s)
        {
            _state = s;
            _entered = true;
            _stateTime = 0;
            foreach (var b in s.behaviours) Engine.Call(this, () => b.OnStateEnter(this, default, 0));
        }

        void Exit(State s)
        {
            _state = null;
            foreach (var b in s.behaviours) Engine.Call(this, () => b.OnStateExit(this, default, 0));
        }

        internal void Tick()
        {
            if (!_entered && _states.Count > 0) { Enter(_states[0]); return; }
            State s = _state;
            if (s == null) return;
            _stateTime += Time.deltaTime;
            foreach (var b in s.behaviours) Engine.Call(this, () => b.OnStateUpdate(this, default, 0));
            if (_state != s || _stateTime < s.length) return;
            Exit(s);
            if (s.next != null && _state == null && gameObject.activeInHierarchy) Enter(_states.First(x => x.name == s.next));
        }
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class Collider2D : Behaviour
    {
        internal virtual Vector2 Extents => default;
    }

    /// <summary>Its world box is size times world scale, around the world position.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Extents
        {
            get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2); }
        }
    }

    public class AudioClip : Object
    {
        public float length;
        /// <summary>The stand-in's own: a clip with no sound, only a name and a length.</summary>
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    /// <summary>Each clip played is reported as a line.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        public void Play() => Played(clip, pitch);
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Played(clip, 1);
        static void Played(AudioClip clip, float pitch) =>
            Engine.Report("sound: " + clip?.name + (pitch != 1 ? " (pitch " + pitch + ")" : "") + (AudioListener.volume == 0 ? " (muted)" : ""));
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;
        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main => Engine.Objects<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera");
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
    }

    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
    }

    public class Sprite : Object { }

    namespace UI
    {
        public class Text : Behaviour
        {
            public string text = "";
            public Color color = Color.white;
        }

        public class Image : Behaviour
        {
            public Color color = Color.white;
            public Sprite sprite;
        }

        public class Button : Behaviour { }
    }
}
