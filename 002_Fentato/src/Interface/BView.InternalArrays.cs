/*
 * Declares two fixed-size value layouts nested in BView, each reserving room for several uint
 * values while naming only the first.
 */
using System;
using System.Runtime.InteropServices;

namespace Fentato.Interface;

public unsafe partial class BView : Fentato.App.BHandler, IDisposable
{
    public unsafe partial struct __Internal
    {
        [StructLayout(LayoutKind.Sequential, Size = 12)]
        public unsafe partial struct cs
        {
            /// <summary>
            /// Size 12 reserves three uints; the other two sit directly after this field in memory.
            /// </summary>
            public uint FixedElementField;
        }

        [StructLayout(LayoutKind.Sequential, Size = 24)]
        public unsafe partial struct ct
        {
            /// <summary>
            /// Size 24 reserves six consecutive uints starting at this field.
            /// </summary>
            public uint FixedElementField;
        }
    }
}
