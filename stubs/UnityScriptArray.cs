// Replacement for UnityScript's runtime Array class (outside code that no registry serves): a
// growable list of objects made from its items.
using System.Collections;

namespace UnityScript.Lang
{
    public class Array : CollectionBase
    {
        public Array(params object[] items) { foreach (object item in items) List.Add(item); }
        public object this[int index] => List[index];
    }
}
