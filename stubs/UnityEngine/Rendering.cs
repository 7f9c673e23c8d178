// Stand-in for Unity's rendering classes (Renderer, Material, Texture2D, Sprite, Light, Camera, Animator,
// ParticleSystem, TextMesh...): plain data holders; Camera casts rays through a 60-degree pinhole.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;

        /// <summary>
        /// In Unity this means seen by some camera; here it only checks that the renderer is
        /// enabled and its object is active.
        /// </summary>
        public bool isVisible => enabled && gameObject.activeInHierarchy;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        public float startWidth = 1f;
        public readonly List<Vector3> positions = new List<Vector3>();

        public void SetPosition(int index, Vector3 position)
        {
            while (positions.Count <= index)
            {
                positions.Add(Vector3.zero);
            }
            positions[index] = position;
        }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class Material : Object
    {
        public Color color = Color.white;
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Vector2> textureScales = new Dictionary<string, Vector2>();

        public void SetTexture(string name, Texture value) => textures[name] = value;

        public void SetTextureScale(string name, Vector2 value) => textureScales[name] = value;

        public Texture GetTexture(string name) => textures.TryGetValue(name, out Texture t) ? t : null;

        public Vector2 GetTextureScale(string name) => textureScales.TryGetValue(name, out Vector2 s) ? s : new Vector2(1f, 1f);
    }

    public enum FilterMode
    {
        Point,
        Bilinear,
        Trilinear,
    }

    public enum TextureFormat
    {
        RGBA32 = 4,
    }

    public class Texture : Object
    {
        public FilterMode filterMode = FilterMode.Bilinear;
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        public readonly TextureFormat format;
        byte[] data;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            format = textureFormat;
            data = new byte[width * height * 4];
        }

        /// <summary>
        /// Any length is accepted, whereas Unity throws when the array is too short for the
        /// texture's size and format.
        /// </summary>
        public void LoadRawTextureData(byte[] data) => this.data = (byte[])data.Clone();

        /// <summary>
        /// Hands back the stored array itself, so writes to it change the texture; Unity returns a
        /// copy.
        /// </summary>
        public byte[] GetRawTextureData() => data;

        // No GPU here: the raw bytes already are the texture, so there is nothing to upload.
        public void Apply()
        {
        }
    }

    public class Sprite : Object
    {
        public Bounds bounds;
        public Texture2D texture;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        MinMaxGradient startColor = Color.white;

        public bool isPlaying { get; private set; } = true;

        public MainModule main => new MainModule(this);

        public void Stop() => isPlaying = false;

        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public MinMaxGradient startColor
            {
                get => system.startColor;
                set => system.startColor = value;
            }
        }

        public struct MinMaxGradient
        {
            public Color color;

            public MinMaxGradient(Color color)
            {
                this.color = color;
            }

            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }
    }

    public struct AnimatorStateInfo
    {
        public float length;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public readonly List<string> triggersSet = new List<string>();
        // Length in seconds of the current state's clip (there are no clips here: the host sets it).
        public float stateLength;

        public void SetFloat(string name, float value) => floats[name] = value;

        public void SetBool(string name, bool value) => bools[name] = value;

        public void SetTrigger(string name) => triggersSet.Add(name);

        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { length = stateLength };
    }

    public class Camera : Behaviour
    {
        const float VerticalFieldOfView = 60f;
        /// <summary>
        /// Never read: ScreenPointToRay always casts diverging perspective rays, where Unity's
        /// orthographic cameras cast parallel ones.
        /// </summary>
        public float orthographicSize = 5f;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        // A ray from the camera's position through the screen point, for a pinhole camera with a 60-degree vertical view.
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float tanHalf = System.MathF.Tan(VerticalFieldOfView * 0.5f * System.MathF.PI / 180f);
            float aspect = (float)Screen.width / Screen.height;
            float x = (2f * pos.x / Screen.width - 1f) * tanHalf * aspect;
            float y = (2f * pos.y / Screen.height - 1f) * tanHalf;
            return new Ray(transform.position, transform.TransformDirection(new Vector3(x, y, 1f)));
        }
    }
}
