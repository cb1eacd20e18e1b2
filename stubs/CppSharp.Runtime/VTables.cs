// Stand-in for the CppSharp runtime (not served by the registry): the native vtables of one
// wrapped object, written from the generated kit bindings that use it.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CppSharp.Runtime
{
    /// <summary>
    /// The native vtable pointers of an object (one per polymorphic base) and the delegates made
    /// from their slots.
    /// </summary>
    public unsafe struct VTables
    {
        public IntPtr[] Tables { get; set; }

        public Delegate[][] Methods { get; set; }

        /// <summary>True while no delegate cache is set: the tables were only read from the instance.</summary>
        public bool IsTransient => Methods == null;

        public bool IsEmpty => Tables == null;

        public VTables(IntPtr[] tables, Delegate[][] methods = null)
        {
            Tables = tables;
            Methods = methods;
        }

        /// <summary>
        /// The delegate for a native slot: the cached one, or one made from the function pointer
        /// in that slot (and cached when a cache exists).
        /// </summary>
        public T GetMethodDelegate<T>(short table, int slot, short specialization = 0) where T : Delegate
        {
            var cache = Methods?[table];
            if (cache != null && cache[slot] is T cached)
                return cached;
            var pointer = ((IntPtr*) Tables[table])[slot];
            var method = Marshal.GetDelegateForFunctionPointer<T>(pointer);
            if (cache != null)
                cache[slot] = method;
            return method;
        }

        /// <summary>
        /// Copies size slots of the instance's vtable at offset (bytes) into new unmanaged memory,
        /// together with the offsetRTTI words before them (offset to top, type info), records the
        /// block in cache and returns a pointer to the copied slots.
        /// </summary>
        public static IntPtr* CloneTable(List<SafeUnmanagedMemoryHandle> cache, IntPtr instance, int offset, int size, int offsetRTTI)
        {
            var words = size + offsetRTTI;
            var source = (IntPtr*) (*(IntPtr*) instance + offset) - offsetRTTI;
            var block = Marshal.AllocHGlobal(words * sizeof(IntPtr));
            var entries = (IntPtr*) block;
            for (var i = 0; i < words; i++)
                entries[i] = source[i];
            cache.Add(new SafeUnmanagedMemoryHandle(block, true));
            return entries + offsetRTTI;
        }
    }
}
