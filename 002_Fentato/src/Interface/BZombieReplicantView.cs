/*
 * Gives BZombieReplicantView the plumbing for wrapping native pointers: an opaque native pointer,
 * an ownership flag, and a map of weak references from native pointers to their managed wrappers,
 * so a pointer that was seen before can be resolved to its existing wrapper.
 */
namespace Fentato.Interface
{
    using System;
    using System.Runtime.InteropServices;
    using Fentato.App;
    using Fentato.Support;

    public unsafe partial class BZombieReplicantView
    {
        /// <summary>
        /// The native layout is opaque to the bindings: they only hold pointers to it.
        /// </summary>
        public partial struct __Internal
        {
        }

        /// <summary>
        /// True only when this wrapper allocated its native memory, which happens through the
        /// private __Internal constructor.
        /// </summary>
        protected bool __ownsNativeInstance;

        /// <summary>
        /// Holds weak references, so an entry does not keep a wrapper alive; a lookup fails once
        /// the wrapper has been collected.
        /// </summary>
        internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, System.WeakReference<global::Fentato.Interface.BZombieReplicantView>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, System.WeakReference<global::Fentato.Interface.BZombieReplicantView>>();

        public IntPtr __Instance { get; protected set; }

        /// <summary>
        /// Overwrites any earlier entry for the same pointer.
        /// </summary>
        internal static void __RecordNativeToManagedMapping(IntPtr native, global::Fentato.Interface.BZombieReplicantView managed)
        {
            NativeToManagedMap[native] = new System.WeakReference<global::Fentato.Interface.BZombieReplicantView>(managed);
        }

        /// <summary>
        /// Succeeds only when an entry exists and its wrapper is still alive; otherwise managed
        /// stays null.
        /// </summary>
        internal static bool __TryGetNativeToManagedMapping(IntPtr native, out global::Fentato.Interface.BZombieReplicantView managed)
        {
            managed = null;
            return NativeToManagedMap.TryGetValue(native, out var wr) && wr.TryGetTarget(out managed);
        }

        internal static global::Fentato.Interface.BZombieReplicantView __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new global::Fentato.Interface.BZombieReplicantView(native.ToPointer(), skipVTables);
        }

        /// <summary>
        /// Reuses a live mapped wrapper when one exists; a new wrapper is recorded only when
        /// saveInstance is true.
        /// </summary>
        internal static global::Fentato.Interface.BZombieReplicantView __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            if (__TryGetNativeToManagedMapping(native, out var copiedResult))
                return (global::Fentato.Interface.BZombieReplicantView) copiedResult;
            var result = global::Fentato.Interface.BZombieReplicantView.__CreateInstance(native, skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, result);
            return result;
        }

        internal static global::Fentato.Interface.BZombieReplicantView __CreateInstance(global::Fentato.Interface.BZombieReplicantView.__Internal native, bool skipVTables = false)
        {
            return new global::Fentato.Interface.BZombieReplicantView(native, skipVTables);
        }

        /// <summary>
        /// Copies the layout bitwise into newly allocated memory, with no native copy constructor
        /// involved.
        /// </summary>
        private static void* __CopyValue(global::Fentato.Interface.BZombieReplicantView.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BZombieReplicantView.__Internal));
            *((global::Fentato.Interface.BZombieReplicantView.__Internal*) ret) = native;
            return (void*) ret;
        }

        private BZombieReplicantView(global::Fentato.Interface.BZombieReplicantView.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// Only stores the pointer: it neither takes ownership nor records a mapping, and a null
        /// pointer leaves __Instance at zero.
        /// </summary>
        protected BZombieReplicantView(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new global::System.IntPtr(native);
        }
    }
}
