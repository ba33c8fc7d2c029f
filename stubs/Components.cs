// Stand-in for Unity's rendering, camera, audio, animation and UI components, written from what src/ calls.
// Nothing is drawn: art and sounds are placeholders with a name, and the audio prints what it plays.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object
    {
        public float length;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
    }

    public class Renderer : Component
    {
        // Visible while active and within the height the scene's camera shows.
        public bool isVisible
        {
            get
            {
                var camera = FindObjectOfType<Camera>();
                return gameObject.inScene && gameObject.activeInHierarchy && camera
                    && Math.Abs(transform.position.y - camera.transform.position.y) <= camera.orthographicSize;
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public void Play() => PlayOneShot(clip, 1);

        public void PlayOneShot(AudioClip sound, float volume)
        {
            if (!mute) Debug.Log("audio: " + sound.name);
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public float fillAmount = 1;
        public Sprite sprite;
    }

    public class Toggle : Component
    {
        public bool isOn;
    }
}
