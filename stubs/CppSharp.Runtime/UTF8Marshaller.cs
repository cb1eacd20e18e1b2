// Stand-in for the CppSharp runtime (not served by the registry): the custom marshaler the
// generated kit bindings name on their string parameters, written from those callers.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace CppSharp.Runtime
{
    /// <summary>
    /// Marshals a managed string as a NUL-terminated UTF-8 block, and a native UTF-8 pointer back
    /// to a string.
    /// </summary>
    public class UTF8Marshaller : ICustomMarshaler
    {
        private static readonly UTF8Marshaller instance = new UTF8Marshaller();

        public static ICustomMarshaler GetInstance(string cookie)
        {
            return instance;
        }

        public IntPtr MarshalManagedToNative(object managedObj)
        {
            if (managedObj == null)
                return IntPtr.Zero;
            if (!(managedObj is string))
                throw new MarshalDirectiveException("UTF8Marshaller only marshals strings.");
            var bytes = Encoding.UTF8.GetBytes((string) managedObj);
            var native = Marshal.AllocHGlobal(bytes.Length + 1);
            Marshal.Copy(bytes, 0, native, bytes.Length);
            Marshal.WriteByte(native, bytes.Length, 0);
            return native;
        }

        public object MarshalNativeToManaged(IntPtr pNativeData)
        {
            return MarshalUtil.GetString(Encoding.UTF8, pNativeData);
        }

        public void CleanUpNativeData(IntPtr pNativeData)
        {
            if (pNativeData != IntPtr.Zero)
                Marshal.FreeHGlobal(pNativeData);
        }

        public void CleanUpManagedData(object managedObj)
        {
        }

        public int GetNativeDataSize()
        {
            return -1;
        }
    }
}
