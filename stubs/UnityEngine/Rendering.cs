// Stand-in for the Unity engine (UnityEngine): Renderer, MeshRenderer, SpriteRenderer, Material, Shader, Camera (an
// orthographic camera looking along +z), Ray, RaycastHit and Physics.Raycast against renderers taken as flat quads.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> known = new Dictionary<string, Shader>();
        public static Shader Find(string name)
        {
            if (!known.TryGetValue(name, out Shader s)) known[name] = s = new Shader { name = name };
            return s;
        }
    }

    /// <summary>Named texture and colour properties; color is "_Color" (white at first), mainTexture "_MainTex".</summary>
    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Shader shader;

        public Material(Shader shader) { this.shader = shader; colors["_Color"] = Color.white; }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            textures = new Dictionary<string, Texture>(source.textures);
            colors = new Dictionary<string, Color>(source.colors);
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public Color GetColor(string name) { return colors.TryGetValue(name, out Color c) ? c : default(Color); }
        public void SetColor(string name, Color value) { colors[name] = value; }
        public Texture GetTexture(string name) { return textures.TryGetValue(name, out Texture t) ? t : null; }
        public void SetTexture(string name, Texture value) { textures[name] = value; }
        public bool HasProperty(string name) { return textures.ContainsKey(name) || colors.ContainsKey(name); }
    }

    public class Renderer : Component
    {
        bool enabledField = true;
        Material shared;
        bool instanced;

        public bool enabled { get { return enabledField; } set { enabledField = value; } }

        public Material sharedMaterial { get { return shared; } set { shared = value; instanced = false; } }

        // As in Unity, the first read of material gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (!instanced && shared != null)
                {
                    shared = new Material(shared) { name = shared.name + " (Instance)" };
                    instanced = true;
                }
                return shared;
            }
            set { shared = value; instanced = true; }
        }

        // Width and height in world units before the transform's scale, and the pivot as a fraction of them.
        internal virtual bool QuadSize(out Vector2 size, out Vector2 pivot)
        {
            size = Vector2.one;
            pivot = new Vector2(0.5f, 0.5f);
            return true;
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        internal override bool QuadSize(out Vector2 size, out Vector2 pivot)
        {
            size = Vector2.zero;
            pivot = Vector2.zero;
            if (sprite == null) return false;
            Rect r = sprite.rect;
            size = new Vector2(r.width / sprite.pixelsPerUnit, r.height / sprite.pixelsPerUnit);
            pivot = new Vector2(r.width > 0 ? sprite.pivot.x / r.width : 0.5f, r.height > 0 ? sprite.pivot.y / r.height : 0.5f);
            return true;
        }
    }

    public struct Ray
    {
        Vector3 dir;
        public Vector3 origin;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }
        public Vector3 direction { get { return dir; } set { dir = value.normalized; } }
        public Vector3 GetPoint(float distance) { return origin + dir * distance; }
        public override string ToString() { return "Origin: " + origin + ", Dir: " + dir; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector2 textureCoord { get; set; }
        public float distance { get; set; }
        public Transform transform { get; set; }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }

        /// <summary>
        /// Every enabled renderer on an active object whose layer is in the mask is a quad in the XY plane at its
        /// position's z, sized by its lossy scale (times the sprite's size in world units for a SpriteRenderer) and
        /// placed by its pivot (the centre for other renderers); rotation is ignored. The nearest hit wins.
        /// textureCoord runs 0..1 from the quad's left and bottom edges.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default(RaycastHit);
            Vector3 d = direction.normalized;
            if (d.z == 0f) return false;
            bool found = false;
            foreach (Renderer r in Object.FindObjectsOfType<Renderer>())
            {
                if (!r.enabled || (layerMask & (1 << r.gameObject.layer)) == 0) continue;
                if (!r.QuadSize(out Vector2 size, out Vector2 pivot)) continue;
                Transform t = r.transform;
                Vector3 p = t.position, s = t.lossyScale;
                float distance = (p.z - origin.z) / d.z;
                if (distance < 0f || distance > maxDistance || (found && distance >= hitInfo.distance)) continue;
                Vector3 point = origin + d * distance;
                float w = size.x * s.x, h = size.y * s.y;
                if (w == 0f || h == 0f) continue;
                float u = (point.x - p.x) / w + pivot.x, v = (point.y - p.y) / h + pivot.y;
                if (u < 0f || u > 1f || v < 0f || v > 1f) continue;
                hitInfo = new RaycastHit { point = point, textureCoord = new Vector2(u, v), distance = distance, transform = t };
                found = true;
            }
            return found;
        }
    }

    /// <summary>
    /// Orthographic only, looking along +z from the transform's position (rotation ignored): the view is
    /// 2 * orthographicSize world units high over Screen.height pixels, and aspect times that wide.
    /// </summary>
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;

        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go != null ? go.GetComponent<Camera>() : null;
            }
        }

        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        float ViewHeight { get { return 2f * orthographicSize; } }
        float ViewWidth { get { return 2f * orthographicSize * aspect; } }

        public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
        public Vector3 ViewportToScreenPoint(Vector3 p) { return new Vector3(p.x * Screen.width, p.y * Screen.height, p.z); }

        // z of a viewport or screen point is the distance in front of the camera.
        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - 0.5f) * ViewWidth, c.y + (p.y - 0.5f) * ViewHeight, c.z + p.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3((w.x - c.x) / ViewWidth + 0.5f, (w.y - c.y) / ViewHeight + 0.5f, w.z - c.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(ScreenToViewportPoint(p)); }
        public Vector3 WorldToScreenPoint(Vector3 w) { return ViewportToScreenPoint(WorldToViewportPoint(w)); }

        // The ray starts on the near clip plane and runs along +z.
        public Ray ViewportPointToRay(Vector3 p)
        {
            return new Ray(ViewportToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), Vector3.forward);
        }
        public Ray ScreenPointToRay(Vector3 p) { return ViewportPointToRay(ScreenToViewportPoint(p)); }
    }
}
