// Stand-in for UnityEngine.Object: the base of every engine object, with the engine's null rules
// (a destroyed object equals null) and Instantiate / Destroy.
namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
            {
                return IsNull(a) && IsNull(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            return (other == null || o != null) && this == o;
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        /// <summary>Clones a whole object tree with its scripts into the scene.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Instantiate(original);
        }

        public static void Destroy(Object obj)
        {
            if (IsNull(obj))
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                go.transform.Detach();
                go.MarkDestroyed();
                return;
            }
            Component c = obj as Component;
            if (c != null && !(c is Transform))
            {
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }
    }
}

namespace UnityEngine.UI
{
    // The scripts import this namespace; nothing in it is used.
    internal class NamespacePlaceholder
    {
    }
}

namespace UnityEngine.SceneManagement
{
    // The scripts import this namespace; nothing in it is used.
    internal class NamespacePlaceholder
    {
    }
}
