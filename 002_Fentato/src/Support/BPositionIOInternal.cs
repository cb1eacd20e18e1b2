/*
 * Gives a concrete managed type for native positional I/O objects reached by pointer: its
 * overrides call the native method table directly, and copies it makes register in BDataIO's
 * address map.
 */
namespace Fentato.Support
{
    using global::System;
    using global::System.Runtime.InteropServices;
    using global::System.Security;

    public unsafe class BPositionIOInternal : global::Fentato.Support.BPositionIO, IDisposable
    {
        /// <summary>
        /// Bitwise copy into a new block, owned by the wrapper built from it.
        /// </summary>
        private static void* __CopyValue(BPositionIO.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Support.BPositionIO.__Internal));
            *(global::Fentato.Support.BPositionIO.__Internal*) ret = native;
            return ret.ToPointer();
        }

        /// <summary>
        /// Registers in BDataIO's map so lookups by this address return the copy.
        /// </summary>
        internal BPositionIOInternal(BPositionIO.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            BDataIO.__RecordNativeToManagedMapping(__Instance, this);
        }

        internal BPositionIOInternal(void* native, bool skipVTables = false)
            : base(native, skipVTables)
        {
        }

        /// <summary>
        /// Each override calls its native slot with the instance first and returns the result
        /// unchanged: ReadAt 16, WriteAt 17, Seek 18, Position 19.
        /// </summary>
        public override long ReadAt(long position, IntPtr buffer, ulong size)
        {
            var __slot = __VTables.GetMethodDelegate<Delegates.Func_long___IntPtr_long___IntPtr_ulong>(0, 16, 0);
            var __ret = __slot(__Instance, position, buffer, size);
            return __ret;
        }

        public override long WriteAt(long position, IntPtr buffer, ulong size)
        {
            var __slot = __VTables.GetMethodDelegate<Delegates.Func_long___IntPtr_long___IntPtr_ulong>(0, 17, 0);
            var __ret = __slot(__Instance, position, buffer, size);
            return __ret;
        }

        public override long Seek(long position, uint seekMode)
        {
            var __slot = __VTables.GetMethodDelegate<Delegates.Func_long___IntPtr_long_uint>(0, 18, 0);
            var __ret = __slot(__Instance, position, seekMode);
            return __ret;
        }

        public override long Position()
        {
            var __slot = __VTables.GetMethodDelegate<Delegates.Func_long___IntPtr>(0, 19, 0);
            var __ret = __slot(__Instance);
            return __ret;
        }
    }
}
