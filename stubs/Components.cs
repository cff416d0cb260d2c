// Stand-in for the Unity engine: the built-in components and assets the game uses.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class Material : Object { }

    public class Camera : Behaviour
    {
        public Color backgroundColor;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public float volume = 1;
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    public class ParticleSystem : Component
    {
        public struct NoiseModule { }
    }

    // A state the example gave a clip runs for its length, scaled by a float parameter, and calls
    // its events by name on the object's MonoBehaviours as their times pass.
    public class Animator : Behaviour
    {
        private class Clip
        {
            public float length;
            public string speedParameter;
            public (float time, string method)[] events;
        }

        private Dictionary<string, Clip> clips = new Dictionary<string, Clip>();
        private Dictionary<string, float> floats = new Dictionary<string, float>();
        private float time;
        public string state { get; private set; }

        public void AddClip(string state, float length, string speedParameter, params (float time, string method)[] events) =>
            clips[state] = new Clip { length = length, speedParameter = speedParameter, events = events };

        internal override void CopiedFrom() => floats = new Dictionary<string, float>(floats);

        public void Play(string stateName)
        {
            state = stateName;
            time = 0;
        }

        public void SetFloat(string parameter, float value) => floats[parameter] = value;

        public void StopPlayback() { }

        internal void Tick(float deltaTime)
        {
            if (state == null || !clips.TryGetValue(state, out Clip clip) || time >= clip.length) return;
            float from = time;
            float speed = clip.speedParameter == null || !floats.ContainsKey(clip.speedParameter) ? 1 : floats[clip.speedParameter];
            time = System.Math.Min(clip.length, time + deltaTime * speed);
            string playing = state;
            foreach (var e in clip.events.Where(e => e.time > from && e.time <= time))
                if (state == playing && this)
                    foreach (MonoBehaviour mb in gameObject.GetComponents<MonoBehaviour>())
                        mb.Send(e.method);
        }
    }
}
