// Stand-in for the Spine runtime's Spine.ExposedList: a list whose backing array (Items) and Count
// are open fields.
using System;

namespace Spine
{
    public class ExposedList<T>
    {
        public T[] Items = new T[4];
        public int Count;

        public void Add(T item)
        {
            if (Count == Items.Length)
            {
                Array.Resize(ref Items, Math.Max(4, Items.Length * 2));
            }
            Items[Count++] = item;
        }
    }
}
