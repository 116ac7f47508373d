// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement): game objects and their
// components, transforms, time, scenes, PlayerPrefs, logging and the one physics query the scripts
// make. Written from the game's calls. Rotations are kept as Euler angles: Rotate adds to them,
// which is exact for the turns about one axis that the scripts make. Engine.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        public override string ToString() => name;
    }
    public class Sprite : Object { }
    public class Material : Object { }
    public class AnimationClip : Object { }

    public class GameObject
    {
        public string name, tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.gameObject.GetComponent<T>() is T found) return found;
            return default;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>() =>
            gameObject.components.OfType<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.clock + time));
        public void StartCoroutine(IEnumerator routine) => Engine.Step(routine);
        public static void print(object message) => Debug.Log(message);
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        /// <summary>
        /// In this stub position is stored per object and does not follow the parent, unlike Unity,
        /// where moving a parent moves its children.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation;
        internal readonly List<Transform> children = new();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }

        public Transform GetChild(int index) => children[index];

        /// <summary>The facing: world +Z turned by the rotation's pitch and yaw.</summary>
        public Vector3 forward
        {
            get
            {
                var (x, y) = (rotation.eulerAngles.x * MathF.PI / 180, rotation.eulerAngles.y * MathF.PI / 180);
                return new(MathF.Sin(y) * MathF.Cos(x), -MathF.Sin(x), MathF.Cos(y) * MathF.Cos(x));
            }
        }

        public void LookAt(Transform target)
        {
            var d = target.position - position;
            var flat = MathF.Sqrt(d.x * d.x + d.z * d.z);
            rotation = Quaternion.Euler(-MathF.Atan2(d.y, flat) * 180 / MathF.PI, MathF.Atan2(d.x, d.z) * 180 / MathF.PI, 0);
        }

        /// <summary>
        /// relativeTo is ignored in this stub, unlike Unity, which turns about local axes for
        /// Space.Self.
        /// </summary>
        public void Rotate(float x, float y, float z, Space relativeTo = Space.Self) =>
            rotation = Quaternion.Euler(rotation.eulerAngles.x + x, rotation.eulerAngles.y + y, rotation.eulerAngles.z + z);
    }

    public struct Vector2
    {
        public float x, y;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
        static float Wrap(float angle) => (angle % 360 + 360) % 360;
        public static Quaternion Euler(float x, float y, float z) => new() { eulerAngles = new(Wrap(x), Wrap(y), Wrap(z)) };
        public override string ToString() => eulerAngles.ToString();
    }

    public static class Time
    {
        public static float timeScale = 1, deltaTime;
    }

    public static class Application
    {
        public static int loadedLevel => Engine.scene.buildIndex;
        public static void LoadLevel(int index) => Engine.pending = index;
        public static void LoadLevel(string name) => Engine.pending = Engine.scenes.FindIndex(s => s.name == name);
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.quit = true;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// In this stub values live only in memory, unlike Unity, which persists PlayerPrefs
        /// between runs.
        /// </summary>
        public static readonly Dictionary<string, int> ints = new();
        public static readonly Dictionary<string, float> floats = new();
        public static int GetInt(string key) => ints.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => ints[key] = value;
        public static float GetFloat(string key) => floats.GetValueOrDefault(key);
        public static void SetFloat(string key, float value) => floats[key] = value;

        public static void DeleteAll()
        {
            ints.Clear();
            floats.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log(message?.ToString());
    }

    public static class Mathf
    {
        public static float Round(float f) => (float)Math.Round(f);
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class Camera : Behaviour { }
    public class Collider : Behaviour { }
    public class BoxCollider : Collider { }

    public class Collision
    {
        public GameObject gameObject;
    }

    public enum RigidbodyConstraints { None, FreezePosition }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> bools = new();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }

    public class MeshRenderer : Behaviour
    {
        Material[] slots = new Material[0];

        public Material[] materials
        {
            get => (Material[])slots.Clone();
            set => slots = (Material[])value.Clone();
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>The nearest active, enabled collider whose object lies ahead on the ray, within half a unit of it.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            // In this stub a collider counts as its object's position with half a unit of
            // tolerance, whatever its size, unlike Unity, which tests the collider's shape.
            var ray = direction * (1 / direction.magnitude);
            hitInfo = default;
            var nearest = float.MaxValue;
            foreach (var collider in Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled))
            {
                var offset = collider.transform.position - origin;
                var along = Vector3.Dot(offset, ray);
                if (along > 0 && along < nearest && (offset - ray * along).magnitude <= 0.5f)
                {
                    nearest = along;
                    hitInfo.collider = collider;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => Engine.scene;
    }
}
