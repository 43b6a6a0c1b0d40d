// Stand-in for the Unity engine's objects: Object (a destroyed object equals null), GameObject,
// Component and Transform. Scene objects are kept in creation order by Engine; a prefab is an asset
// outside the scene, never found and never run, until Instantiate puts a copy into the scene.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A GameObject's Transform sits outside its components list. So
    /// GetComponent&lt;Transform&gt;() gives null here, unlike Unity, and Instantiate leaves the
    /// copy's position at zero.
    /// </summary>
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null), bNull = ReferenceEquals(b, null);
            if (aNull || bNull)
            {
                return (aNull || a.destroyed) && (bNull || b.destroyed);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        // Takes effect at the end of the frame; until then the object is still found.
        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                Engine.Destroy(obj);
            }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject prefab = original as GameObject;
            if (prefab == null)
            {
                // A copy that is not a GameObject is shallow: its arrays and lists stay shared
                // with the original, where Unity copies serialized fields.
                Object copy = (Object)((Object)original).MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return (T)copy;
            }
            // Children and active state are not copied, whereas Unity copies the whole hierarchy.
            GameObject clone = new GameObject(prefab.name + "(Clone)");
            clone.tag = prefab.tag;
            foreach (Component component in prefab.components)
            {
                Component copy = (Component)((Object)component).MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            Engine.Refresh(clone);
            return clone as T;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject gameObject in Engine.sceneObjects)
            {
                if (gameObject.activeInHierarchy)
                {
                    foreach (Component component in gameObject.components)
                    {
                        if (type.IsInstanceOfType(component))
                        {
                            return component;
                        }
                    }
                }
            }
            return null;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool inScene;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; }
        public Transform transform { get; private set; }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            activeSelf = true;
            transform = new Transform();
            transform.gameObject = this;
            if (inScene)
            {
                Engine.objects.Add(this);
            }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeInHierarchy
        {
            get { return inScene && activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public static GameObject Find(string name)
        {
            // A name with a slash is matched whole, where Unity reads it as a path.
            return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject FindWithTag(string tag)
        {
            // An undefined tag gives null here, where Unity throws.
            return Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Refresh(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            Engine.Refresh(this);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    // Positions are kept as world positions, so SetParent always keeps them.
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 position;
        public Quaternion localRotation;

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (!ReferenceEquals(parent, null))
            {
                parent.children.Remove(this);
            }
            parent = newParent;
            if (!ReferenceEquals(parent, null))
            {
                parent.children.Add(this);
            }
            Engine.Refresh(gameObject);
        }
    }
}
