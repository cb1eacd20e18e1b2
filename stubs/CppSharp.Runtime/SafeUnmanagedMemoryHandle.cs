// Stand-in for the CppSharp runtime (not served by the registry): owner of the cloned vtables'
// unmanaged memory.
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace CppSharp.Runtime
{
    /// <summary>
    /// Holds a block from Marshal.AllocHGlobal and frees it when released.
    /// </summary>
    public sealed class SafeUnmanagedMemoryHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        public SafeUnmanagedMemoryHandle()
            : base(true)
        {
        }

        public SafeUnmanagedMemoryHandle(IntPtr preexistingHandle, bool ownsHandle)
            : base(ownsHandle)
        {
            SetHandle(preexistingHandle);
        }

        protected override bool ReleaseHandle()
        {
            if (handle != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(handle);
                handle = IntPtr.Zero;
            }
            return true;
        }
    }
}
