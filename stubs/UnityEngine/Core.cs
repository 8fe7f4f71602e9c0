// Stand-in for the Unity engine (UnityEngine): objects, components, the transform hierarchy and the
// MonoBehaviour lifecycle with coroutines and Invoke, as Unity documents them, in the plainest form.
// Only the members that the game's scripts, the other stand-ins and the start call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int counter;
        internal readonly int id = ++counter;
        /// <summary>
        /// Destroyed objects stay non-null in this stub, since Object defines no == operator,
        /// unlike Unity, where a destroyed object compares equal to null; so a script's null check
        /// does not notice a destruction here.
        /// </summary>
        internal bool destroyed;
        public virtual string name { get; set; }

        // Unity destroys at the end of the frame.
        public static void Destroy(Object obj) { Host.destroyQueue.Add(obj); }

        public static T[] FindObjectsOfType<T>() =>
            Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        /// <summary>
        /// Gives the bare name, unlike Unity, whose ToString adds the type in brackets after the
        /// name.
        /// </summary>
        public override string ToString() => name;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour m && activeInHierarchy) m.Wake();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            transform.Subtree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        public void SetActive(bool value)
        {
            if (activeSelf != value) ChangeActivity(() => activeSelf = value);
        }

        // Runs a change and sends OnEnable/OnDisable to each object below whose activity it changed.
        internal void ChangeActivity(Action change)
        {
            var subtree = transform.Subtree().ToList();
            var was = subtree.Select(g => g.activeInHierarchy).ToList();
            change();
            for (int i = 0; i < subtree.Count; i++)
                if (was[i] != subtree[i].activeInHierarchy) subtree[i].Activated(!was[i]);
        }

        internal void Activated(bool on)
        {
            foreach (var m in components.OfType<MonoBehaviour>().ToList())
                if (on) m.Wake(); else m.Sleep();
        }

        /// <summary>
        /// A tag that was never defined gives null in this stub, unlike Unity, which throws for an
        /// undefined tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Host.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour m && m.awoken && gameObject.activeInHierarchy) m.Send(value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class YieldInstruction { }
    public class Coroutine : YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        class Routine { public IEnumerator body; public int frame; public float wakeAt; }
        class Invocation { public string method; public float at, repeat; }

        internal bool awoken, started;
        readonly List<Routine> routines = new List<Routine>();
        readonly List<Invocation> invocations = new List<Invocation>();

        internal void Wake()
        {
            if (Host.building) return;
            if (!awoken) { awoken = true; Send("Awake"); }
            if (enabled) Send("OnEnable");
        }

        internal void Sleep()
        {
            if (awoken && enabled) Send("OnDisable");
            routines.Clear();
        }

        internal void Send(string method, params object[] args) => Host.Call(this, method, args);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var r = new Routine { body = routine };
            routines.Add(r);
            Advance(r);
            return new Coroutine();
        }

        void Advance(Routine r)
        {
            // Any yielded value other than WaitForSeconds resumes the routine on the next frame,
            // so yielding a Coroutine does not wait for it, unlike Unity, which waits until that
            // inner routine finishes.
            if (!r.body.MoveNext()) { routines.Remove(r); return; }
            r.frame = Host.frame;
            r.wakeAt = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        public void StopAllCoroutines() => routines.Clear();

        // Unity stops by name only the coroutines started by name; the scripts start none so.
        public void StopCoroutine(string methodName) { }

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            invocations.Add(new Invocation { method = methodName, at = Time.time + time, repeat = repeatRate });

        public void CancelInvoke() => invocations.Clear();
        public void CancelInvoke(string methodName) => invocations.RemoveAll(i => i.method == methodName);

        internal void RunTimers()
        {
            foreach (var i in invocations.ToList())
            {
                if (!invocations.Contains(i) || Time.time < i.at - 1e-4f) continue;
                if (i.repeat < 0) invocations.Remove(i); else i.at += i.repeat;
                Send(i.method);
            }
            foreach (var r in routines.ToList())
                if (routines.Contains(r) && Host.frame > r.frame && Time.time >= r.wakeAt - 1e-4f) Advance(r);
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        // Setting the parent keeps the world position and rotation.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var p = position;
                var r = rotation;
                gameObject.ChangeActivity(() =>
                {
                    parentTransform?.children.Remove(this);
                    parentTransform = value;
                    value?.children.Add(this);
                });
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            // Position ignores every localScale, in both the getter and the setter, unlike Unity,
            // where a parent's scale stretches the child's offset; e.g. local (1,0,0) under an
            // unrotated parent at the origin with scale 2 is (1,0,0) here but (2,0,0) in Unity.
            get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform FindChild(string name) => Find(name);

        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.name == part)) == null) return null;
            return t;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        internal IEnumerable<GameObject> Subtree() =>
            new[] { gameObject }.Concat(children.ToList().SelectMany(c => c.Subtree()));
    }
}
