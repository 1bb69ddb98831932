// Stand-in for the Unity engine (not Unity itself): sound, animation and sprites print what a
// player would see or hear.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    /// <summary>
    /// A plain Component here, with no enabled flag; in Unity, AudioSource is a Behaviour.
    /// </summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;

        public void Play() => Debug.Log(name + " plays " + clip?.name);
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetTrigger(string trigger) => Debug.Log(name + " animation trigger " + trigger);

        public bool GetBool(string key) => bools.TryGetValue(key, out bool value) && value;

        public void SetBool(string key, bool value)
        {
            if (GetBool(key) != value) Debug.Log(name + " animation " + key + " = " + value);
            bools[key] = value;
        }
    }

    public class SpriteRenderer : Component
    {
        bool shown = true, flipped;
        Color tint = new Color(1, 1, 1, 1);

        public bool enabled
        {
            get => shown;
            set
            {
                if (shown != value) Debug.Log(name + (value ? " shown" : " hidden"));
                shown = value;
            }
        }

        public bool flipX
        {
            get => flipped;
            set
            {
                if (flipped != value) Debug.Log(name + " flipped " + value);
                flipped = value;
            }
        }

        public Color color
        {
            get => tint;
            set
            {
                Debug.Log(name + " recoloured " + value);
                tint = value;
            }
        }
    }
}
