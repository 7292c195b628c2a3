using System.Collections.Generic;

namespace Map.Host.Connect.Common
{
    /// <summary>
    /// Priority queue of cells for polylabel: pop returns the cell with the greatest max (the most
    /// promising cell). A binary heap kept in a list.
    /// </summary>
    public class TinyQueue
    {
        private readonly List<Cell> data = new List<Cell>();

        public int length
        {
            get { return data.Count; }
        }

        public void push(Cell item)
        {
            data.Add(item);
            int pos = data.Count - 1;
            while (pos > 0)
            {
                int parent = (pos - 1) / 2;
                if (data[parent].max >= item.max) break;
                data[pos] = data[parent];
                pos = parent;
            }
            data[pos] = item;
        }

        public Cell pop()
        {
            Cell top = data[0];
            Cell last = data[data.Count - 1];
            data.RemoveAt(data.Count - 1);
            if (data.Count == 0) return top;

            int pos = 0;
            while (true)
            {
                int best = 2 * pos + 1;
                if (best >= data.Count) break;
                if (best + 1 < data.Count && data[best + 1].max > data[best].max) best++;
                if (last.max >= data[best].max) break;
                data[pos] = data[best];
                pos = best;
            }
            data[pos] = last;
            return top;
        }
    }
}
