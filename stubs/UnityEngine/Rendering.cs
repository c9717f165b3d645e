// Stand-in for the Unity engine: Camera, Canvas, renderers, materials, textures, sprites, particles, Gizmos, ScriptableObject. Nothing is drawn.
namespace UnityEngine
{
    // Screen and world points are the same: there is no projection, Physics hits what the player points at.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                foreach (GameObject g in World.Objects())
                {
                    if (g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera>() is Camera c && c.enabled)
                    {
                        return c;
                    }
                }
                return null;
            }
        }
        public Ray ScreenPointToRay(Vector3 pos) { return new Ray(pos, Vector3.forward); }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
    }

    public class Canvas : Behaviour { }

    public class Renderer : Component
    {
        Material m_Material;
        public Material material { get { return m_Material ?? (m_Material = new Material()); } set { m_Material = value; } }
    }

    public class SpriteRenderer : Renderer { }

    public class Material : Object
    {
        internal Material() { }
        public Shader shader { get; set; }
        public void SetColor(string name, Color value) { }
        public void SetFloat(string name, float value) { }
    }

    public class Shader : Object
    {
        Shader() { }
        /// <summary>
        /// Any name gives a new shader here, while Unity gives null for a shader it can't find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object
    {
        internal Sprite() { }
    }
    public class ScriptableObject : Object { }

    public class ParticleSystem : Component
    {
        public struct MainModule { public float startLifetimeMultiplier { get; set; } }
        public struct TextureSheetAnimationModule
        {
            public bool enabled { get; set; }
            public float flipU { get; set; }
            public int numTilesX { get; set; }
            public int numTilesY { get; set; }
        }
        /// <summary>
        /// Each call gives a fresh default module, so values set through it are lost. Unity's
        /// module structs write through to the particle system.
        /// </summary>
        public MainModule main { get { return default(MainModule); } }
        public TextureSheetAnimationModule textureSheetAnimation { get { return default(TextureSheetAnimationModule); } }
        public void Play() { }
        public void Clear() { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
    }
}
