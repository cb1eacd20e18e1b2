/*
 * Declares the native entry points behind the managed BMessage class. Each static extern binds one
 * exported C++ member of the native library be by its mangled symbol name, and the nested
 * __Internal struct mirrors the 112-byte native object those members work on. Every import takes
 * that object's address as __instance, so storage of at least 112 bytes must exist and one of the
 * constructor imports must run on it before any other call. Data goes in as primitives, blittable
 * structs, strings handled by a custom marshaler, or addresses of other native objects. Results
 * come back as a returned int status, through pointer out-parameters, or in a caller-supplied
 * @return buffer for objects returned in memory. No state is kept on the managed side here;
 * everything a call reads or changes lives in the native memory that __instance points to.
 */
namespace Fentato.App
{
    using Fentato.Interface;
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    // BMessage
    // Object with multiple data entries that can be identified with a <name, index, type> tuple.
    //
    // There are types for basic C types like int, long or char* as well as large objects
    // like BRect and BMessenger.
    //
    // The convenient Get...() functions in this class are similar to the
    // Find...() methods but omit the potential error result and return the
    // default value on failure.

    /// <preliminary/>
    public unsafe partial class BMessage : IDisposable
    {
        [StructLayout(LayoutKind.Sequential, Size = 112)]
        internal unsafe partial struct __Internal
        {
            /// <summary>
            /// Slot for the native virtual-table pointer at offset 0. On a 64-bit target it fills
            /// bytes 0 to 7; moving or removing it would shift every later field away from the
            /// offsets native code uses.
            /// </summary>
            internal global::System.IntPtr vptr_BMessage;
            /// <summary>
            /// The 32-bit unsigned field named what, at offset 8 on a 64-bit target. The next field
            /// is pointer-sized and 8-aligned, so sequential layout adds 4 padding bytes and
            /// fHeader starts at 16.
            /// </summary>
            internal uint what;
            /// <summary>
            /// Native pointer kept as an opaque IntPtr; nothing here dereferences it. It takes 8
            /// bytes at offset 16 on a 64-bit target so that the later offsets and the total size
            /// line up with the native object.
            /// </summary>
            internal global::System.IntPtr fHeader;
            /// <summary>
            /// Opaque native pointer at offset 24 on a 64-bit target; only its size and position
            /// matter on the managed side.
            /// </summary>
            internal global::System.IntPtr fFields;
            /// <summary>
            /// Opaque native pointer at offset 32 on a 64-bit target; like the two before it, it
            /// exists to keep the layout in step with native code.
            /// </summary>
            internal global::System.IntPtr fData;
            /// <summary>
            /// 32-bit unsigned count at offset 40 on a 64-bit target. The ulong after it needs
            /// 8-byte alignment, so 4 padding bytes follow and fDataAvailable starts at 48.
            /// </summary>
            internal uint fFieldsAvailable;
            /// <summary>
            /// 64-bit unsigned value at offset 48 on a 64-bit target, declared as ulong so its
            /// width matches the native field on every platform.
            /// </summary>
            internal ulong fDataAvailable;
            /// <summary>
            /// Opaque native pointer at offset 56 on a 64-bit target.
            /// </summary>
            internal global::System.IntPtr fOriginal;
            /// <summary>
            /// Opaque native pointer at offset 64 on a 64-bit target.
            /// </summary>
            internal global::System.IntPtr fQueueLink;
            /// <summary>
            /// Opaque native pointer at offset 72 on a 64-bit target, the last pointer-sized field
            /// before the reserved block.
            /// </summary>
            internal global::System.IntPtr fArchivingPointer;
            /// <summary>
            /// Eight 4-byte slots held inline by the fixed buffer, which is why the struct must be
            /// unsafe. On a 64-bit target they run from offset 80 to 111, and 80 + 8 × 4 = 112
            /// matches the Size in the StructLayout, so the managed struct and the native object
            /// have the same size.
            /// </summary>
            internal fixed uint fReserved[8];

            /// <summary>
            /// Constructs a default message in place. C2 in the symbol marks the base-object
            /// constructor and Ev means no arguments beyond the object, so __instance must already
            /// point to at least 112 bytes of writable memory; the call allocates nothing for the
            /// object itself. SuppressUnmanagedCodeSecurity, repeated on every import here, skips
            /// the per-call permission stack walk on .NET Framework and has no effect on .NET Core
            /// and later. Cdecl is the default C and C++ calling convention on the target
            /// platforms.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessageC2Ev")]
            internal static extern void ctor(global::System.IntPtr __instance);

            /// <summary>
            /// Same in-place construction, with one 32-bit unsigned argument (j in the symbol)
            /// passed straight through. As with the no-argument form, __instance is storage the
            /// caller already holds, at least 112 bytes long.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessageC2Ej")]
            internal static extern void ctor(global::System.IntPtr __instance, uint what);

            /// <summary>
            /// Copy construction, despite the name cctor, which here does not mean a .NET static
            /// constructor. RKS_ in the symbol means a const reference to the same class, and a
            /// reference crosses the ABI as an address, so other is an IntPtr to an already
            /// constructed native message. __instance is fresh storage that receives the copy, and
            /// both addresses must be valid for the whole call.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessageC2ERKS_")]
            internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr other);

            /// <summary>
            /// Looks up the entry at position index among entries of typeRequested. nameFound is a
            /// pointer to a pointer: the native side writes the address of a name string into it.
            /// typeFound and countFound receive a 32-bit type code and an int count. Each must be
            /// the address of live storage, such as a local taken with &amp; or a stackalloc. The
            /// int result is the native status, returned separately from the three out values.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage7GetInfoEjiPPcPjPi")]
            internal static extern int GetInfo(global::System.IntPtr __instance, uint typeRequested, int index, sbyte** nameFound, uint* typeFound, int* countFound);

            /// <summary>
            /// Queries one entry by name. The name goes through the custom marshaler named in the
            /// attribute, which handles the managed-to-native string conversion for the call, and
            /// the type code and count come back through the two pointers.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage7GetInfoEPKcPjPi")]
            internal static extern int GetInfo(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, uint* typeFound, int* countFound);

            /// <summary>
            /// Variant whose last out-parameter is a bool* (Pb in the symbol) rather than an int*
            /// count; it carries the _1 suffix and must be called by that name. A C# bool occupies
            /// one byte in memory, the same as a native bool, so a pointer to a C# bool local is
            /// the right target.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage7GetInfoEPKcPjPb")]
            internal static extern int GetInfo_1(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, uint* typeFound, bool* fixedSize);

            /// <summary>
            /// Combines both lookups: one call writes the type code, the count and the bool flag
            /// through three separate pointers, so callers that need all of them avoid two native
            /// round trips.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage7GetInfoEPKcPjPiPb")]
            internal static extern int GetInfo(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, uint* typeFound, int* countFound, bool* fixedSize);

            /// <summary>
            /// Counts names holding entries of the given 32-bit type code. The result is returned
            /// directly as an int, not as a status, so there is no separate error value to check.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage10CountNamesEj")]
            internal static extern int CountNames(global::System.IntPtr __instance, uint type);

            /// <summary>
            /// Returns a native one-byte bool. MarshalAs I1 makes the marshaler read exactly that
            /// byte; without it the default bool marshaling expects a 4-byte value and could turn
            /// stray upper bytes into true. Every bool-returning import below carries the same
            /// attribute for this reason.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage7IsEmptyEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsEmpty(global::System.IntPtr __instance);

            /// <summary>
            /// A const member (K in the symbol), so it reads the native object without changing it;
            /// its answer comes back as the one-byte bool described above.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage8IsSystemEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsSystem(global::System.IntPtr __instance);

            /// <summary>
            /// Another const query answering with a one-byte bool; it takes no arguments beyond the
            /// object address.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage7IsReplyEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsReply(global::System.IntPtr __instance);

            /// <summary>
            /// Produces a text description of the message on the native side. Nothing is returned
            /// to managed code, and where the output goes is decided entirely natively.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage13PrintToStreamEv")]
            internal static extern void PrintToStream(global::System.IntPtr __instance);

            /// <summary>
            /// Both oldEntry and newEntry go through the custom marshaler for the duration of the
            /// call only. The int result is the native status of the rename.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage6RenameEPKcS1_")]
            internal static extern int Rename(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string oldEntry, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string newEntry);

            /// <summary>
            /// Const query with a one-byte bool result, read through the I1 return attribute.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage12WasDeliveredEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool WasDelivered(global::System.IntPtr __instance);

            /// <summary>
            /// Const query with a one-byte bool result; like the other flag queries it takes no
            /// arguments beyond __instance.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage15IsSourceWaitingEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsSourceWaiting(global::System.IntPtr __instance);

            /// <summary>
            /// Const query with a one-byte bool result, following the same pattern as the two
            /// before it.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage14IsSourceRemoteEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsSourceRemote(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage13ReturnAddressEv")]
            internal static extern void ReturnAddress(global::System.IntPtr @return, global::System.IntPtr __instance);

            /// <summary>
            /// Returns a native message address directly. A null native pointer arrives as
            /// IntPtr.Zero, so the value must be tested before it is wrapped or dereferenced.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage8PreviousEv")]
            internal static extern global::System.IntPtr Previous(global::System.IntPtr __instance);

            /// <summary>
            /// Const query with a one-byte bool result.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage10WasDroppedEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool WasDropped(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage9DropPointEP6BPoint")]
            internal static extern void DropPoint(global::System.IntPtr @return, global::System.IntPtr __instance, global::System.IntPtr offset);

            /// <summary>
            /// Reply built from a 32-bit command code alone. replyTo is a handler address
            /// (P8BHandler), and IntPtr.Zero passes it as null. The int result is the native
            /// status.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage9SendReplyEjP8BHandler")]
            internal static extern int SendReply(global::System.IntPtr __instance, uint command, global::System.IntPtr replyTo);

            /// <summary>
            /// Sends an existing message as the reply: reply is a message pointer, replyTo a
            /// handler pointer, and timeout a 64-bit value (l in the symbol).
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage9SendReplyEPS_P8BHandlerl")]
            internal static extern int SendReply(global::System.IntPtr __instance, global::System.IntPtr reply, global::System.IntPtr replyTo, long timeout);

            /// <summary>
            /// The native overload takes a BMessenger by value (10BMessenger, with no P) where the
            /// previous one takes a BHandler pointer. Both reduce to (IntPtr, IntPtr, IntPtr, long)
            /// here, and C# cannot declare two methods with the same parameter list, so this one is
            /// named SendReply_1. Calling the wrong one hands native code an address of the wrong
            /// kind with no compile-time error.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage9SendReplyEPS_10BMessengerl")]
            internal static extern int SendReply_1(global::System.IntPtr __instance, global::System.IntPtr reply, global::System.IntPtr replyTo, long timeout);

            /// <summary>
            /// Collides with SendReply(IntPtr, uint, IntPtr) above for the same reason, hence the
            /// _1 name. Here the native side expects a message pointer (PS_, a pointer to this
            /// class), not a handler pointer.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage9SendReplyEjPS_")]
            internal static extern int SendReply_1(global::System.IntPtr __instance, uint command, global::System.IntPtr replyToReply);

            /// <summary>
            /// Both timeouts are 64-bit (ll in the symbol). replyToReply is a non-const message
            /// pointer the native side may modify, so it must point at constructed native message
            /// storage.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage9SendReplyEPS_S0_ll")]
            internal static extern int SendReply(global::System.IntPtr __instance, global::System.IntPtr reply, global::System.IntPtr replyToReply, long sendTimeout, long replyTimeout);

            /// <summary>
            /// Returns a 64-bit byte count directly, not a status. A value above int.MaxValue
            /// cannot back a single managed array, so it must be checked before it sizes an
            /// allocation.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage13FlattenedSizeEv")]
            internal static extern long FlattenedSize(global::System.IntPtr __instance);

            /// <summary>
            /// Native code writes through the raw pointer, so buffer must stay fixed in memory and
            /// hold at least size bytes for the whole call; a pinned array, a stackalloc block or
            /// native memory all meet that. For example, a 256-byte buffer is passed with size 256.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage7FlattenEPcl")]
            internal static extern int Flatten(global::System.IntPtr __instance, sbyte* buffer, long size);

            /// <summary>
            /// Writes into a native stream object (P7BDataIO) instead of a buffer. size points at a
            /// 64-bit slot the native side may write through, so it must be the address of a live
            /// long for the whole call.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage7FlattenEP7BDataIOPl")]
            internal static extern int Flatten(global::System.IntPtr __instance, global::System.IntPtr stream, long* size);

            /// <summary>
            /// The symbol takes a const char* buffer, the bytes Flatten wrote. It is passed as a
            /// byte pointer, as Flatten's buffer is, so zero bytes inside it reach native code.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage9UnflattenEPKc")]
            internal static extern int Unflatten(global::System.IntPtr __instance, sbyte* flatBuffer);

            /// <summary>
            /// Reads the message from a native stream object. This is a non-const member (no K in
            /// the symbol), so __instance must already be a constructed message that the call
            /// modifies.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage9UnflattenEP7BDataIO")]
            internal static extern int Unflatten(global::System.IntPtr __instance, global::System.IntPtr stream);

            /// <summary>
            /// Adds a specifier naming only a property; the string goes through the custom
            /// marshaler. The int result is the native status.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage12AddSpecifierEPKc")]
            internal static extern int AddSpecifier(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string property);

            /// <summary>
            /// Same as the property-only form plus an int index (ci in the symbol). The C++
            /// overloads are separate exported symbols, so each gets its own import.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage12AddSpecifierEPKci")]
            internal static extern int AddSpecifier(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string property, int index);

            /// <summary>
            /// Adds an index and a range, both plain ints (cii in the symbol), passed through
            /// unchanged.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage12AddSpecifierEPKcii")]
            internal static extern int AddSpecifier(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string property, int index, int range);

            /// <summary>
            /// The second argument is a name string. S1_ in the symbol refers back to the earlier
            /// const char* type, so both strings go through the custom marshaler. This form carries
            /// the _1 suffix and must be called by that name.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage12AddSpecifierEPKcS1_")]
            internal static extern int AddSpecifier_1(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string property, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name);

            /// <summary>
            /// Adds a whole specifier message. PKS_ is a pointer to a const message, so specifier
            /// is the address of a constructed native message that the call reads through a const
            /// pointer.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage12AddSpecifierEPKS_")]
            internal static extern int AddSpecifier(global::System.IntPtr __instance, global::System.IntPtr specifier);

            /// <summary>
            /// Selects a specifier by int index on the native object; only the int status comes
            /// back.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage19SetCurrentSpecifierEi")]
            internal static extern int SetCurrentSpecifier(global::System.IntPtr __instance, int index);

            /// <summary>
            /// Four out-parameters. index and what are int*, specifier is the address of a message
            /// object the native side writes into (PS_), and property is a pointer to a const char
            /// pointer (PPKc) that receives the address of a string. The int result is the status,
            /// separate from all four.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage19GetCurrentSpecifierEPiPS_S0_PPKc")]
            internal static extern int GetCurrentSpecifier(global::System.IntPtr __instance, int* index, global::System.IntPtr specifier, int* what, sbyte** property);

            /// <summary>
            /// Const query answering with a one-byte bool, read through the I1 return attribute.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage13HasSpecifiersEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool HasSpecifiers(global::System.IntPtr __instance);

            /// <summary>
            /// Non-const member with no arguments beyond the object; it changes the native object's
            /// specifier state and returns the int status.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage12PopSpecifierEv")]
            internal static extern int PopSpecifier(global::System.IntPtr __instance);

            /// <summary>
            /// RK10BAlignment means the alignment arrives as a const reference, and a reference is
            /// passed as an address. alignment is therefore the address of a native BAlignment that
            /// must be valid for the call.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage12AddAlignmentEPKcRK10BAlignment")]
            internal static extern int AddAlignment(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr alignment);

            /// <summary>
            /// The symbol takes the rect by value (5BRect, with no P or RK). Here that argument is
            /// declared as an IntPtr, so it carries the address of native rect storage.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage7AddRectEPKc5BRect")]
            internal static extern int AddRect(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr rect);

            /// <summary>
            /// Same shape as AddRect: the symbol's point argument has no pointer or reference
            /// marker, and the import declares it as an IntPtr to native point storage.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage8AddPointEPKc6BPoint")]
            internal static extern int AddPoint(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr point);

            /// <summary>
            /// Same shape as AddRect, for a size argument (5BSize), declared here as an IntPtr.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage7AddSizeEPKc5BSize")]
            internal static extern int AddSize(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr size);

            /// <summary>
            /// Both the entry name and the text go through the custom marshaler, so plain managed
            /// strings can be passed; no native string object is involved in this overload.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage9AddStringEPKcS1_")]
            internal static extern int AddString(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string @string);

            /// <summary>
            /// Same C# name as the previous import, told apart by the IntPtr. This one takes the
            /// address of a native BString (RK7BString, a const reference), so the caller passes an
            /// existing native string object rather than a managed string.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage9AddStringEPKcRK7BString")]
            internal static extern int AddString(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr @string);

            /// <summary>
            /// list is the address of a native string list passed as a const reference
            /// (RK11BStringList); it must be valid for the call.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage10AddStringsEPKcRK11BStringList")]
            internal static extern int AddStrings(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr list);

            /// <summary>
            /// Each AddIntN and AddUIntN import maps a C# integer type to the native type shown by
            /// the symbol's last letter: a is signed char, h unsigned char, s short, t unsigned
            /// short, i int, j unsigned int, l long and m unsigned long. Changing a parameter to
            /// another width would push the wrong number of bytes. Here sbyte matches a.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage7AddInt8EPKca")]
            internal static extern int AddInt8(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, sbyte value);

            /// <summary>
            /// byte matches h, an unsigned 8-bit value; passing 255 stores 255, whereas the sbyte
            /// form would see -1 for the same bit pattern.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage8AddUInt8EPKch")]
            internal static extern int AddUInt8(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, byte value);

            /// <summary>
            /// short matches s, a signed 16-bit value.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage8AddInt16EPKcs")]
            internal static extern int AddInt16(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, short value);

            /// <summary>
            /// ushort matches t, an unsigned 16-bit value.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage9AddUInt16EPKct")]
            internal static extern int AddUInt16(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, ushort value);

            /// <summary>
            /// int matches i, a signed 32-bit value.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage8AddInt32EPKci")]
            internal static extern int AddInt32(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int value);

            /// <summary>
            /// uint matches j, an unsigned 32-bit value; 4294967295 passes through unchanged
            /// instead of becoming -1.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage9AddUInt32EPKcj")]
            internal static extern int AddUInt32(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, uint value);

            /// <summary>
            /// l is the C++ long, bound here to the 64-bit C# long.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage8AddInt64EPKcl")]
            internal static extern int AddInt64(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, long value);

            /// <summary>
            /// m is the C++ unsigned long, bound here to the 64-bit C# ulong.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage9AddUInt64EPKcm")]
            internal static extern int AddUInt64(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, ulong value);

            /// <summary>
            /// value is a C# bool passed for a native bool (b in the symbol).
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage7AddBoolEPKcb")]
            internal static extern int AddBool(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, bool value);

            /// <summary>
            /// f is a 4-byte float, matching C# float.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage8AddFloatEPKcf")]
            internal static extern int AddFloat(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, float value);

            /// <summary>
            /// d is an 8-byte double, matching C# double.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage9AddDoubleEPKcd")]
            internal static extern int AddDouble(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, double value);

            /// <summary>
            /// The native side takes rgb_color by value (9rgb_color). RgbColor.__Internal is a
            /// struct passed by value, so its fields are copied onto the call; later changes to the
            /// managed struct do not reach the stored entry.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage8AddColorEPKc9rgb_color")]
            internal static extern int AddColor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, RgbColor.__Internal value);

            /// <summary>
            /// Stores a raw address (PKv, const void*). Only the address value crosses the call;
            /// the memory behind it is not marshaled, so its lifetime stays the caller's concern.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage10AddPointerEPKcPKv")]
            internal static extern int AddPointer(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr pointer);

            /// <summary>
            /// The symbol takes the messenger by value (10BMessenger); the import passes an IntPtr
            /// to native messenger storage.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage12AddMessengerEPKc10BMessenger")]
            internal static extern int AddMessenger(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr messenger);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage6AddRefEPKcPK9entry_ref")]
            internal static extern int AddRef(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr @ref);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage10AddNodeRefEPKcPK8node_ref")]
            internal static extern int AddNodeRef(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr @ref);

            /// <summary>
            /// message is a const pointer to another constructed native message (PKS_).
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage10AddMessageEPKcPKS_")]
            internal static extern int AddMessage(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr message);

            /// <summary>
            /// object is a const pointer to a native BFlattenable; count is an int passed through
            /// as given.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage7AddFlatEPKcPK12BFlattenablei")]
            internal static extern int AddFlat(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr @object, int count);

            /// <summary>
            /// Generic add. type is the 32-bit type code, data and numBytes describe the raw bytes,
            /// and isFixedSize and count travel as given. data must point at numBytes readable
            /// bytes for the call; for example, a 16-byte blob is passed with data pointing at
            /// those 16 bytes and numBytes set to 16.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage7AddDataEPKcjPKvlbi")]
            internal static extern int AddData(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, uint type, global::System.IntPtr data, long numBytes, bool isFixedSize, int count);

            /// <summary>
            /// message is a const reference (RKS_), passed as the address of another constructed
            /// native message.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage6AppendERKS_")]
            internal static extern int Append(global::System.IntPtr __instance, global::System.IntPtr message);

            /// <summary>
            /// Names one entry by its string name and int index; only the int status comes back.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage10RemoveDataEPKci")]
            internal static extern int RemoveData(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index);

            /// <summary>
            /// Takes the name alone, with no index, and returns the int status.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage10RemoveNameEPKc")]
            internal static extern int RemoveName(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name);

            /// <summary>
            /// Non-const member with no arguments beyond the object; it returns the native status.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage9MakeEmptyEv")]
            internal static extern int MakeEmpty(global::System.IntPtr __instance);

            /// <summary>
            /// The result is written into a caller-provided native BAlignment through the pointer
            /// (P10BAlignment), while the int return is the status. The form without an index is a
            /// separate exported symbol from the indexed one below, because C++ default arguments
            /// do not appear in symbols and each DllImport binds one exact name.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage13FindAlignmentEPKcP10BAlignment")]
            internal static extern int FindAlignment(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr alignment);

            /// <summary>
            /// Indexed form: index selects among entries sharing the name, and the result again
            /// goes into the BAlignment at alignment.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage13FindAlignmentEPKciP10BAlignment")]
            internal static extern int FindAlignment(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, global::System.IntPtr alignment);

            /// <summary>
            /// The rect is written through a pointer (P5BRect) to caller-owned native storage; the
            /// int return is the status.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage8FindRectEPKcP5BRect")]
            internal static extern int FindRect(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr rect);

            /// <summary>
            /// Indexed form of the rect lookup, writing through the same kind of pointer.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage8FindRectEPKciP5BRect")]
            internal static extern int FindRect(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, global::System.IntPtr rect);

            /// <summary>
            /// The point is written through a pointer (P6BPoint) to caller-owned storage.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage9FindPointEPKcP6BPoint")]
            internal static extern int FindPoint(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr point);

            /// <summary>
            /// Indexed form of the point lookup.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage9FindPointEPKciP6BPoint")]
            internal static extern int FindPoint(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, global::System.IntPtr point);

            /// <summary>
            /// The size is written through a pointer (P5BSize) to caller-owned storage.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage8FindSizeEPKcP5BSize")]
            internal static extern int FindSize(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr size);

            /// <summary>
            /// Indexed form of the size lookup.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage8FindSizeEPKciP5BSize")]
            internal static extern int FindSize(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, global::System.IntPtr size);

            /// <summary>
            /// The out-parameter is a pointer to a const char pointer (PS1_). The native side
            /// stores the address of a string into the caller's slot, so the slot then holds a
            /// native pointer, and turning it into a managed string is a separate step.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage10FindStringEPKcPS1_")]
            internal static extern int FindString(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, sbyte** @string);

            /// <summary>
            /// Indexed form: the same char pointer slot receives the address of the string at the
            /// given index.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage10FindStringEPKciPS1_")]
            internal static extern int FindString(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, sbyte** @string);

            /// <summary>
            /// The target is a native BString the caller has already constructed (P7BString). The
            /// _1 suffix separates these BString forms from the char-pointer forms.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage10FindStringEPKcP7BString")]
            internal static extern int FindString_1(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr @string);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage10FindStringEPKciP7BString")]
            internal static extern int FindString_1(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, global::System.IntPtr @string);

            /// <summary>
            /// list is a non-const pointer to a native string list (P11BStringList), which the call
            /// may fill.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage11FindStringsEPKcP11BStringList")]
            internal static extern int FindStrings(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr list);

            /// <summary>
            /// The pointer forms write the found value through value and return the status
            /// separately. The pointer must address storage of exactly the named width, here one
            /// signed byte.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage8FindInt8EPKcPa")]
            internal static extern int FindInt8(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, sbyte* value);

            /// <summary>
            /// Indexed form writing one signed byte through value.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage8FindInt8EPKciPa")]
            internal static extern int FindInt8(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, sbyte* value);

            /// <summary>
            /// Writes one unsigned byte through value.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage9FindUInt8EPKcPh")]
            internal static extern int FindUInt8(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, byte* value);

            /// <summary>
            /// Indexed form writing one unsigned byte.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage9FindUInt8EPKciPh")]
            internal static extern int FindUInt8(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, byte* value);

            /// <summary>
            /// Writes a 16-bit signed value through value.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage9FindInt16EPKcPs")]
            internal static extern int FindInt16(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, short* value);

            /// <summary>
            /// Indexed form writing a 16-bit signed value.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage9FindInt16EPKciPs")]
            internal static extern int FindInt16(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, short* value);

            /// <summary>
            /// Writes a 16-bit unsigned value through value.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage10FindUInt16EPKcPt")]
            internal static extern int FindUInt16(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, ushort* value);

            /// <summary>
            /// Indexed form writing a 16-bit unsigned value.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage10FindUInt16EPKciPt")]
            internal static extern int FindUInt16(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, ushort* value);

            /// <summary>
            /// Writes a 32-bit signed value through value.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage9FindInt32EPKcPi")]
            internal static extern int FindInt32(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int* value);

            /// <summary>
            /// Indexed form writing a 32-bit signed value.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage9FindInt32EPKciPi")]
            internal static extern int FindInt32(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, int* value);

            /// <summary>
            /// Writes a 32-bit unsigned value through value.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage10FindUInt32EPKcPj")]
            internal static extern int FindUInt32(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, uint* value);

            /// <summary>
            /// Indexed form writing a 32-bit unsigned value.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage10FindUInt32EPKciPj")]
            internal static extern int FindUInt32(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, uint* value);

            /// <summary>
            /// Writes a C++ long through value (Pl), bound to a 64-bit C# long.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage9FindInt64EPKcPl")]
            internal static extern int FindInt64(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, long* value);

            /// <summary>
            /// Indexed form writing a C++ long.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage9FindInt64EPKciPl")]
            internal static extern int FindInt64(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, long* value);

            /// <summary>
            /// Writes a C++ unsigned long through value (Pm), bound to a 64-bit C# ulong.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage10FindUInt64EPKcPm")]
            internal static extern int FindUInt64(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, ulong* value);

            /// <summary>
            /// Indexed form writing a C++ unsigned long.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage10FindUInt64EPKciPm")]
            internal static extern int FindUInt64(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, ulong* value);

            /// <summary>
            /// Writes a one-byte native bool through value; a C# bool is one byte in memory, so the
            /// widths agree.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage8FindBoolEPKcPb")]
            internal static extern int FindBool(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, bool* value);

            /// <summary>
            /// Indexed form writing a one-byte bool.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage8FindBoolEPKciPb")]
            internal static extern int FindBool(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, bool* value);

            /// <summary>
            /// Writes a 4-byte float through value.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage9FindFloatEPKcPf")]
            internal static extern int FindFloat(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, float* value);

            /// <summary>
            /// Indexed form writing a 4-byte float.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage9FindFloatEPKciPf")]
            internal static extern int FindFloat(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, float* value);

            /// <summary>
            /// Writes an 8-byte double through value.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage10FindDoubleEPKcPd")]
            internal static extern int FindDouble(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, double* value);

            /// <summary>
            /// Indexed form writing an 8-byte double.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage10FindDoubleEPKciPd")]
            internal static extern int FindDouble(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, double* value);

            /// <summary>
            /// Unlike AddColor, which takes the struct by value, this takes an address
            /// (P9rgb_color). The caller supplies storage of RgbColor.__Internal size for the
            /// native side to fill.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage9FindColorEPKcP9rgb_color")]
            internal static extern int FindColor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr value);

            /// <summary>
            /// Indexed form writing the color through the same kind of pointer.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage9FindColorEPKciP9rgb_color")]
            internal static extern int FindColor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, global::System.IntPtr value);

            /// <summary>
            /// Receives an address into the IntPtr slot (PPv). Only the pointer value is returned;
            /// no memory behind it is marshaled.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage11FindPointerEPKcPPv")]
            internal static extern int FindPointer(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr* pointer);

            /// <summary>
            /// Indexed form receiving an address into the IntPtr slot.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage11FindPointerEPKciPPv")]
            internal static extern int FindPointer(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, global::System.IntPtr* pointer);

            /// <summary>
            /// messenger is a non-const pointer (P10BMessenger) to caller-owned native messenger
            /// storage that receives the result.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage13FindMessengerEPKcP10BMessenger")]
            internal static extern int FindMessenger(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr messenger);

            /// <summary>
            /// Indexed form filling the messenger at messenger.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage13FindMessengerEPKciP10BMessenger")]
            internal static extern int FindMessenger(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, global::System.IntPtr messenger);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage7FindRefEPKcP9entry_ref")]
            internal static extern int FindRef(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr @ref);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage7FindRefEPKciP9entry_ref")]
            internal static extern int FindRef(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, global::System.IntPtr @ref);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage11FindNodeRefEPKcP8node_ref")]
            internal static extern int FindNodeRef(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr @ref);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage11FindNodeRefEPKciP8node_ref")]
            internal static extern int FindNodeRef(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, global::System.IntPtr @ref);

            /// <summary>
            /// message must be a constructed native message; PS_ is non-const, so the native side
            /// writes into it.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage11FindMessageEPKcPS_")]
            internal static extern int FindMessage(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr message);

            /// <summary>
            /// Indexed form writing into the message at message.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage11FindMessageEPKciPS_")]
            internal static extern int FindMessage(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, global::System.IntPtr message);

            /// <summary>
            /// object is a non-const BFlattenable pointer that the call fills.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage8FindFlatEPKcP12BFlattenable")]
            internal static extern int FindFlat(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr @object);

            /// <summary>
            /// Indexed form filling the object at object.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage8FindFlatEPKciP12BFlattenable")]
            internal static extern int FindFlat(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, global::System.IntPtr @object);

            /// <summary>
            /// data receives a pointer to the stored bytes (PPKv, a pointer to a const void
            /// pointer) and numBytes their 64-bit count. For example, a 16-byte entry gives
            /// numBytes 16 and data pointing at those 16 bytes. The const in the symbol marks those
            /// bytes as read-only.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage8FindDataEPKcjPPKvPl")]
            internal static extern int FindData(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, uint type, global::System.IntPtr* data, long* numBytes);

            /// <summary>
            /// Indexed form: index follows the type code, as cji in the symbol shows, and the two
            /// outputs are filled the same way.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage8FindDataEPKcjiPPKvPl")]
            internal static extern int FindData(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, uint type, int index, global::System.IntPtr* data, long* numBytes);

            /// <summary>
            /// Replaces the alignment stored under name; the new value is a const reference
            /// (RK10BAlignment) passed as an address.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage16ReplaceAlignmentEPKcRK10BAlignment")]
            internal static extern int ReplaceAlignment(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr alignment);

            /// <summary>
            /// Indexed form; index sits between the name and the alignment address.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage16ReplaceAlignmentEPKciRK10BAlignment")]
            internal static extern int ReplaceAlignment(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, global::System.IntPtr alignment);

            /// <summary>
            /// As with AddRect, the symbol's rect is by value (5BRect), and here it is declared as
            /// an IntPtr to native rect storage.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage11ReplaceRectEPKc5BRect")]
            internal static extern int ReplaceRect(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr rect);

            /// <summary>
            /// Indexed form of the rect replacement.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage11ReplaceRectEPKci5BRect")]
            internal static extern int ReplaceRect(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, global::System.IntPtr rect);

            /// <summary>
            /// aPoint's symbol type is by value (6BPoint); it is declared as an IntPtr to native
            /// point storage.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage12ReplacePointEPKc6BPoint")]
            internal static extern int ReplacePoint(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr aPoint);

            /// <summary>
            /// Indexed form of the point replacement.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage12ReplacePointEPKci6BPoint")]
            internal static extern int ReplacePoint(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, global::System.IntPtr aPoint);

            /// <summary>
            /// aSize's symbol type is by value (5BSize); it is declared as an IntPtr to native size
            /// storage.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage11ReplaceSizeEPKc5BSize")]
            internal static extern int ReplaceSize(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr aSize);

            /// <summary>
            /// Indexed form of the size replacement.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage11ReplaceSizeEPKci5BSize")]
            internal static extern int ReplaceSize(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, global::System.IntPtr aSize);

            /// <summary>
            /// Both the name and the new text go through the custom marshaler, so managed strings
            /// can be passed directly.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage13ReplaceStringEPKcS1_")]
            internal static extern int ReplaceString(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string @string);

            /// <summary>
            /// Indexed form: index lies between the two marshaled strings, in the same order as
            /// ciS1_ in the symbol.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage13ReplaceStringEPKciS1_")]
            internal static extern int ReplaceString(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string @string);

            /// <summary>
            /// Same C# name as the marshaled form, told apart by the IntPtr: this one takes the
            /// address of a native BString (RK7BString).
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage13ReplaceStringEPKcRK7BString")]
            internal static extern int ReplaceString(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr @string);

            /// <summary>
            /// Indexed BString form.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage13ReplaceStringEPKciRK7BString")]
            internal static extern int ReplaceString(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, global::System.IntPtr @string);

            /// <summary>
            /// The Replace imports take the same widths as the matching Add imports; here a is a
            /// signed byte.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage11ReplaceInt8EPKca")]
            internal static extern int ReplaceInt8(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, sbyte value);

            /// <summary>
            /// Indexed form: index comes before the value, as cia in the symbol shows.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage11ReplaceInt8EPKcia")]
            internal static extern int ReplaceInt8(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, sbyte value);

            /// <summary>
            /// h is an unsigned byte.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage12ReplaceUInt8EPKch")]
            internal static extern int ReplaceUInt8(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, byte value);

            /// <summary>
            /// Indexed form with an unsigned byte after the index.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage12ReplaceUInt8EPKcih")]
            internal static extern int ReplaceUInt8(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, byte value);

            /// <summary>
            /// s is a 16-bit signed value.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage12ReplaceInt16EPKcs")]
            internal static extern int ReplaceInt16(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, short value);

            /// <summary>
            /// Indexed form with a 16-bit signed value.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage12ReplaceInt16EPKcis")]
            internal static extern int ReplaceInt16(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, short value);

            /// <summary>
            /// t is a 16-bit unsigned value.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage13ReplaceUInt16EPKct")]
            internal static extern int ReplaceUInt16(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, ushort value);

            /// <summary>
            /// Indexed form with a 16-bit unsigned value.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage13ReplaceUInt16EPKcit")]
            internal static extern int ReplaceUInt16(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, ushort value);

            /// <summary>
            /// i is a 32-bit signed value. This and the indexed form below differ only in argument
            /// count, since the index is also an int.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage12ReplaceInt32EPKci")]
            internal static extern int ReplaceInt32(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int value);

            /// <summary>
            /// Indexed form: name, then the int index, then the int value; swapping the two ints
            /// would compile but reach native code in the wrong order.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage12ReplaceInt32EPKcii")]
            internal static extern int ReplaceInt32(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, int value);

            /// <summary>
            /// j is a 32-bit unsigned value.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage13ReplaceUInt32EPKcj")]
            internal static extern int ReplaceUInt32(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, uint value);

            /// <summary>
            /// Indexed form with a 32-bit unsigned value.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage13ReplaceUInt32EPKcij")]
            internal static extern int ReplaceUInt32(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, uint value);

            /// <summary>
            /// l is the C++ long, bound to the 64-bit C# long.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage12ReplaceInt64EPKcl")]
            internal static extern int ReplaceInt64(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, long value);

            /// <summary>
            /// Indexed form with a C++ long value.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage12ReplaceInt64EPKcil")]
            internal static extern int ReplaceInt64(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, long value);

            /// <summary>
            /// m is the C++ unsigned long, bound to the 64-bit C# ulong.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage13ReplaceUInt64EPKcm")]
            internal static extern int ReplaceUInt64(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, ulong value);

            /// <summary>
            /// Indexed form with a C++ unsigned long value.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage13ReplaceUInt64EPKcim")]
            internal static extern int ReplaceUInt64(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, ulong value);

            /// <summary>
            /// aBoolean is a C# bool passed for the native bool b.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage11ReplaceBoolEPKcb")]
            internal static extern int ReplaceBool(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, bool aBoolean);

            /// <summary>
            /// Indexed form with a bool value.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage11ReplaceBoolEPKcib")]
            internal static extern int ReplaceBool(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, bool value);

            /// <summary>
            /// f is a 4-byte float.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage12ReplaceFloatEPKcf")]
            internal static extern int ReplaceFloat(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, float value);

            /// <summary>
            /// Indexed form with a float value.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage12ReplaceFloatEPKcif")]
            internal static extern int ReplaceFloat(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, float value);

            /// <summary>
            /// d is an 8-byte double.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage13ReplaceDoubleEPKcd")]
            internal static extern int ReplaceDouble(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, double value);

            /// <summary>
            /// Indexed form with a double value.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage13ReplaceDoubleEPKcid")]
            internal static extern int ReplaceDouble(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, double value);

            /// <summary>
            /// The color is passed by value as the blittable RgbColor.__Internal struct, matching
            /// 9rgb_color in the symbol.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage12ReplaceColorEPKc9rgb_color")]
            internal static extern int ReplaceColor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, RgbColor.__Internal value);

            /// <summary>
            /// Indexed form with the color struct passed by value.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage12ReplaceColorEPKci9rgb_color")]
            internal static extern int ReplaceColor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, RgbColor.__Internal value);

            /// <summary>
            /// Replaces a stored address with pointer (PKv); only the address value crosses the
            /// call.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage14ReplacePointerEPKcPKv")]
            internal static extern int ReplacePointer(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr pointer);

            /// <summary>
            /// Indexed form replacing a stored address.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage14ReplacePointerEPKciPKv")]
            internal static extern int ReplacePointer(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, global::System.IntPtr pointer);

            /// <summary>
            /// The symbol's messenger is by value (10BMessenger); it is declared as an IntPtr to
            /// native messenger storage.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage16ReplaceMessengerEPKc10BMessenger")]
            internal static extern int ReplaceMessenger(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr messenger);

            /// <summary>
            /// Indexed form of the messenger replacement.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage16ReplaceMessengerEPKci10BMessenger")]
            internal static extern int ReplaceMessenger(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, global::System.IntPtr messenger);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage10ReplaceRefEPKcPK9entry_ref")]
            internal static extern int ReplaceRef(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr @ref);

            /// <summary>
            /// Indexed form with a const entry_ref pointer.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage10ReplaceRefEPKciPK9entry_ref")]
            internal static extern int ReplaceRef(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, global::System.IntPtr @ref);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage14ReplaceNodeRefEPKcPK8node_ref")]
            internal static extern int ReplaceNodeRef(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr @ref);

            /// <summary>
            /// Indexed form with a const node_ref pointer.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage14ReplaceNodeRefEPKciPK8node_ref")]
            internal static extern int ReplaceNodeRef(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, global::System.IntPtr @ref);

            /// <summary>
            /// message is a const pointer to a constructed native message (PKS_).
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage14ReplaceMessageEPKcPKS_")]
            internal static extern int ReplaceMessage(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr message);

            /// <summary>
            /// Indexed form with a const message pointer.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage14ReplaceMessageEPKciPKS_")]
            internal static extern int ReplaceMessage(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, global::System.IntPtr message);

            /// <summary>
            /// object is a non-const BFlattenable pointer (P12BFlattenable), unlike AddFlat, which
            /// takes a const one.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage11ReplaceFlatEPKcP12BFlattenable")]
            internal static extern int ReplaceFlat(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr @object);

            /// <summary>
            /// Indexed form with a BFlattenable pointer.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage11ReplaceFlatEPKciP12BFlattenable")]
            internal static extern int ReplaceFlat(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, global::System.IntPtr @object);

            /// <summary>
            /// Raw replacement: type is the 32-bit code, and data must point at numBytes readable
            /// bytes, with the count as a 64-bit value.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage11ReplaceDataEPKcjPKvl")]
            internal static extern int ReplaceData(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, uint type, global::System.IntPtr data, long numBytes);

            /// <summary>
            /// Indexed form: index follows the type code, as cji in the symbol shows.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage11ReplaceDataEPKcjiPKvl")]
            internal static extern int ReplaceData(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, uint type, int index, global::System.IntPtr data, long numBytes);

            /// <summary>
            /// Compares with other, passed as a const reference (RKS_) and therefore as an address.
            /// The two bool flags are passed as given, and the answer is a one-byte bool.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage11HasSameDataERKS_bb")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool HasSameData(global::System.IntPtr __instance, global::System.IntPtr other, bool ignoreFieldOrder, bool deep);

            /// <summary>
            /// Each Has import takes an entry name and an int n and answers with a one-byte bool.
            /// None of them reports a status, so false is the only result whatever the cause.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage12HasAlignmentEPKci")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool HasAlignment(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int n);

            /// <summary>
            /// Rect check by name and int n, answering with a one-byte bool.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage7HasRectEPKci")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool HasRect(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int n);

            /// <summary>
            /// Point check by name and int n.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage8HasPointEPKci")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool HasPoint(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int n);

            /// <summary>
            /// Size check by name and int n.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage7HasSizeEPKci")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool HasSize(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int n);

            /// <summary>
            /// String check by name and int n.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage9HasStringEPKci")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool HasString(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int n);

            /// <summary>
            /// Signed 8-bit check by name and int n.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage7HasInt8EPKci")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool HasInt8(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int n);

            /// <summary>
            /// Unsigned 8-bit check by name and int n.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage8HasUInt8EPKci")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool HasUInt8(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int n);

            /// <summary>
            /// Signed 16-bit check by name and int n.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage8HasInt16EPKci")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool HasInt16(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int n);

            /// <summary>
            /// Unsigned 16-bit check by name and int n.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage9HasUInt16EPKci")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool HasUInt16(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int n);

            /// <summary>
            /// Signed 32-bit check by name and int n.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage8HasInt32EPKci")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool HasInt32(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int n);

            /// <summary>
            /// Unsigned 32-bit check by name and int n.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage9HasUInt32EPKci")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool HasUInt32(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int n);

            /// <summary>
            /// Signed 64-bit check by name and int n.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage8HasInt64EPKci")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool HasInt64(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int n);

            /// <summary>
            /// Unsigned 64-bit check by name and int n.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage9HasUInt64EPKci")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool HasUInt64(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int n);

            /// <summary>
            /// Bool check by name and int n.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage7HasBoolEPKci")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool HasBool(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int n);

            /// <summary>
            /// Float check by name and int n.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage8HasFloatEPKci")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool HasFloat(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int n);

            /// <summary>
            /// Double check by name and int n.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage9HasDoubleEPKci")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool HasDouble(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int n);

            /// <summary>
            /// Color check by name and int n.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage8HasColorEPKci")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool HasColor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int n);

            /// <summary>
            /// Pointer check by name and int n.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage10HasPointerEPKci")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool HasPointer(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int n);

            /// <summary>
            /// Messenger check by name and int n.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage12HasMessengerEPKci")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool HasMessenger(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int n);

            /// <summary>
            /// Entry-ref check by name and int n.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage6HasRefEPKci")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool HasRef(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int n);

            /// <summary>
            /// Node-ref check by name and int n.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage10HasNodeRefEPKci")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool HasNodeRef(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int n);

            /// <summary>
            /// Message check by name and int n.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage10HasMessageEPKci")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool HasMessage(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int n);

            /// <summary>
            /// Takes an object address instead of an index; PK12BFlattenable is a const pointer, so
            /// the object is only read through it.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage7HasFlatEPKcPK12BFlattenable")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool HasFlat(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr @object);

            /// <summary>
            /// Adds the int n between the name and the object pointer, in the same order as
            /// ciPK12BFlattenable in the symbol.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage7HasFlatEPKciPK12BFlattenable")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool HasFlat(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int n, global::System.IntPtr @object);

            /// <summary>
            /// The declaration gives the second parameter no name, hence _0; it is a 32-bit
            /// unsigned value (j) placed before the int n.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage7HasDataEPKcji")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool HasData(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, uint _0, int n);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage8FindRectEPKci")]
            internal static extern void FindRect(global::System.IntPtr @return, global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int n);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage9FindPointEPKci")]
            internal static extern void FindPoint(global::System.IntPtr @return, global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int n);

            /// <summary>
            /// Returns the address of a native string directly. IntPtr.Zero is a null pointer, and
            /// any other value still has to be converted to a managed string by the caller.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage10FindStringEPKci")]
            internal static extern global::System.IntPtr FindString(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int n);

            /// <summary>
            /// Value-returning form: the found value is the return value and no status comes back,
            /// so a success flag is not available. The _1 suffix separates it from the pointer
            /// forms with the same entry name.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage8FindInt8EPKci")]
            internal static extern sbyte FindInt8_1(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int n);

            /// <summary>
            /// Returns a 16-bit value directly, with no status.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage9FindInt16EPKci")]
            internal static extern short FindInt16_1(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int n);

            /// <summary>
            /// Returns a 32-bit value directly. Its int result is the value itself, not a status as
            /// in the pointer forms, which is one more reason for the separate name.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage9FindInt32EPKci")]
            internal static extern int FindInt32_1(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int n);

            /// <summary>
            /// Returns a C++ long directly as a 64-bit C# long, with no status.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage9FindInt64EPKci")]
            internal static extern long FindInt64_1(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int n);

            /// <summary>
            /// Returns a one-byte bool directly; the I1 attribute keeps the read to that single
            /// byte.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage8FindBoolEPKci")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool FindBool_1(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int n);

            /// <summary>
            /// Returns a float directly, with no status.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage9FindFloatEPKci")]
            internal static extern float FindFloat_1(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int n);

            /// <summary>
            /// Returns a double directly, with no status.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage10FindDoubleEPKci")]
            internal static extern double FindDouble_1(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int n);

            /// <summary>
            /// The Get imports take a defaultValue of the same type as the result and return that
            /// type directly, with no status. Here both are one-byte bools read and written through
            /// the I1 marshaling.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage7GetBoolEPKcb")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool GetBool(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, bool defaultValue);

            /// <summary>
            /// Indexed form: index comes before defaultValue, as cib in the symbol shows.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage7GetBoolEPKcib")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool GetBool(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, bool defaultValue);

            /// <summary>
            /// Signed byte result, with a signed byte default.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage7GetInt8EPKca")]
            internal static extern sbyte GetInt8(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, sbyte defaultValue);

            /// <summary>
            /// Indexed form with a signed byte default.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage7GetInt8EPKcia")]
            internal static extern sbyte GetInt8(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, sbyte defaultValue);

            /// <summary>
            /// Unsigned byte result, with an unsigned byte default.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage8GetUInt8EPKch")]
            internal static extern byte GetUInt8(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, byte defaultValue);

            /// <summary>
            /// Indexed form with an unsigned byte default.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage8GetUInt8EPKcih")]
            internal static extern byte GetUInt8(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, byte defaultValue);

            /// <summary>
            /// 16-bit signed result, with a default of the same width.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage8GetInt16EPKcs")]
            internal static extern short GetInt16(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, short defaultValue);

            /// <summary>
            /// Indexed form with a 16-bit signed default.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage8GetInt16EPKcis")]
            internal static extern short GetInt16(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, short defaultValue);

            /// <summary>
            /// 16-bit unsigned result, with a default of the same width.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage9GetUInt16EPKct")]
            internal static extern ushort GetUInt16(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, ushort defaultValue);

            /// <summary>
            /// Indexed form with a 16-bit unsigned default.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage9GetUInt16EPKcit")]
            internal static extern ushort GetUInt16(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, ushort defaultValue);

            /// <summary>
            /// 32-bit signed result. Its C# signature (IntPtr, string, int) has the same shape as
            /// FindInt32_1, but it binds a different symbol, and the int here is a default rather
            /// than an index.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage8GetInt32EPKci")]
            internal static extern int GetInt32(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int defaultValue);

            /// <summary>
            /// Indexed form: name, then the int index, then the int default; both ints compile in
            /// either order, so the order must follow cii.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage8GetInt32EPKcii")]
            internal static extern int GetInt32(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, int defaultValue);

            /// <summary>
            /// 32-bit unsigned result, with a default of the same width.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage9GetUInt32EPKcj")]
            internal static extern uint GetUInt32(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, uint defaultValue);

            /// <summary>
            /// Indexed form with a 32-bit unsigned default.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage9GetUInt32EPKcij")]
            internal static extern uint GetUInt32(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, uint defaultValue);

            /// <summary>
            /// C++ long result and default, bound to 64-bit C# long.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage8GetInt64EPKcl")]
            internal static extern long GetInt64(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, long defaultValue);

            /// <summary>
            /// Indexed form with a C++ long default.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage8GetInt64EPKcil")]
            internal static extern long GetInt64(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, long defaultValue);

            /// <summary>
            /// C++ unsigned long result and default, bound to 64-bit C# ulong.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage9GetUInt64EPKcm")]
            internal static extern ulong GetUInt64(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, ulong defaultValue);

            /// <summary>
            /// Indexed form with a C++ unsigned long default.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage9GetUInt64EPKcim")]
            internal static extern ulong GetUInt64(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, ulong defaultValue);

            /// <summary>
            /// Float result, with a float default.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage8GetFloatEPKcf")]
            internal static extern float GetFloat(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, float defaultValue);

            /// <summary>
            /// Indexed form with a float default.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage8GetFloatEPKcif")]
            internal static extern float GetFloat(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, float defaultValue);

            /// <summary>
            /// Double result, with a double default.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage9GetDoubleEPKcd")]
            internal static extern double GetDouble(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, double defaultValue);

            /// <summary>
            /// Indexed form with a double default.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage9GetDoubleEPKcid")]
            internal static extern double GetDouble(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, double defaultValue);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage8GetColorEPKc9rgb_color")]
            internal static extern RgbColor.__Internal GetColor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, RgbColor.__Internal defaultValue);

            /// <summary>
            /// Indexed form: the color struct is passed and returned by value.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage8GetColorEPKci9rgb_color")]
            internal static extern RgbColor.__Internal GetColor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, RgbColor.__Internal defaultValue);

            /// <summary>
            /// Both the result and the default are raw addresses. This overload declares index
            /// before defaultValue, matching the ciPKv order in the symbol.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage10GetPointerEPKciPKv")]
            internal static extern global::System.IntPtr GetPointer(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, global::System.IntPtr defaultValue);

            /// <summary>
            /// Unindexed form: the default address and the returned address are both plain IntPtr
            /// values.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage10GetPointerEPKcPKv")]
            internal static extern global::System.IntPtr GetPointer(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr defaultValue);

            /// <summary>
            /// Returns a native string address as an IntPtr, to be converted to managed text by the
            /// caller. Both name and defaultValue go through the custom marshaler.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage9GetStringEPKcS1_")]
            internal static extern global::System.IntPtr GetString(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string defaultValue);

            /// <summary>
            /// Indexed form: index sits between the two marshaled strings, as ciS1_ in the symbol
            /// shows.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage9GetStringEPKciS1_")]
            internal static extern global::System.IntPtr GetString(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string defaultValue);

            /// <summary>
            /// Returns BAlignment.__Internal by value, while the default is passed by address,
            /// because RK10BAlignment is a const reference.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage12GetAlignmentEPKciRK10BAlignment")]
            internal static extern BAlignment.__Internal GetAlignment(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, global::System.IntPtr defaultValue);

            /// <summary>
            /// Unindexed form: the default is passed by address and the result returned by value.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage12GetAlignmentEPKcRK10BAlignment")]
            internal static extern BAlignment.__Internal GetAlignment(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr defaultValue);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage7GetRectEPKciRK5BRect")]
            internal static extern void GetRect(global::System.IntPtr @return, global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, global::System.IntPtr defaultValue);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage7GetRectEPKcRK5BRect")]
            internal static extern void GetRect(global::System.IntPtr @return, global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr defaultValue);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage8GetPointEPKciRK6BPoint")]
            internal static extern void GetPoint(global::System.IntPtr @return, global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, global::System.IntPtr defaultValue);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage8GetPointEPKcRK6BPoint")]
            internal static extern void GetPoint(global::System.IntPtr @return, global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr defaultValue);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage7GetSizeEPKciRK5BSize")]
            internal static extern void GetSize(global::System.IntPtr @return, global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int index, global::System.IntPtr defaultValue);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMessage7GetSizeEPKcRK5BSize")]
            internal static extern void GetSize(global::System.IntPtr @return, global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr defaultValue);

            /// <summary>
            /// The Set imports take a name and a value and return the int status; here the value is
            /// a C# bool passed for the native bool.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage7SetBoolEPKcb")]
            internal static extern int SetBool(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, bool value);

            /// <summary>
            /// Signed byte value (a).
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage7SetInt8EPKca")]
            internal static extern int SetInt8(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, sbyte value);

            /// <summary>
            /// Unsigned byte value (h).
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage8SetUInt8EPKch")]
            internal static extern int SetUInt8(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, byte value);

            /// <summary>
            /// 16-bit signed value (s).
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage8SetInt16EPKcs")]
            internal static extern int SetInt16(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, short value);

            /// <summary>
            /// 16-bit unsigned value (t).
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage9SetUInt16EPKct")]
            internal static extern int SetUInt16(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, ushort value);

            /// <summary>
            /// 32-bit signed value (i).
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage8SetInt32EPKci")]
            internal static extern int SetInt32(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, int value);

            /// <summary>
            /// 32-bit unsigned value (j).
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage9SetUInt32EPKcj")]
            internal static extern int SetUInt32(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, uint value);

            /// <summary>
            /// C++ long (l), bound to the 64-bit C# long.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage8SetInt64EPKcl")]
            internal static extern int SetInt64(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, long value);

            /// <summary>
            /// C++ unsigned long (m), bound to the 64-bit C# ulong.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage9SetUInt64EPKcm")]
            internal static extern int SetUInt64(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, ulong value);

            /// <summary>
            /// The color is passed by value as the blittable RgbColor.__Internal struct.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage8SetColorEPKc9rgb_color")]
            internal static extern int SetColor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, RgbColor.__Internal value);

            /// <summary>
            /// Only the address value in value crosses the call; nothing behind it is marshaled.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage10SetPointerEPKcPKv")]
            internal static extern int SetPointer(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr value);

            /// <summary>
            /// Both the name and the text go through the custom marshaler for the call.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage9SetStringEPKcS1_")]
            internal static extern int SetString(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string @string);

            /// <summary>
            /// Same C# name as the marshaled form, told apart by the IntPtr, which is the address
            /// of a native BString (RK7BString).
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage9SetStringEPKcRK7BString")]
            internal static extern int SetString(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr @string);

            /// <summary>
            /// 4-byte float value (f).
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage8SetFloatEPKcf")]
            internal static extern int SetFloat(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, float value);

            /// <summary>
            /// 8-byte double value (d).
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage9SetDoubleEPKcd")]
            internal static extern int SetDouble(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, double value);

            /// <summary>
            /// value is the address of a native BAlignment, since the symbol takes a const
            /// reference.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage12SetAlignmentEPKcRK10BAlignment")]
            internal static extern int SetAlignment(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr value);

            /// <summary>
            /// Unlike AddPoint, whose symbol takes the point by value, this one takes a const
            /// reference (RK6BPoint), so value is the address of a native point.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage8SetPointEPKcRK6BPoint")]
            internal static extern int SetPoint(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr value);

            /// <summary>
            /// The symbol takes a const reference (RK5BRect), so value is the address of a native
            /// rect that must be valid for the call.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage7SetRectEPKcRK5BRect")]
            internal static extern int SetRect(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr value);

            /// <summary>
            /// The symbol takes a const reference (RK5BSize), so value is the address of a native
            /// size.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage7SetSizeEPKcRK5BSize")]
            internal static extern int SetSize(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr value);

            /// <summary>
            /// Same parameters and order as AddData: type code, data address, 64-bit byte count,
            /// fixedSize flag and int count. data must point at numBytes readable bytes for the
            /// call; for example, 8 bytes at data with numBytes 8.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMessage7SetDataEPKcjPKvlbi")]
            internal static extern int SetData(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, uint type, global::System.IntPtr data, long numBytes, bool fixedSize, int count);

        }
    }
}
