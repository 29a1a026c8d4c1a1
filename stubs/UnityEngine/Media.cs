// Stands in for the Unity engine: what would be drawn and heard, kept as plain records.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
        public int sortingOrder;
    }

    public class Animator : Component
    {
        public readonly SortedDictionary<string, object> parameters = new SortedDictionary<string, object>();

        /// <summary>
        /// Any name is stored, unlike Unity, which logs a warning when the Animator has no such
        /// parameter.
        /// </summary>
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public bool isPlaying;

        public void Play() => isPlaying = true;
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}
