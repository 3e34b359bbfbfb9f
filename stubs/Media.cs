// Stand-in for the Unity engine's drawing, animation and sound, not the engine: nothing is drawn
// or heard; each part keeps the state a player would see or hear, for the host to print.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Bounds bounds;

        /// <summary>host: a blank sprite of that size.</summary>
        public Sprite(string name, float width = 1, float height = 1)
        {
            this.name = name;
            bounds.size = new Vector3(width, height, 0);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class ParticleSystem : Component
    {
        /// <summary>host: how long it plays after its object becomes active.</summary>
        public float duration = 1;
        private float startTime;

        public bool isPlaying { get { return Time.time < startTime + duration; } }

        internal override void Switched(bool on)
        {
            if (on)
                startTime = Time.time;
        }
    }

    /// <summary>There are no clips: the host sends the animation events.</summary>
    public class Animator : Component
    {
        /// <summary>host: the state last played.</summary>
        public string state;
        /// <summary>host: the parameters set so far.</summary>
        public Dictionary<string, object> values = new Dictionary<string, object>();

        public void Play(string stateName) { state = stateName; }

        public void SetBool(string name, bool value) { values[name] = value; }

        public void SetFloat(string name, float value) { values[name] = value; }

        public void SetInteger(string name, int value) { values[name] = value; }

        public void SetTrigger(string name) { values[name] = true; }

        internal override Component Copy(GameObject to)
        {
            Animator copy = (Animator)base.Copy(to);
            copy.values = new Dictionary<string, object>(values);
            return copy;
        }
    }

    public class AudioClip : Object
    {
        /// <summary>host: a blank clip.</summary>
        public AudioClip(string name) { this.name = name; }
    }

    /// <summary>A played sound counts as playing until it is stopped.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        private bool playing;

        public bool isPlaying { get { return playing; } }

        public void Play() { playing = true; }

        public void Stop() { playing = false; }
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;
        private Matrix4x4? projection;

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                GameObject gameObject = GameObject.FindGameObjectWithTag("MainCamera");
                return gameObject == null ? null : gameObject.GetComponent<Camera>();
            }
        }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public Matrix4x4 projectionMatrix
        {
            get { return projection ?? Matrix4x4.Ortho(-orthographicSize * aspect, orthographicSize * aspect, -orthographicSize, orthographicSize, 0.3f, 1000f); }
            set { projection = value; }
        }

        /// <summary>For an orthographic camera: screen pixels to world units.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 at = transform.position;
            return new Vector3(at.x + (position.x / Screen.width * 2 - 1) * orthographicSize * aspect,
                at.y + (position.y / Screen.height * 2 - 1) * orthographicSize, at.z + position.z);
        }
    }
}
