/*
 * Concrete subclass of the abstract BStatable, used wherever a native block must be wrapped. It
 * adds only construction paths, from a pointer or from a copied value.
 */
namespace Fentato.Storage
{
    using System;
    using System.Runtime.InteropServices;

    public unsafe class BStatableInternal : global::Fentato.Storage.BStatable, IDisposable
    {
        /// <summary>
        /// Makes a plain bitwise copy into a new unmanaged block; no native copy constructor runs.
        /// </summary>
        private static void* __CopyValue(global::Fentato.Storage.BStatable.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BStatable.__Internal));
            *(global::Fentato.Storage.BStatable.__Internal*) ret = native;
            return ret.ToPointer();
        }

        internal BStatableInternal(global::Fentato.Storage.BStatable.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        internal BStatableInternal(void* native, bool skipVTables = false)
            : base(native, skipVTables)
        {
        }
    }
}
