// Stand-in for the Unity engine's built-in components and assets that this project uses:
// renderers, particles, the animator (its clips are actions that the host registers), audio,
// 2D colliders, CanvasGroup, and blank placeholder art (Sprite, Font, AudioClip, TextAsset).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public enum ParticleSystemStopAction { None, Disable, Destroy }

    /// <summary>Plays on enable; one that does not loop stops after its duration and then takes its stop action.</summary>
    public class ParticleSystem : Behaviour
    {
        public bool playOnAwake = true, loop = true;
        public float duration = 1;
        public ParticleSystemStopAction stopAction;
        float played;
        public bool isPlaying { get; private set; }
        public void Play() => Play(true);
        public void Play(bool withChildren) { isPlaying = true; played = 0; }
        public void Stop(bool withChildren) => isPlaying = false;

        void OnEnable() { if (playOnAwake) Play(); }

        void Update()
        {
            if (!isPlaying || loop || (played += Time.deltaTime) < duration) return;
            isPlaying = false;
            if (stopAction == ParticleSystemStopAction.Destroy) Destroy(gameObject);
            if (stopAction == ParticleSystemStopAction.Disable) gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// SetTrigger records the trigger and runs what the host registered for it on this animator:
    /// the clip's effects and its animation events. What is registered under Entry is the default
    /// state's clip, played each time the animator is enabled.
    /// </summary>
    public class Animator : Behaviour
    {
        public float speed = 1;
        public readonly List<string> triggers = new List<string>();
        readonly Dictionary<string, List<Action>> clips = new Dictionary<string, List<Action>>();

        public void AddClipAction(string trigger, Action action)
        {
            if (!clips.TryGetValue(trigger, out List<Action> list)) clips[trigger] = list = new List<Action>();
            list.Add(action);
        }

        public const string Entry = "";

        public void SetTrigger(string name)
        {
            triggers.Add(name);
            Play(name);
        }

        void OnEnable() => Play(Entry);

        void Play(string clip)
        {
            if (clips.TryGetValue(clip, out List<Action> list))
                foreach (Action action in list.ToArray()) action();
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;
        public float volume = 1, pitch = 1;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
    }

    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D { }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool interactable = true, blocksRaycasts = true;
    }

    public class Sprite : Object
    {
        public Rect rect = new Rect(0, 0, 100, 100);
        public Sprite() { }
        public Sprite(string name, float width = 100, float height = 100) { this.name = name; rect = new Rect(0, 0, width, height); }
    }

    public class Font : Object { }

    public class AudioClip : Object
    {
        public AudioClip() { }
        public AudioClip(string name) { this.name = name; }
    }

    public class TextAsset : Object
    {
        public string text = "";
        public TextAsset() { }
        public TextAsset(string name) { this.name = name; }
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(string className) => (ScriptableObject)Activator.CreateInstance(Engine.FindType(className), true);
    }
}
