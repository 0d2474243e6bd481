// Stand-in for the Unity engine: what is drawn or animated keeps its state only. There are no
// animation clips, so every state has length 0; the host sends the clips' events with SendMessage.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
        public Texture texture;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        internal Texture mainTexture;

        public Material material => new Material { renderer = this };
    }

    public class Material : Object
    {
        internal Renderer renderer;

        public Texture mainTexture
        {
            get => renderer.mainTexture;
            set => renderer.mainTexture = value;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Vector2 size = new Vector2(1, 1);
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteMask : Component
    {
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class ParticleSystem : Component
    {
        private bool emitting = true;
        public int particleCount { get; private set; }

        public EmissionModule emission => new EmissionModule { system = this };
        public MainModule main => new MainModule();

        /// <summary>
        /// The count only grows, since particles here never expire as they do in Unity after their
        /// lifetime.
        /// </summary>
        public void Emit(int count) => particleCount += count;

        public struct EmissionModule
        {
            internal ParticleSystem system;

            public bool enabled
            {
                get => system.emitting;
                set => system.emitting = value;
            }
        }

        public struct MainModule
        {
            /// <summary>
            /// Fixed at 5, which is Unity's default, and it cannot be set.
            /// </summary>
            public float duration => 5f;
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        public float normalizedTime { get; internal set; }
        public float length => 0f;
        public bool IsName(string name) => state == name;
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        private string state = "";
        private float normalizedTime;
        private List<string> trueParameters = new List<string>();

        public void Play(string stateName) => Play(stateName, 0, 0f);
        /// <summary>
        /// The trigger stays true until SetBool clears it, as no transition consumes it the way
        /// Unity's transitions do.
        /// </summary>
        public void SetTrigger(string name) => SetBool(name, true);
        public bool GetBool(string name) => trueParameters.Contains(name);
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { state = state, normalizedTime = normalizedTime };
        // Play already takes effect at once here, and clips are not run, so there is nothing to advance.
        public void Update(float deltaTime) { }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
            this.normalizedTime = normalizedTime;
        }

        public void SetBool(string name, bool value)
        {
            trueParameters.Remove(name);
            if (value)
                trueParameters.Add(name);
        }
    }

    // An orthographic camera at its position, looking along +z, over a 1920 x 1080 screen.
    public class Camera : Behaviour
    {
        private const float orthographicSize = 5f;

        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public Vector3 ScreenToWorldPoint(Vector3 screen) => transform.position + new Vector3(
            (screen.x / 1920f - 0.5f) * 2f * orthographicSize * 16f / 9f, (screen.y / 1080f - 0.5f) * 2f * orthographicSize, screen.z);

        public Ray ScreenPointToRay(Vector3 screen) => new Ray(ScreenToWorldPoint(new Vector3(screen.x, screen.y, 0)), Vector3.forward);
    }
}
