// Stand-in for Unity's built-in components (Camera, Renderer, SpriteRenderer, CanvasRenderer,
// Animator, AudioSource, AudioClip, Collider2D, Rigidbody2D, ParticleSystem): plain state, no
// rendering, sound or falling bodies.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The active, enabled camera tagged "MainCamera".</summary>
        public static Camera main => Engine.Active().Where(o => o.tag == "MainCamera")
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        /// <summary>Orthographic: the screen's height spans twice orthographicSize.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 cam = transform.position;
            float unitsPerPixel = 2 * orthographicSize / Screen.height;
            return new Vector3(cam.x + (p.x - Screen.width / 2f) * unitsPerPixel, cam.y + (p.y - Screen.height / 2f) * unitsPerPixel, p.z);
        }
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        Material ownMaterial;
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";

        /// <summary>This renderer's own material, made on first use.</summary>
        public Material material => ownMaterial ??= new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class CanvasRenderer : Component
    {
        Color color = Color.white;

        public Color GetColor() => color;

        public void SetColor(Color value) => color = value;
    }

    public class Animator : Behaviour
    {
        /// <summary>The last trigger set.</summary>
        public string trigger;

        public void SetTrigger(string name) => trigger = name;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    /// <summary>A clip counts as playing from Play on; there is no sound to end.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    /// <summary>A circle of the given radius about its object's position.</summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;

        public void AddForce(Vector2 force)
        {
        }
    }

    public class ParticleSystem : Component
    {
    }
}
