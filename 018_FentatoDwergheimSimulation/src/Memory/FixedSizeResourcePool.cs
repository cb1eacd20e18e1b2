/*
 * Pre-creates a fixed number of instances through T's parameterless constructor and hands them out
 * last-in-first-out. Returned objects go back on the stack, so it can hold more than the starting
 * capacity.
 */
using System;
using System.Collections.Generic;

namespace Fentato.Dwergheim.Simulation.Memory
{
    internal sealed class FixedSizeResourcePool<T>
    {
        private readonly Stack<T> stack = new Stack<T>();

        internal FixedSizeResourcePool(int capacity)
        {
            for (var i = 0; i < capacity; i++)
            {
                var obj = Activator.CreateInstance<T>();
                stack.Push(obj);
            }
        }

        internal void Clear()
        {
            stack.Clear();
        }

        internal void Delete(T obj)
        {
            stack.Push(obj);
        }

        /// <summary>
        /// Once the stack is empty this returns default(T), which is null for reference types, and
        /// creates nothing new.
        /// </summary>
        internal T New()
        {
            var created = default(T);
            if (stack.Count > 0)
            {
                created = stack.Pop();
            }
            return created;
        }
    }
}
