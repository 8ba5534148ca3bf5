// Stand-in for the Unity engine, not the engine: the components that the scripts use. It renders
// nothing and plays no sound: art and sound are blank placeholders, and Play logs the clip.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Canvas : Component
    {
        public int sortingOrder;
    }

    public class Animator : Component
    {
        private readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public void SetTrigger(string name)
        {
            parameters[name] = true;
        }

        public bool GetBool(string name)
        {
            return parameters.TryGetValue(name, out bool value) && value;
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play()
        {
            Debug.Log("(sound: " + clip?.name + ")");
        }
    }

    public class ParticleSystem : Component
    {
        public MainModule main { get; } = new MainModule();

        public class MainModule
        {
            public Color startColor = Color.white;
        }
    }

    public enum ForceMode2D
    {
        Impulse
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
    }

    /// <summary>
    /// Moved each fixed step by its velocity, after gravity x gravityScale is added; mass 1.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1;

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity += force;
        }
    }

    /// <summary>
    /// A box at its transform's position, times the scale; walls don't block.
    /// </summary>
    public class Collider2D : Component
    {
        public bool isTrigger;

        internal virtual Vector2 boxSize { get { return new Vector2(1, 1); } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 boxSize { get { return size; } }
    }

    public class PolygonCollider2D : Collider2D
    {
    }
}
