// Replacement for the UnityScript runtime (UnityScript.Lang), which the compiled UnityScript
// files call: the growable Array.
using System.Collections;
using System.Collections.Generic;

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
