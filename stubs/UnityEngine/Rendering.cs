// Stand-in for UnityEngine's sprites, renderers, Animator, Camera and audio. Nothing is drawn or
// played: the Animator and AudioSource print one line of what they were asked.
using System;

namespace UnityEngine
{
    /// <summary>A blank placeholder: a name and a one-unit square.</summary>
    public class Sprite : Object
    {
        public Sprite() { }
        public Sprite(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        /// <summary>
        /// The size comes from the transform's scale alone, not from the sprite. Unity's renderer
        /// bounds follow the sprite's own extent.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, new Vector3(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y), 0));
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name) => Host.Say("[anim] " + gameObject.name + " " + name);
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Host.SceneObjects)
                {
                    if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        public float aspect => (float)Screen.width / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 v = ScreenToViewportPoint(p);
            Vector3 c = transform.position;
            return new Vector3(c.x + (v.x - 0.5f) * 2 * orthographicSize * aspect, c.y + (v.y - 0.5f) * 2 * orthographicSize, p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float vx = (p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f;
            float vy = (p.y - c.y) / (2 * orthographicSize) + 0.5f;
            return new Vector3(vx * Screen.width, vy * Screen.height, p.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true until Play is called again with no clip. Unlike Unity, it never
            // turns false when a clip would have ended.
            isPlaying = clip != null;
            Host.Say("[audio] " + clip?.name + (loop ? " (loop)" : "") + (mute ? " (muted)" : ""));
        }

        public void PlayOneShot(AudioClip oneShot) => Host.Say("[audio] " + oneShot?.name + (mute ? " (muted)" : ""));
    }
}
