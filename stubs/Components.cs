// Stand-in for the Unity engine: the components and assets that the game's scripts use. No sound device, renderer
// or Android activity is driven: their state is kept, and the activity's calls are printed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class HideInInspector : Attribute { }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public class Camera : Component
    {
        public static Camera main => Engine.Active().SelectMany(g => g.components.OfType<Camera>()).FirstOrDefault();

        // No projection is modelled: the ray leaves the camera along its forward direction, as from the viewport's centre.
        public Ray ViewportPointToRay(Vector3 position) => new Ray(transform.position, transform.rotation * Vector3.forward);
    }

    public class Light : Component
    {
        public float range = 10;
    }

    public class Collider : Component { }

    // A box with its center and size in its object's space, turned with the object.
    public class BoxCollider : Collider
    {
        public Vector3 center, size = new Vector3(1, 1, 1);

        internal bool Cast(Ray ray, float maxDistance, out float distance)
        {
            Quaternion inverse = Quaternion.Inverse(transform.rotation);
            Vector3 o = inverse * (ray.origin - transform.position) - center, d = inverse * ray.direction;
            float[] origin = { o.x, o.y, o.z }, direction = { d.x, d.y, d.z }, half = { size.x / 2, size.y / 2, size.z / 2 };
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(direction[i]) < 1e-9f)
                {
                    if (Math.Abs(origin[i]) > half[i]) near = float.PositiveInfinity;
                    continue;
                }
                float t1 = (-half[i] - origin[i]) / direction[i], t2 = (half[i] - origin[i]) / direction[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            // A box that holds the ray's origin is not hit.
            return near > 0 && near <= far && near <= maxDistance;
        }
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) =>
            Raycast(new Ray(origin, direction), out _, maxDistance);

        // Against the active box colliders: the nearest hit wins.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            foreach (BoxCollider box in Engine.Active().SelectMany(g => g.components.OfType<BoxCollider>()))
                if (box.Cast(ray, maxDistance, out float d) && d < hitInfo.distance)
                    hitInfo = new RaycastHit { collider = box, point = ray.origin + ray.direction * d, distance = d };
            return hitInfo.collider != null;
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public Material() { }
        public Material(Material source)
        {
            name = source.name;
            foreach (var p in source.properties) properties[p.Key] = p.Value;
        }

        public void SetFloat(string name, float value) => properties[name] = value;
        public void SetVector(string name, Vector4 value) => properties[name] = value;
        public void SetTexture(string name, Texture2D value) => properties[name] = value;
        public float GetFloat(string name) => properties.TryGetValue(name, out object v) ? (float)v : 0;
        public Vector4 GetVector(string name) => properties.TryGetValue(name, out object v) ? (Vector4)v : default;
        public Texture2D GetTexture(string name) => properties.TryGetValue(name, out object v) ? (Texture2D)v : null;
    }

    public class MeshRenderer : Component
    {
        public Material sharedMaterial;
        bool ownMaterial;

        // The first read gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (!ownMaterial && sharedMaterial != null) sharedMaterial = new Material(sharedMaterial);
                ownMaterial = true;
                return sharedMaterial;
            }
        }
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    // Drawn only in the editor: here they do nothing.
    public static class Gizmos
    {
        public static Color color;

        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    // The Android activity is not rebuilt: its stand-in prints each call with its arguments.
    public class AndroidJavaObject
    {
        readonly string javaName;

        public AndroidJavaObject(string className) { javaName = className; }

        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject(javaName + "." + fieldName);

        public void Call(string methodName, params object[] args) =>
            Console.WriteLine($"Android {javaName}.{methodName}({string.Join(", ", args)})");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
