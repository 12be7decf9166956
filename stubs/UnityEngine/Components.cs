// Stand-in for the Unity engine: the built-in components that the scripts and the start program use.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Its velocity moves the object at each physics step.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    /// <summary>An upright box about the object's position; its turn is not counted.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
    }

    public class Collision2D
    {
        internal Collision2D(GameObject other) => gameObject = other;

        public GameObject gameObject { get; }
    }

    /// <summary>Keeps the parameters it is given; triggers wait until the start program shows them.</summary>
    public class Animator : Behaviour
    {
        public Dictionary<string, bool> bools { get; } = new Dictionary<string, bool>();
        public List<string> triggers { get; } = new List<string>();

        public void SetBool(string name, bool value) => bools[name] = value;

        public void SetTrigger(string name) => triggers.Add(name);
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>The speakers: each clip that started, with its volume, until the start program reads it.</summary>
        public static readonly List<(string clip, float volume)> played = new List<(string, float)>();

        public AudioClip clip;
        public float volume = 1, pitch = 1, spatialBlend;
        public bool loop;
        public int priority = 128;

        /// <summary>From Play until Stop.</summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            played.Add((clip.name, volume));
        }

        public void Stop() => isPlaying = false;
    }

    /// <summary>Marks what the screen draws.</summary>
    public class SpriteRenderer : Behaviour
    {
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => Engine.Shown().Where(o => o.CompareTag("MainCamera"))
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(camera => camera != null && camera.enabled);

        /// <summary>Maps an 800 x 600 screen onto the world around the camera, orthographically.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = orthographicSize * 2 / 600;
            Vector3 at = transform.position;
            return new Vector3(at.x + (position.x - 400) * unitsPerPixel, at.y + (position.y - 300) * unitsPerPixel, at.z + position.z);
        }
    }
}
