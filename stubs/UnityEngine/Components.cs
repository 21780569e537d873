// Stand-in for the Unity engine, not the engine itself: the components, input and scene calls
// that src/ uses. Devices and the renderer are not rebuilt: they print what would play or show.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        internal Vector2 force;

        /// <summary>Added to the velocity, times one step (mass 1), at the next physics step.</summary>
        public void AddForce(Vector2 force) => this.force = new Vector2(this.force.x + force.x, this.force.y + force.y);
    }

    /// <summary>Makes its object solid.</summary>
    public class BoxCollider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    /// <summary>An orthographic camera on a screen of 1920 × 1080 pixels.</summary>
    public class Camera : Component
    {
        const float Width = 1920, Height = 1080;
        public float orthographicSize = 5;

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main => Engine.Objects.Where(o => o.activeSelf && o.CompareTag("MainCamera"))
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var at = transform.position;
            return new Vector3(at.x + (p.x / Width - .5f) * 2 * orthographicSize * Width / Height,
                at.y + (p.y / Height - .5f) * 2 * orthographicSize, at.z + p.z);
        }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
    }

    /// <summary>Prints a line for what would play or stop.</summary>
    public class Player : Component
    {
        public void Play() => Console.WriteLine($"{gameObject.name} plays");
        public void Stop() => Console.WriteLine($"{gameObject.name} stops");
    }

    public class AudioSource : Player
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine($"{gameObject.name} plays {clip.name}");
    }

    public class AudioClip
    {
        public string name;
    }

    public class ParticleSystem : Player
    {
    }

    public class Animator : Component
    {
        public void SetTrigger(string name) => Console.WriteLine($"{gameObject.name} animation {name}");
    }

    public class HideInInspector : Attribute
    {
    }

    public static class Application
    {
        public static void Quit() => Engine.Quitting = true;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Player
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.Load(sceneBuildIndex);
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.ActiveScene };
    }
}
