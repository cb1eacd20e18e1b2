using System;

namespace Fentato.AI
{
    /// <summary>
    /// The open list of a route search: a binary heap of at most maxSize nodes, lowest Priority
    /// first. A node pushed onto a full queue is dropped, and HasDropped records that one was.
    /// </summary>
    public class FastPriorityQueue<T> where T : IEquatable<T>
    {
        private readonly RouteNode<T>[] heap;
        private int count;

        public FastPriorityQueue(int maxSize)
        {
            this.heap = new RouteNode<T>[maxSize];
        }

        public int Count => this.count;

        /// <summary>
        /// Set when a push found the queue full, until Clear.
        /// </summary>
        public bool HasDropped { get; private set; }

        /// <summary>
        /// In heap order, not priority order.
        /// </summary>
        public RouteNode<T> this[int index] => this.heap[index];

        public void Clear()
        {
            Array.Clear(this.heap, 0, this.count);
            this.count = 0;
            this.HasDropped = false;
        }

        public void Push(RouteNode<T> node)
        {
            if (this.count == this.heap.Length)
            {
                this.HasDropped = true;
                return;
            }

            this.Place(node, this.count);
            this.count++;
            this.SiftUp(node.QueueIndex);
        }

        public RouteNode<T> Pop()
        {
            RouteNode<T> first = this.heap[0];
            this.count--;
            this.Place(this.heap[this.count], 0);
            this.heap[this.count] = null;
            if (this.count > 0)
            {
                this.SiftDown(0);
            }

            return first;
        }

        /// <summary>
        /// The heap index of a node for this value, or -1.
        /// </summary>
        public int IndexOf(T value)
        {
            for (int i = 0; i < this.count; i++)
            {
                if (this.heap[i].node.Equals(value))
                {
                    return i;
                }
            }

            return -1;
        }

        private void SiftUp(int index)
        {
            while (index > 0)
            {
                int parent = (index - 1) / 2;
                if (this.heap[parent].Priority <= this.heap[index].Priority)
                {
                    return;
                }

                this.Swap(index, parent);
                index = parent;
            }
        }

        private void SiftDown(int index)
        {
            while (true)
            {
                int smallest = index;
                int left = (2 * index) + 1;
                int right = left + 1;
                if (left < this.count && this.heap[left].Priority < this.heap[smallest].Priority)
                {
                    smallest = left;
                }

                if (right < this.count && this.heap[right].Priority < this.heap[smallest].Priority)
                {
                    smallest = right;
                }

                if (smallest == index)
                {
                    return;
                }

                this.Swap(index, smallest);
                index = smallest;
            }
        }

        private void Swap(int a, int b)
        {
            RouteNode<T> nodeA = this.heap[a];
            this.Place(this.heap[b], a);
            this.Place(nodeA, b);
        }

        private void Place(RouteNode<T> node, int index)
        {
            this.heap[index] = node;
            node.QueueIndex = index;
        }
    }
}
