/*
 * Exposes a native application-file-info object to managed code through the native "be" library,
 * so callers can read and write an application file's signature, catalog entry, flags, supported
 * types, icons and version info. Most public methods pass this object's native pointer __Instance
 * and marshalled arguments to a matching entry point in __Internal, and return the native int
 * status unchanged. Constructors allocate an unmanaged block sized to __Internal, record the
 * native-to-managed mapping, run the native constructor, then install vtables. VTableLoader
 * patches the object's vtable so that native virtual calls to the destructor, GetType, SetType,
 * GetIcon and SetIcon reach managed code. Dispose restores the original vtable, can run the native
 * destructor, and frees the memory only when this wrapper owns it.
 */
namespace Fentato.Storage
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    using App;
    using Interface;

    using BBitmap = Fentato.Interface.BBitmap;

    /// <summary>
    /// <para>Manages an application's non-attribute file information.</para>
    /// <para>BAppFileInfo lets you manage an application's resources (its icons, preferred
    /// arguments)and installation information (supported file types,
    /// preferred handlers) used by the<c>/boot/beos/etc/mimedb</c> file.  With it, you can read and
    /// change certain resources, such as:</para>
    /// <list type="bullet">
    /// <item>The smallest and largest supported view sizes of the application.</item>
    /// <item>A short (&lt;= 32 chars) application description.</item>
    /// <item>A long (&lt; 128 chars) application description.</item>
    /// <item>Arguments that should always be passed to the application before other arguments.</item>
    /// <item>Icons for the application with different sizes.</item>
    /// </list>
    /// <para>Also, data normally set up for the application by the installer program
    /// can be read or changed.  Among that data is:</para>
    /// <list type="bullet">
    /// <item>File types supported by the application.</item>
    /// <item>File types for which it should be the preferred handler.</item>
    /// <item>Extensions recognized as belonging to those types.</item>
    /// <item>MIME catalog entry and signature.</item>
    /// </list>
    /// <para>The class was designed with application-specific data in mind.  File-specific
    /// data (preferred app, attr descriptions, etc) should still be managed by
    /// functions that attach their data to specific file's attribute nodes, which,
    /// obviously, already inherit from <see cref="BNodeInfo"/>.</para>
    /// <para>Much of the data that BAppFileInfo affects — such as the application icons
    /// or the set of supported types — can be stored either in the file's resources
    /// or in its attributes.  By default, functions that modify data follow the mode
    /// that the file is already using, but this can be changed with <see cref="SetInfoLocation"/>.
    /// When in attribute mode, the BAppFileInfo also observes the MIME type database.</para>
    /// <para>If attribute mode is used for supported types and preferred types, the
    /// MIME database must be kept in synch with the attribute modifications, of course.
    /// When the BAppFileInfo detects attribute changes the <see cref="BMimeType.InstallTo"/>
    /// functions are used to update the database.  This synching can be disabled
    /// with <see cref="SetSupportedTypes(BMessage, bool, bool)"/> if it isn't desirable for the data to affect data in the
    /// running system.</para>
    /// </summary>
    /// <remarks>
    /// <b>Note:</b> this class performs quite a bit of file I/O, most of it related to the
    /// MIME database.  It is a good idea to delete the object once you are done with all work related
    /// to the particular file.
    /// </remarks>
    public  unsafe class BAppFileInfo : BNodeInfo, IDisposable
    {
        /// <summary>
        /// Mirrors the native object's memory layout. Size = 56 fixes what sizeof(__Internal)
        /// returns, and the constructors and __CopyValue use that value to allocate. Native code
        /// reads these fields at fixed offsets, so the field order and sizes must not change.
        /// vptr_BNodeInfo sits at offset 0, and this is the slot that SetupVTables and Dispose
        /// overwrite.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 56)]
        public unsafe struct __Internal
        {
            internal global::System.IntPtr vptr_BNodeInfo;

            internal global::System.IntPtr fNode;

            /// <summary>
            /// Size = 8 with a single uint field makes the struct take 8 bytes, though only the
            /// first 4 can be reached through FixedElementField.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 8)]
            [global::System.Runtime.CompilerServices.UnsafeValueType]
            public struct ap
            {
                public uint FixedElementField;

            }

            [StructLayout(LayoutKind.Sequential, Size = 8)]
            [global::System.Runtime.CompilerServices.UnsafeValueType]
            public struct aq
            {
                public uint FixedElementField;

            }

            /// <summary>
            /// Padding that keeps the following fields at the offsets native code expects; managed
            /// code never reads or writes it.
            /// </summary>
            internal aq _reserved;

            internal int fCStatus;

            internal global::System.IntPtr fResources;

            internal global::Fentato.Storage.InfoLocation fWhere;

            internal ap _reserved1;

            /// <summary>
            /// Binds the native base-object constructor. It initialises the memory at __instance
            /// and does not allocate it, so the caller must pass a block of at least
            /// sizeof(__Internal) bytes.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BAppFileInfoC2Ev")]
            internal static extern void ctor(global::System.IntPtr __instance);

            /// <summary>
            /// Same as the default constructor, but it also receives a native file pointer, which
            /// may be IntPtr.Zero when the managed file is null.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BAppFileInfoC2EP5BFile")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr @file);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BAppFileInfo5SetToEP5BFile")]
            internal static extern int SetTo(global::System.IntPtr __instance, global::System.IntPtr @file);

            /// <summary>
            /// The native side writes a string into the caller's buffer. No length is passed, so
            /// the buffer must be large enough for whatever the native side writes.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK12BAppFileInfo12GetSignatureEPc")]
            internal static extern int GetSignature(global::System.IntPtr __instance, sbyte* signature);

            /// <summary>
            /// The UTF8Marshaller turns the managed string into a UTF-8 char* for the duration of
            /// the call.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BAppFileInfo12SetSignatureEPKc")]
            internal static extern int SetSignature(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string signature);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK12BAppFileInfo15GetCatalogEntryEPc")]
            internal static extern int GetCatalogEntry(global::System.IntPtr __instance, sbyte* catalogEntry);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BAppFileInfo15SetCatalogEntryEPKc")]
            internal static extern int SetCatalogEntry(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string catalogEntry);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK12BAppFileInfo11GetAppFlagsEPj")]
            internal static extern int GetAppFlags(global::System.IntPtr __instance, uint* flags);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BAppFileInfo11SetAppFlagsEj")]
            internal static extern int SetAppFlags(global::System.IntPtr __instance, uint flags);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BAppFileInfo14RemoveAppFlagsEv")]
            internal static extern int RemoveAppFlags(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK12BAppFileInfo17GetSupportedTypesEP8BMessage")]
            internal static extern int GetSupportedTypes(global::System.IntPtr __instance, global::System.IntPtr types);

            /// <summary>
            /// Each SetSupportedTypes arity binds a separate native overload, chosen by its mangled
            /// suffix (…bb, …b, or none). Native default arguments do not carry over to P/Invoke,
            /// so each variant is imported on its own.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BAppFileInfo17SetSupportedTypesEPK8BMessagebb")]
            internal static extern int SetSupportedTypes(global::System.IntPtr __instance, global::System.IntPtr types, bool updateMimeDB, bool syncAll);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BAppFileInfo17SetSupportedTypesEPK8BMessageb")]
            internal static extern int SetSupportedTypes(global::System.IntPtr __instance, global::System.IntPtr types, bool syncAll);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BAppFileInfo17SetSupportedTypesEPK8BMessage")]
            internal static extern int SetSupportedTypes(global::System.IntPtr __instance, global::System.IntPtr types);

            /// <summary>
            /// UnmanagedType.I1 reads the native one-byte bool. The default bool marshalling would
            /// read four bytes.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK12BAppFileInfo15IsSupportedTypeEPKc")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsSupportedType(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string type);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK12BAppFileInfo8SupportsEP9BMimeType")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool Supports(global::System.IntPtr __instance, global::System.IntPtr type);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BAppFileInfo7SetIconEPK7BBitmap9icon_sizeb")]
            internal static extern int SetIcon(global::System.IntPtr __instance, global::System.IntPtr icon, global::Fentato.Storage.IconSize which, bool updateMimeDB);

            /// <summary>
            /// Output parameters: the native side stores a data pointer into *data and a length
            /// into *size.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK12BAppFileInfo7GetIconEPPhPm")]
            internal static extern int GetIcon_1(global::System.IntPtr __instance, byte** data, ulong* size);

            /// <summary>
            /// Raw-icon setter. The bytes at data must stay valid for the whole call, because only
            /// the pointer crosses the boundary.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BAppFileInfo7SetIconEPKhmb")]
            internal static extern int SetIcon(global::System.IntPtr __instance, byte* data, ulong size, bool updateMimeDB);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BAppFileInfo7SetIconEPKhm")]
            internal static extern int SetIcon(global::System.IntPtr __instance, byte* data, ulong size);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK12BAppFileInfo14GetVersionInfoEP12version_info12version_kind")]
            internal static extern int GetVersionInfo(global::System.IntPtr __instance, global::System.IntPtr info, global::Fentato.Storage.VersionKind kind);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BAppFileInfo14SetVersionInfoEPK12version_info12version_kind")]
            internal static extern int SetVersionInfo(global::System.IntPtr __instance, global::System.IntPtr info, global::Fentato.Storage.VersionKind kind);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK12BAppFileInfo14GetIconForTypeEPKcP7BBitmap9icon_size")]
            internal static extern int GetIconForType(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string type, global::System.IntPtr icon, global::Fentato.Storage.IconSize which);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK12BAppFileInfo14GetIconForTypeEPKcPPhPm")]
            internal static extern int GetIconForType_1(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string type, byte** data, ulong* size);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BAppFileInfo14SetIconForTypeEPKcPK7BBitmap9icon_sizeb")]
            internal static extern int SetIconForType(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string type, global::System.IntPtr icon, global::Fentato.Storage.IconSize which, bool updateMimeDB);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BAppFileInfo14SetIconForTypeEPKcPK7BBitmap9icon_size")]
            internal static extern int SetIconForType(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string type, global::System.IntPtr icon, global::Fentato.Storage.IconSize which);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BAppFileInfo14SetIconForTypeEPKcPKhmb")]
            internal static extern int SetIconForType(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string type, byte* data, ulong size, bool updateMimeDB);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BAppFileInfo14SetIconForTypeEPKcPKhm")]
            internal static extern int SetIconForType(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string type, byte* data, ulong size);

            /// <summary>
            /// The only import here with no status result, so the managed SetInfoLocation cannot
            /// report failure.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BAppFileInfo15SetInfoLocationE13info_location")]
            internal static extern void SetInfoLocation(global::System.IntPtr __instance, global::Fentato.Storage.InfoLocation location);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK12BAppFileInfo17IsUsingAttributesEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsUsingAttributes(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK12BAppFileInfo16IsUsingResourcesEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsUsingResources(global::System.IntPtr __instance);
        }

        /// <summary>
        /// Wraps an existing native pointer without recording it in the mapping and without taking
        /// ownership, so Dispose will not free it. Returns null for IntPtr.Zero.
        /// </summary>
        internal static new BAppFileInfo __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new BAppFileInfo((void*) native, skipVTables);
        }

        /// <summary>
        /// Returns the wrapper already mapped to native, if there is one. Otherwise it makes a new
        /// one and records it only when saveInstance is true. For example, two calls with the same
        /// pointer and saveInstance false give two distinct wrappers.
        /// </summary>
        internal static new BAppFileInfo __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            BNodeInfo ptr;
            if (__TryGetNativeToManagedMapping(native, out ptr))
                return (BAppFileInfo) ptr;
            var result = __CreateInstance(native, skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, result);
            return result;
        }

        /// <summary>
        /// Used by the vtable hooks to find the managed object behind a native pointer. It throws
        /// when no mapping exists, for example after Dispose has removed it. Owning wrappers get
        /// SetupVTables with the default false, which asks for the full managed table.
        /// </summary>
        internal static new BAppFileInfo __GetInstance(global::System.IntPtr native)
        {
            BNodeInfo ptr;
            if (!__TryGetNativeToManagedMapping(native, out ptr))
                throw new global::System.Exception("No managed instance was found");

            var result = (BAppFileInfo) ptr;
            if (((BAppFileInfo)result).__ownsNativeInstance)
                ((BAppFileInfo) result).SetupVTables();
            return result;
        }

        internal static new BAppFileInfo __CreateInstance(__Internal native, bool skipVTables = false)
        {
            return new BAppFileInfo(native, skipVTables);
        }

        /// <summary>
        /// Makes a bitwise copy of native in a fresh unmanaged block. The block belongs to the
        /// wrapper built from it, and Dispose frees it with FreeHGlobal.
        /// </summary>
        private static void* __CopyValue(__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(__Internal));
            *(__Internal*) ret = native;
            return ret.ToPointer();
        }

        /// <summary>
        /// The copied block is owned and mapped, so this wrapper is responsible for freeing it.
        /// </summary>
        private BAppFileInfo(__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// A null native means a public constructor will allocate and set up the object itself, so
        /// nothing is done here. For a non-null pointer, SetupVTables(true) requests the
        /// destructor-only table.
        /// </summary>
        protected BAppFileInfo(void* native, bool skipVTables = false)
            : base(native, skipVTables)
        {
            if (native == null)
                return;
            if (!skipVTables)
                SetupVTables(true);
        }

        /// <summary>
        /// The order matters. The native constructor writes the native vptr at offset 0, and
        /// SetupVTables must run after it so the loader copies that vptr rather than uninitialised
        /// memory. The exact class gets the destructor-only table, while a subclass (FullName
        /// differs) gets the full table so native virtual calls reach its overrides.
        /// </summary>
        public BAppFileInfo()
            : this((void*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(BAppFileInfo.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.ctor((__Instance));
            SetupVTables(GetType().FullName == "Fentato.Storage.BAppFileInfo");
        }

        /// <summary>
        /// A null file is passed as IntPtr.Zero to the native constructor.
        /// </summary>
        public BAppFileInfo(Fentato.Storage.BFile file)
            : this((void*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(BAppFileInfo.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            var __arg0 = @file is null ? global::System.IntPtr.Zero : ((global::Fentato.Storage.BFile) @file).__Instance;
            __Internal.ctor((__Instance), __arg0);
            SetupVTables(GetType().FullName == "Fentato.Storage.BAppFileInfo");
        }

        /// <summary>
        /// The finalizer passes disposing false and runs the native destructor only if this wrapper
        /// allocated the native object.
        /// </summary>
        ~BAppFileInfo()
        {
            Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
        }

        /// <summary>
        /// Returns at once when __Instance is already zero, so repeated calls do nothing. The
        /// mapping is removed first so that the hooks can no longer resolve this pointer. The
        /// original native vtable pointer is written back before the destructor runs. Without that
        /// step, the native destructor or later native calls would go through the managed thunks,
        /// and the destructor thunk would call Dispose again.
        /// </summary>
        protected internal override void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == IntPtr.Zero)
                return;
            NativeToManagedMap.TryRemove(__Instance, out _);
            *(global::System.IntPtr*)(__Instance + 0) = __VTables.Tables[0];
            if (callNativeDtor)
            {
                // Gets the native destructor from the first method entry of the restored original
                // table and calls it on the instance.
                var ___dtorDelegate = __VTables.GetMethodDelegate<global::Fentato.Storage.Delegates.Action___IntPtr>(0, 0, 0);
                ___dtorDelegate(__Instance);
            }
            // Only memory that this wrapper allocated, in a constructor or in __CopyValue, is
            // freed. Borrowed pointers stay with their owner.
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = IntPtr.Zero;
        }

        /// <summary>
        /// The first read captures whatever vptr is at offset 0. SetupVTables reads this property
        /// before VTableLoader patches the object, so Tables[0] keeps the native vtable, which
        /// Dispose later restores.
        /// </summary>
        internal override CppSharp.Runtime.VTables __VTables
        {
            get
            {
                if (__vtables.IsEmpty)
                    __vtables.Tables = new global::System.IntPtr[] { *(global::System.IntPtr*) (__Instance + 0) };
                return __vtables;
            }

            set
            {
                __vtables = value;
            }
        }

        /// <summary>
        /// The call replaces the vtables only while they are transient, so installed tables are not
        /// patched twice.
        /// </summary>
        internal override void SetupVTables(bool destructorOnly = false)
        {
            if (__VTables.IsTransient)
                __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
        }

        /// <summary>
        /// Holds patched vtables shared by every instance. They are cloned once from the first
        /// instance that calls SetupVTables, and that instance's native vptr is assumed to be the
        /// one all instances share.
        /// </summary>
        internal static class VTableLoader
        {
            /// <summary>
            /// Volatile so the unlocked check in SetupVTables sees initialized = true only after
            /// another thread has finished filling the tables.
            /// </summary>
            private static volatile bool initialized;

            /// <summary>
            /// Passed to every CloneTable call. Because the list is static, whatever it holds stays
            /// reachable for the life of the process.
            /// </summary>
            private static readonly System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

            private static readonly global::System.IntPtr*[] ManagedVTables = new global::System.IntPtr*[1];

            private static readonly global::System.IntPtr*[] ManagedVTablesDtorOnly = new global::System.IntPtr*[1];

            /// <summary>
            /// Function pointers for the five hooks, in slot order: destructor, GetType, SetType,
            /// GetIcon and SetIcon.
            /// </summary>
            private static readonly global::System.IntPtr[] Thunks = new global::System.IntPtr[5];

            private static CppSharp.Runtime.VTables VTables;

            /// <summary>
            /// The delegates are kept in static fields because native code holds only the function
            /// pointers taken from them. If the delegates were collected, those pointers would
            /// dangle.
            /// </summary>
            static VTableLoader()
            {
                _dtorDelegateInstance += _dtorDelegateHook;
                _GetTypeDelegateInstance += _GetTypeDelegateHook;
                _SetTypeDelegateInstance += _SetTypeDelegateHook;
                _GetIconDelegateInstance += _GetIconDelegateHook;
                _SetIcon_1DelegateInstance += _SetIcon_1DelegateHook;
                Thunks[0] = Marshal.GetFunctionPointerForDelegate(_dtorDelegateInstance);
                Thunks[1] = Marshal.GetFunctionPointerForDelegate(_GetTypeDelegateInstance);
                Thunks[2] = Marshal.GetFunctionPointerForDelegate(_SetTypeDelegateInstance);
                Thunks[3] = Marshal.GetFunctionPointerForDelegate(_GetIconDelegateInstance);
                Thunks[4] = Marshal.GetFunctionPointerForDelegate(_SetIcon_1DelegateInstance);
            }

            /// <summary>
            /// Uses double-checked locking so the clone happens once. The destructor-only table
            /// redirects just the destructor slot, while the full table also sends the four
            /// following slots to the managed hooks. Every call then points this instance's offset
            /// 0 at the chosen shared table.
            /// </summary>
            public static CppSharp.Runtime.VTables SetupVTables(global::System.IntPtr instance, bool destructorOnly = false)
            {
                if (!initialized)
                {
                    lock (ManagedVTables)
                    {
                        if (!initialized)
                        {
                            // Records the first instance's native vptr before any patching.
                            VTables.Tables = new global::System.IntPtr[] { *(global::System.IntPtr*) (instance + 0) };
                            VTables.Methods = new global::System.Delegate[1][];
                            ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 14, 2);
                            ManagedVTablesDtorOnly[0][1] = BAppFileInfo.VTableLoader.Thunks[0];
                            ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 14, 2);
                            ManagedVTables[0][1] = BAppFileInfo.VTableLoader.Thunks[0];
                            ManagedVTables[0][2] = BAppFileInfo.VTableLoader.Thunks[1];
                            ManagedVTables[0][3] = BAppFileInfo.VTableLoader.Thunks[2];
                            ManagedVTables[0][4] = BAppFileInfo.VTableLoader.Thunks[3];
                            ManagedVTables[0][5] = BAppFileInfo.VTableLoader.Thunks[4];
                            // Room for delegates cached per method of the native table, one array
                            // per table.
                            VTables.Methods[0] = new global::System.Delegate[14];
                            // Set last, so the unlocked check cannot pass before every table entry
                            // is written.
                            initialized = true;
                        }
                    }
                }

                if (destructorOnly)
                    *(global::System.IntPtr*) (instance + 0) = (global::System.IntPtr) BAppFileInfo.VTableLoader.ManagedVTablesDtorOnly[0];
                else
                    *(global::System.IntPtr*) (instance + 0) = (global::System.IntPtr) BAppFileInfo.VTableLoader.ManagedVTables[0];

                return VTables;
            }
        }

        /// <summary>
        /// Points the native object at another file. A null file is sent as IntPtr.Zero, and the
        /// native status is returned as is.
        /// </summary>
        public int SetTo(Fentato.Storage.BFile file)
        {
            var __arg0 = file == null ? global::System.IntPtr.Zero : ((global::Fentato.Storage.BFile) file).__Instance;
            var __ret = __Internal.SetTo((__Instance), __arg0);
            return __ret;
        }

        /// <summary>
        /// Static so that the delegate behind Thunks[0] stays alive for as long as native tables
        /// reference it.
        /// </summary>
        private static global::Fentato.Storage.Delegates.Action___IntPtr _dtorDelegateInstance;

        /// <summary>
        /// Reached when native code destroys the object through the patched table. Dispose restores
        /// the native vptr before calling the native destructor, so that destructor does not land
        /// back here.
        /// </summary>
        private static void _dtorDelegateHook(global::System.IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            __target.Dispose(disposing: true, callNativeDtor: true);
        }

        private static global::Fentato.Storage.Delegates.Func_int___IntPtr_sbytePtr _GetTypeDelegateInstance;

        /// <summary>
        /// Only forwards to base, but its override makes a managed target exist for the patched
        /// slot. A subclass override is what native callers actually reach, through the hook below.
        /// </summary>
        public override int GetType(char* type)
        {
            var __ret = base.GetType(type);
            return __ret;
        }

        /// <summary>
        /// Resolves the wrapper from the native pointer and makes a virtual call, so the most
        /// derived override runs.
        /// </summary>
        static unsafe int _GetTypeDelegateHook(global::System.IntPtr __instance, sbyte* type)
        {
            var __target = __GetInstance(__instance);
            return __target.GetType((char*) type);
        }

        private static global::Fentato.Storage.Delegates.Func_int___IntPtr_string8 _SetTypeDelegateInstance;

        public override int SetType(string type)
        {
            var __ret = base.SetType(type);
            return __ret;
        }

        /// <summary>
        /// The native const char* arrives as a managed string by way of the UTF8Marshaller before
        /// it is dispatched to the virtual SetType.
        /// </summary>
        static int _SetTypeDelegateHook(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string type)
        {
            var __target = __GetInstance(__instance);
            return __target.SetType(type);
        }

        /// <summary>
        /// Reinterprets the caller's buffer as sbyte*. The caller owns the buffer and must keep it
        /// valid and large enough during the call.
        /// </summary>
        public int GetSignature(char* signature)
        {
            var __arg0 = (sbyte*) signature;
            var __ret = __Internal.GetSignature((__Instance), __arg0);
            return __ret;
        }

        /// <summary>
        /// The signature is passed as UTF-8, and the native status is returned unchanged.
        /// </summary>
        public int SetSignature(string signature)
        {
            var __ret = __Internal.SetSignature((__Instance), signature);
            return __ret;
        }

        /// <summary>
        /// Works like GetSignature: the caller's buffer is handed over as is for the native side to
        /// fill.
        /// </summary>
        public int GetCatalogEntry(char* catalogEntry)
        {
            var __arg0 = (sbyte*) catalogEntry;
            var __ret = __Internal.GetCatalogEntry((__Instance), __arg0);
            return __ret;
        }

        public int SetCatalogEntry(string catalogEntry)
        {
            var __ret = __Internal.SetCatalogEntry((__Instance), catalogEntry);
            return __ret;
        }
        /// <summary>
        /// The flags go to the native side unchanged, and the result is the native status.
        /// </summary>
        public int SetAppFlags(uint flags)
        {
            var __ret = __Internal.SetAppFlags((__Instance), flags);
            return __ret;
        }

        /// <summary>
        /// Takes no arguments. Only the native status comes back.
        /// </summary>
        public int RemoveAppFlags()
        {
            var __ret = __Internal.RemoveAppFlags((__Instance));
            return __ret;
        }

        /// <summary>
        /// The native side fills the caller's message, so types must be a live message. A null
        /// message is passed on as IntPtr.Zero.
        /// </summary>
        public int GetSupportedTypes(Fentato.App.BMessage types)
        {
            var __arg0 = types == null ? global::System.IntPtr.Zero : ((global::Fentato.App.BMessage) types).__Instance;
            var __ret = __Internal.GetSupportedTypes((__Instance), __arg0);
            return __ret;
        }

        /// <summary>
        /// The full form. The two shorter overloads below call distinct native entry points rather
        /// than this one with fixed values.
        /// </summary>
        public int SetSupportedTypes(Fentato.App.BMessage types, bool updateMimeDB, bool syncAll)
        {
            var __arg0 = types == null ? global::System.IntPtr.Zero : ((global::Fentato.App.BMessage) types).__Instance;
            var __ret = __Internal.SetSupportedTypes((__Instance), __arg0, updateMimeDB, syncAll);
            return __ret;
        }

        public int SetSupportedTypes(Fentato.App.BMessage types, bool syncAll)
        {
            var __arg0 = types == null ? global::System.IntPtr.Zero : ((global::Fentato.App.BMessage) types).__Instance;
            var __ret = __Internal.SetSupportedTypes((__Instance), __arg0, syncAll);
            return __ret;
        }

        public int SetSupportedTypes(Fentato.App.BMessage types)
        {
            var __arg0 = types == null ? global::System.IntPtr.Zero : ((global::Fentato.App.BMessage) types).__Instance;
            var __ret = __Internal.SetSupportedTypes((__Instance), __arg0);
            return __ret;
        }

        /// <summary>
        /// Answers from the native side directly. The type string crosses as UTF-8.
        /// </summary>
        public bool IsSupportedType(string type)
        {
            var __ret = __Internal.IsSupportedType((__Instance), type);
            return __ret;
        }

        /// <summary>
        /// A null type is passed on as IntPtr.Zero, and the native one-byte bool result is
        /// returned.
        /// </summary>
        public bool Supports(Fentato.Storage.BMimeType type)
        {
            var __arg0 = type == null ? global::System.IntPtr.Zero : ((global::Fentato.Storage.BMimeType) type).__Instance;
            var __ret = __Internal.Supports((__Instance), __arg0);
            return __ret;
        }

        /// <summary>
        /// Three arguments pick this non-virtual overload, while SetIcon(icon, which) picks the
        /// virtual one further down, which native code can also reach through the patched table.
        /// </summary>
        public int SetIcon(Fentato.Interface.BBitmap icon, global::Fentato.Storage.IconSize which, bool updateMimeDB)
        {
            var __arg0 = icon == null ? global::System.IntPtr.Zero : ((global::Fentato.Interface.BBitmap) icon).__Instance;
            var __ret = __Internal.SetIcon((__Instance), __arg0, which, updateMimeDB);
            return __ret;
        }

        /// <summary>
        /// Kept in a static field for the same lifetime reason as the other hook delegates.
        /// </summary>
        private static global::Fentato.Storage.Delegates.Func_int___IntPtr___IntPtr_Fentato_Storage_icon_size _GetIconDelegateInstance;

        /// <summary>
        /// Only forwards to base, which gives the patched GetIcon slot a managed target that
        /// subclasses can override.
        /// </summary>
        public override int GetIcon(Fentato.Interface.BBitmap icon, global::Fentato.Storage.IconSize which = global::Fentato.Storage.IconSize.LargeIcon)
        {
            var __ret = base.GetIcon(icon, which);
            return __ret;
        }

        /// <summary>
        /// Wraps the native bitmap pointer without recording it and with skipVTables, so the
        /// bitmap's own vtable is left untouched. The call on __target is virtual, so a subclass
        /// override receives it.
        /// </summary>
        static int _GetIconDelegateHook(global::System.IntPtr __instance, global::System.IntPtr icon, global::Fentato.Storage.IconSize which)
        {
            var __target = __GetInstance(__instance);
            var __marshalicon = Fentato.Interface.BBitmap.__GetOrCreateInstance(icon, false, skipVTables: true);
            return __target.GetIcon(__marshalicon, which);
        }

        /// <summary>
        /// Forwards to base. Native callers reach this through the SetIcon hook, and a subclass
        /// override takes its place.
        /// </summary>
        public override int SetIcon(Fentato.Interface.BBitmap icon, global::Fentato.Storage.IconSize which = global::Fentato.Storage.IconSize.LargeIcon)
        {
            var __ret = base.SetIcon(icon, which);
            return __ret;
        }

        private static global::Fentato.Storage.Delegates.Func_int___IntPtr___IntPtr_Fentato_Storage_icon_size _SetIcon_1DelegateInstance;

        /// <summary>
        /// Uses the same bitmap wrapping as the GetIcon hook: the wrapper is temporary, unmapped,
        /// and does not own the bitmap.
        /// </summary>
        static int _SetIcon_1DelegateHook(global::System.IntPtr __instance, global::System.IntPtr icon, global::Fentato.Storage.IconSize which)
        {
            var __target = __GetInstance(__instance);
            var __marshalicon = Fentato.Interface.BBitmap.__GetOrCreateInstance(icon, false, skipVTables: true);
            return __target.SetIcon(__marshalicon, which);
        }

        /// <summary>
        /// Hands over the raw pointer and length. The data must stay valid during the call and is
        /// not copied on the managed side.
        /// </summary>
        public int SetIcon(byte* data, ulong size, bool updateMimeDB)
        {
            var __ret = __Internal.SetIcon((__Instance), data, size, updateMimeDB);
            return __ret;
        }

        /// <summary>
        /// Omits updateMimeDB, so it binds the separate native two-argument overload.
        /// </summary>
        public int SetIcon(byte* data, ulong size)
        {
            var __ret = __Internal.SetIcon((__Instance), data, size);
            return __ret;
        }

        /// <summary>
        /// The native side reads or fills the VersionInfo's native memory. A null info is passed as
        /// IntPtr.Zero.
        /// </summary>
        public int GetVersionInfo(Fentato.Storage.VersionInfo info, Fentato.Storage.VersionKind kind)
        {
            var __arg0 = info == null ? global::System.IntPtr.Zero : ((global::Fentato.Storage.VersionInfo) info).__Instance;
            var __ret = __Internal.GetVersionInfo((__Instance), __arg0, kind);
            return __ret;
        }

        /// <summary>
        /// The counterpart of GetVersionInfo. A null info is likewise passed as IntPtr.Zero.
        /// </summary>
        public int SetVersionInfo(Fentato.Storage.VersionInfo info, Fentato.Storage.VersionKind kind)
        {
            var __arg0 = info == null ? global::System.IntPtr.Zero : ((global::Fentato.Storage.VersionInfo) info).__Instance;
            var __ret = __Internal.SetVersionInfo((__Instance), __arg0, kind);
            return __ret;
        }

        /// <summary>
        /// The type crosses as UTF-8, and a null icon is sent as IntPtr.Zero.
        /// </summary>
        public int GetIconForType(string type, Fentato.Interface.BBitmap icon, global::Fentato.Storage.IconSize which)
        {
            var __arg1 = icon == null ? global::System.IntPtr.Zero : ((global::Fentato.Interface.BBitmap) icon).__Instance;
            var __ret = __Internal.GetIconForType((__Instance), type, __arg1, which);
            return __ret;
        }

        /// <summary>
        /// Each SetIconForType overload binds its own native variant. Callers choose between a
        /// bitmap and raw bytes, and whether to include updateMimeDB.
        /// </summary>
        public int SetIconForType(string type, Fentato.Interface.BBitmap icon, global::Fentato.Storage.IconSize which, bool updateMimeDB)
        {
            var __arg1 = icon == null ? global::System.IntPtr.Zero : ((global::Fentato.Interface.BBitmap) icon).__Instance;
            var __ret = __Internal.SetIconForType((__Instance), type, __arg1, which, updateMimeDB);
            return __ret;
        }

        public int SetIconForType(string type, Fentato.Interface.BBitmap icon, global::Fentato.Storage.IconSize which)
        {
            var __arg1 = icon == null ? global::System.IntPtr.Zero : ((global::Fentato.Interface.BBitmap) icon).__Instance;
            var __ret = __Internal.SetIconForType((__Instance), type, __arg1, which);
            return __ret;
        }

        /// <summary>
        /// Raw-byte variant. data must stay valid for the length of the call.
        /// </summary>
        public int SetIconForType(string type, byte* data, ulong size, bool updateMimeDB)
        {
            var __ret = __Internal.SetIconForType((__Instance), type, data, size, updateMimeDB);
            return __ret;
        }

        /// <summary>
        /// Omits updateMimeDB and calls its own native overload with the raw pointer and length.
        /// </summary>
        public int SetIconForType(string type, byte* data, ulong size)
        {
            var __ret = __Internal.SetIconForType((__Instance), type, data, size);
            return __ret;
        }

        /// <summary>
        /// Returns nothing, so a caller cannot tell from here whether the location was accepted.
        /// </summary>
        public void SetInfoLocation(Fentato.Storage.InfoLocation location)
        {
            __Internal.SetInfoLocation((__Instance), location);
        }

        /// <summary>
        /// IsUsingAttributes and IsUsingResources are two separate native queries. This code does
        /// not make them complements of each other.
        /// </summary>
        public bool IsUsingAttributes()
        {
            var __ret = __Internal.IsUsingAttributes((__Instance));
            return __ret;
        }

        public bool IsUsingResources()
        {
            var __ret = __Internal.IsUsingResources((__Instance));
            return __ret;
        }

        /// <summary>
        /// Each conversion allocates and constructs a new native object that the result owns, so it
        /// should be disposed. A null file still produces an object, built with a zero file
        /// pointer.
        /// </summary>
        public static implicit operator BAppFileInfo(Fentato.Storage.BFile file) => new BAppFileInfo(file);
    }
}
