/*
 * A plain stand-in for the Unity engine: the components the scripts use. What belongs to a
 * renderer, an audio device or a physics engine is recorded, not simulated: an Animator remembers
 * triggers, bools and states, an AudioSource that it plays, a Rigidbody2D the force it got, and a
 * screen read is a blank image. Raycasts and linecasts test the box colliders of active objects.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // What the stand-in remembers of the triggers it was given, in order.
        public readonly List<string> triggers = new List<string>();
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private string state = "New State";

        public void SetTrigger(string name) { triggers.Add(name); }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
        /// <summary>
        /// The state changes at once and the layer index is ignored, whereas in Unity a call to
        /// Play takes effect on the animator's next update.
        /// </summary>
        public void Play(string stateName) { state = stateName; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state }; }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) { return name == state; }
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class AnimationState
    {
        public AnimationClip clip;
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public string playing;

        public bool Play(string animation)
        {
            playing = animation;
            return this[animation] != null;
        }

        public AnimationState this[string name] { get { return clip != null && clip.name == name ? new AnimationState { clip = clip } : null; } }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }

    public class Rigidbody2D : Component
    {
        // The sum of the forces it was given.
        public Vector2 force;

        /// <summary>
        /// The force is only added up and nothing moves, whereas Unity's Rigidbody2D applies the
        /// force in its physics step.
        /// </summary>
        public void AddForce(Vector2 force) { this.force = this.force + force; }
    }

    public class Collider : Behaviour { }

    // A box of the given size around the object's position.
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Transform transform;
        public float distance;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float fraction;
    }

    public struct LayerMask
    {
        private static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
    }

    public static class Physics
    {
        // Where the line from origin along direction enters and leaves the box, in multiples of direction.
        internal static bool Cross(Vector3 origin, Vector3 direction, Vector3 center, Vector3 size, out float enter, out float exit)
        {
            enter = float.NegativeInfinity;
            exit = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float min = center[i] - size[i] / 2, max = center[i] + size[i] / 2;
                if (direction[i] == 0)
                {
                    if (origin[i] < min || origin[i] > max)
                        return false;
                    continue;
                }
                float t1 = (min - origin[i]) / direction[i], t2 = (max - origin[i]) / direction[i];
                enter = Math.Max(enter, Math.Min(t1, t2));
                exit = Math.Min(exit, Math.Max(t1, t2));
            }
            return enter <= exit;
        }

        // The nearest box collider on the ray, leaving out the Ignore Raycast layer.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            foreach (GameObject go in Engine.AllActive().Where(go => go.layer != LayerMask.NameToLayer("Ignore Raycast")))
            {
                BoxCollider box = go.GetComponent<BoxCollider>();
                // Only enabled BoxColliders count, as boxes centred on the object's position with
                // their size left unscaled and unrotated. Unity also tests other collider shapes
                // and uses the collider's center and the transform's scale and rotation.
                if (box != null && box.enabled && Cross(ray.origin, ray.direction, go.transform.position, box.size, out float enter, out float exit)
                    && exit >= 0 && Math.Max(enter, 0) <= maxDistance && Math.Max(enter, 0) < hitInfo.distance)
                    hitInfo = new RaycastHit { transform = go.transform, distance = Math.Max(enter, 0) };
            }
            return hitInfo.transform != null;
        }
    }

    public static class Physics2D
    {
        // Every 2D box collider that the segment crosses, nearest first.
        public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end)
        {
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            Vector3 direction = end - start;
            foreach (GameObject go in Engine.AllActive())
            {
                BoxCollider2D box = go.GetComponent<BoxCollider2D>();
                Vector3 size = new Vector3(box == null ? 0 : box.size.x, box == null ? 0 : box.size.y, float.PositiveInfinity);
                Vector3 center = new Vector3(go.transform.position.x, go.transform.position.y, 0);
                // Each box sits on the object's position with no offset, scale or rotation,
                // whereas Unity's BoxCollider2D uses its offset and the transform's scale and
                // rotation.
                if (box != null && box.enabled && Physics.Cross(start, direction, center, size, out float enter, out float exit) && exit >= 0 && enter <= 1)
                    hits.Add(new RaycastHit2D { collider = box, fraction = Math.Max(enter, 0), point = (Vector2)start + (Vector2)direction * Math.Max(enter, 0) });
            }
            return hits.OrderBy(h => h.fraction).ToArray();
        }
    }

    // An orthographic camera whose view is 10 world units high.
    public class Camera : Behaviour
    {
        private float aspectRatio;

        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        public float aspect { get { return aspectRatio > 0 ? aspectRatio : (float)Screen.width / Screen.height; } set { aspectRatio = value; } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float pixelsPerUnit = Screen.height / 10f;
            Vector3 center = transform.position;
            return new Vector3(center.x + (position.x - Screen.width / 2f) / pixelsPerUnit, center.y + (position.y - Screen.height / 2f) / pixelsPerUnit, center.z + position.z);
        }

        /// <summary>
        /// The ray always points along +z whatever the camera's rotation, whereas Unity's ray
        /// follows the camera's orientation.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), Vector3.forward); }
    }

    public class Canvas : Behaviour { }

    public class CanvasGroup : Component
    {
        public bool blocksRaycasts = true;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
    }

    public enum TextureFormat { RGB24 = 3 }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public readonly int width, height;
        private readonly byte[] rgb;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            rgb = new byte[width * height * 3];
        }

        // There is no renderer: the screen reads as black.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = destY; y < Math.Min(height, destY + (int)source.height); y++)
                Array.Clear(rgb, (y * width + destX) * 3, Math.Min(width - destX, (int)source.width) * 3);
        }

        /// <summary>
        /// The body is empty here, whereas Unity's Apply uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply(bool updateMipmaps) { }

        public byte[] EncodeToPNG()
        {
            MemoryStream pixels = new MemoryStream();
            using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
                for (int y = height - 1; y >= 0; y--)
                {
                    z.WriteByte(0);
                    z.Write(rgb, y * width * 3, width * 3);
                }
            byte[] header = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(header, width);
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
            header[8] = 8;
            header[9] = 2;
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", pixels.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void Chunk(Stream png, string type, byte[] data)
        {
            byte[] typed = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (byte b in typed)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            byte[] number = new byte[4];
            BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
            png.Write(number);
            png.Write(typed);
            BinaryPrimitives.WriteUInt32BigEndian(number, ~crc);
            png.Write(number);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public Sprite overrideSprite;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
}
