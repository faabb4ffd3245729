// Replacement for the UnityScript runtime (Boo.Lang.Runtime and UnityScript.Lang), which the
// compiled UnityScript files call: joining strings and the growable Array.
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string left, string right) { return left + right; }
        public static string op_Addition(string left, object right) { return left + right; }
        public static string op_Addition(object left, string right) { return left + right; }
    }
}

namespace UnityScript.Lang
{
    public class Array : IEnumerable
    {
        List<object> m_items = new List<object>();

        public int length { get { return m_items.Count; } }
        public int Count { get { return m_items.Count; } }

        public object this[int index] { get { return m_items[index]; } set { m_items[index] = value; } }

        public void Push(object item) { m_items.Add(item); }
        public void RemoveAt(int index) { m_items.RemoveAt(index); }
        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }
}
