// Stand-in for the Unity engine (UnityEngine): screen, camera, touch ray casts and what is drawn.
// Nothing is rendered: sprites, textures and particles only hold their state, and a screenshot is
// a blank image of the screen's size.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Camera math and ray casts ignore rotation and scale and treat every camera as orthographic
    /// and looking along +z; DrawTexture only records its rectangle and texture for a host to show.
    /// </summary>
    public static class Screen
    {
        public static int width = 640;
        public static int height = 960;
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 5;

        /// <summary>The first active camera.</summary>
        public static Camera main
        {
            get
            {
                // Any active camera qualifies here, while Unity's main camera must also be enabled
                // and tagged MainCamera.
                foreach (GameObject go in GameObject.scene)
                    if (!go.destroyed && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c) return c;
                return null;
            }
        }

        Rect PixelRect() { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }

        /// <summary>Orthographic: the ray starts at the world point under the pixel and looks along +z.</summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            Rect p = PixelRect();
            float aspect = p.width / p.height;
            float vx = (pos.x - p.x) / p.width, vy = (pos.y - p.y) / p.height;
            Vector3 c = transform.position;
            // The ray starts at the camera's own depth, while Unity starts an orthographic ray at
            // the near clip plane.
            return new Ray(new Vector3(c.x + (2 * vx - 1) * orthographicSize * aspect, c.y + (2 * vy - 1) * orthographicSize, c.z), new Vector3(0, 0, 1));
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Rect p = PixelRect();
            float aspect = p.width / p.height;
            Vector3 c = transform.position;
            float vx = ((world.x - c.x) / (orthographicSize * aspect) + 1) / 2, vy = ((world.y - c.y) / orthographicSize + 1) / 2;
            return new Vector3(p.x + vx * p.width, p.y + vy * p.height, world.z - c.z);
        }
    }

    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>The nearest active box collider that the ray passes through.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            foreach (GameObject go in GameObject.scene)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (!(c is BoxCollider b)) continue;
                    Vector3 center = go.transform.position + b.center;
                    // Only the ray's origin is used, as if it looked along +z, while Unity follows
                    // the ray's direction.
                    if (System.Math.Abs(ray.origin.x - center.x) > b.size.x / 2 || System.Math.Abs(ray.origin.y - center.y) > b.size.y / 2) continue;
                    float distance = center.z - b.size.z / 2 - ray.origin.z;
                    if (distance < 0 || (hit.collider != null && distance >= hit.distance)) continue;
                    hit.collider = b;
                    hit.distance = distance;
                }
            }
            return hit.collider != null;
        }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { }

    public class Material
    {
        public Color color = Color.white;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public Material material = new Material();

        internal override Component Clone()
        {
            var c = (SpriteRenderer)base.Clone();
            c.material = new Material { color = material.color };
            return c;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
    }

    public static class GUI
    {
        /// <summary>What OnGUI drew in the last frame, for a host to show.</summary>
        public static readonly List<KeyValuePair<Rect, Texture>> drawn = new List<KeyValuePair<Rect, Texture>>();

        public static void DrawTexture(Rect position, Texture image) { drawn.Add(new KeyValuePair<Rect, Texture>(position, image)); }
    }

    public static class ScreenCapture
    {
        /// <summary>Writes a blank PNG of the screen's size under persistentDataPath.</summary>
        public static void CaptureScreenshot(string filename)
        {
            // The file is written at once, while Unity writes a screenshot after the frame is
            // rendered.
            string path = System.IO.Path.Combine(Application.persistentDataPath, filename);
            var raw = new System.IO.MemoryStream();
            byte[] row = new byte[1 + Screen.width * 3];
            for (int i = 1; i < row.Length; i++) row[i] = 255;
            using (var z = new System.IO.Compression.ZLibStream(raw, System.IO.Compression.CompressionLevel.Optimal, true))
                for (int y = 0; y < Screen.height; y++) z.Write(row, 0, row.Length);
            var png = new System.IO.MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new System.IO.MemoryStream();
            WriteInt(header, Screen.width); WriteInt(header, Screen.height);
            header.Write(new byte[] { 8, 2, 0, 0, 0 });
            Chunk(png, "IHDR", header.ToArray());
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            System.IO.File.WriteAllBytes(path, png.ToArray());
            Debug.Log("screenshot written: " + path);
        }

        static void WriteInt(System.IO.Stream s, int v) { s.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }); }

        static void Chunk(System.IO.Stream s, string type, byte[] data)
        {
            WriteInt(s, data.Length);
            byte[] body = new byte[4 + data.Length];
            System.Text.Encoding.ASCII.GetBytes(type).CopyTo(body, 0);
            data.CopyTo(body, 4);
            s.Write(body);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            WriteInt(s, (int)~crc);
        }
    }
}
