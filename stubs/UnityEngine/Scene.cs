// Stand-in for the game engine's scene objects (GameObject, Transform): a plain in-memory scene
// with the engine's meaning of names, activity, hierarchy and local and world space.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject
    {
        private static readonly List<GameObject> scene = new List<GameObject>();

        public string name;
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name) : this(name, true)
        {
        }

        /// <summary>An object outside the scene is an asset, such as a loaded prefab.</summary>
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform(this);
            if (inScene)
            {
                scene.Add(this);
            }
        }

        public bool activeInHierarchy =>
            activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        /// <summary>Only active objects in the scene are found.</summary>
        public static GameObject Find(string name)
        {
            return scene.Find(go => go.name == name && go.activeInHierarchy);
        }

        /// <summary>Copies the object and its children into the scene as "Name(Clone)".</summary>
        public static GameObject Instantiate(GameObject original)
        {
            var clone = Clone(original, null);
            clone.name = original.name + "(Clone)";
            return clone;
        }

        private static GameObject Clone(GameObject original, Transform parent)
        {
            // Only the name, layer, active state and local position, rotation and scale are
            // copied, with the same for each child. Unity's Instantiate also copies every
            // component on the object and its children.
            var clone = new GameObject(original.name) { layer = original.layer, activeSelf = original.activeSelf };
            clone.transform.parent = parent;
            clone.transform.localPosition = original.transform.localPosition;
            clone.transform.localRotation = original.transform.localRotation;
            clone.transform.localScale = original.transform.localScale;
            foreach (Transform child in original.transform)
            {
                Clone(child.gameObject, clone.transform);
            }
            return clone;
        }

        /// <summary>Takes the object and its children out of the scene.</summary>
        public static void Destroy(GameObject obj)
        {
            // Takes the object and its children out of the scene at once, where Unity waits until
            // the end of the current frame. The reference also stays non-null here, whereas
            // Unity's overloaded == makes a destroyed object compare equal to null, so checks such
            // as agentObj != null still pass after Destroy.
            obj.transform.parent = null;
            RemoveFromScene(obj);
        }

        private static void RemoveFromScene(GameObject obj)
        {
            scene.Remove(obj);
            foreach (Transform child in obj.transform)
            {
                RemoveFromScene(child.gameObject);
            }
        }
    }

    /// <summary>Position, rotation and scale relative to the parent; enumerates its direct children.</summary>
    public class Transform : IEnumerable
    {
        private Transform _parent;
        private readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal Transform(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }

        public GameObject gameObject { get; }

        /// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
        public Transform parent
        {
            get => _parent;
            set
            {
                var worldPosition = position;
                var worldRotation = rotation;
                var worldScale = lossyScale;
                _parent?.children.Remove(this);
                _parent = value;
                _parent?.children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
                localScale = _parent == null
                    ? worldScale
                    : Vector3.From(worldScale.Numerics / _parent.lossyScale.Numerics);
            }
        }

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.TransformPoint(localPosition);
            set => localPosition = _parent == null ? value : _parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => _parent == null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 localEulerAngles
        {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value);
        }

        public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);

        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 TransformPoint(Vector3 point)
        {
            var inParent = localPosition + localRotation * Vector3.Scale(localScale, point);
            return _parent == null ? inParent : _parent.TransformPoint(inParent);
        }

        public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            var inParent = _parent == null ? point : _parent.InverseTransformPoint(point);
            var scaled = Quaternion.Inverse(localRotation) * (inParent - localPosition);
            return Vector3.From(scaled.Numerics / localScale.Numerics);
        }

        public Vector3 InverseTransformPoint(float x, float y, float z) => InverseTransformPoint(new Vector3(x, y, z));

        /// <summary>Turns the forward axis to the point, keeping up towards the world's up.</summary>
        public void LookAt(Vector3 worldPosition)
        {
            rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);
        }

        /// <summary>Turns angle degrees around the world axis through point, position and rotation alike.</summary>
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }

        /// <summary>Finds a descendant by a path of child names separated by '/'.</summary>
        public Transform Find(string path)
        {
            var found = this;
            foreach (var name in path.Split('/'))
            {
                found = found.children.Find(child => child.gameObject.name == name);
                if (found == null)
                {
                    return null;
                }
            }
            return found;
        }

        public Transform FindChild(string path) => Find(path);

        public IEnumerator GetEnumerator() => children.GetEnumerator();
    }
}
