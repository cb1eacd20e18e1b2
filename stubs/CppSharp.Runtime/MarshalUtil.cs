// Stand-in for the CppSharp runtime (not served by the registry): string reading for the
// generated kit bindings.
using System;
using System.Text;

namespace CppSharp.Runtime
{
    public static unsafe class MarshalUtil
    {
        /// <summary>
        /// Reads a NUL-terminated native string in the given encoding; a null pointer gives null.
        /// </summary>
        public static string GetString(Encoding encoding, IntPtr str)
        {
            if (str == IntPtr.Zero)
                return null;
            var unitSize = encoding.GetByteCount("\0");
            var bytes = (byte*) str;
            var length = 0;
            while (!IsTerminator(bytes + length, unitSize))
                length += unitSize;
            return encoding.GetString(bytes, length);
        }

        private static bool IsTerminator(byte* unit, int unitSize)
        {
            for (var i = 0; i < unitSize; i++)
                if (unit[i] != 0)
                    return false;
            return true;
        }
    }
}
