using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace GraphComponent
{
    /// <summary>
    /// Read-only list sorted once when it is built. The sort is stable, so items that compare
    /// equal keep their given order.
    /// </summary>
    public class SortedList<T> : IReadOnlyList<T> where T : IComparable<T>
    {
        private readonly List<T> items;

        public SortedList(IEnumerable<T> items)
        {
            this.items = items.OrderBy(item => item).ToList();
        }

        public int Count
        {
            get { return items.Count; }
        }

        public T this[int index]
        {
            get { return items[index]; }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
