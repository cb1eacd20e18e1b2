/*
 * Wraps a native MIME type object from the "be" library so managed code can create, query, edit,
 * install and watch MIME types. Each wrapper holds the address of an 80-byte native block. Public
 * constructors allocate that block with AllocHGlobal, run the native constructor and own it, while
 * the internal factory methods wrap an existing address without owning it. A weak-reference map
 * ties native addresses to wrappers so a native callback can find its managed object. After
 * construction the object's first word points at a cloned vtable whose slot 1 reaches a managed
 * hook; Dispose restores the original table before it optionally runs the native destructor and
 * frees owned memory.
 */
namespace Fentato.Storage
{
    using Fentato.App;
    using Fentato.Interface;
    using Fentato.Support;
    using Std;
    using System;
    using System.Runtime.InteropServices;
    using System.Linq;
    using System.Security;
    using System.Text;
    using System.Runtime.CompilerServices;
    using System.Collections.Generic;
    using System.Collections.Concurrent;
    using Fentato.Storage.Delegates;
    
    /// <summary>
    /// Instances hold unmanaged memory that Dispose releases at once; the finalizer runs the same
    /// path if Dispose was never called. Wrappers made by __CreateInstance from a raw pointer never
    /// free that memory.
    /// </summary>
    public unsafe class BMimeType : IDisposable
    {
        /// <summary>
        /// Mirrors the native object's memory layout. The explicit Size of 80 is what the
        /// constructors allocate through sizeof, so the fields must stay in this order for their
        /// offsets to match the native side.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 80)]
        internal struct __Internal
        {
            /// <summary>
            /// Sits at offset 0, the word that the __VTables getter reads and that
            /// VTableLoader.SetupVTables and Dispose overwrite through __Instance + 0.
            /// </summary>
            internal global::System.IntPtr vptr_BMimeType;
    
            internal global::System.IntPtr fType;
    
            internal global::System.IntPtr fMeta;
    
            internal global::System.IntPtr _unused;
    
            /// <summary>
            /// Embedded by value, so its whole layout counts toward the struct size, not just a
            /// pointer.
            /// </summary>
            internal global::Fentato.Storage.EntryRef.__Internal fRef;
    
            internal int fCStatus;
    
            internal fixed uint _reserved[4];
    
            /// <summary>
            /// Every import below uses Cdecl against the "be" library and names its native symbol
            /// through EntryPoint. Strings go through the UTF8Marshaller, so managed UTF-16 text
            /// reaches native code as UTF-8 bytes. SuppressUnmanagedCodeSecurity skips the
            /// runtime's security stack walk on each call.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BMimeTypeC2Ev")]
            internal static extern void ctor(global::System.IntPtr __instance);
    
            /// <summary>
            /// Second native constructor. The UTF8Marshaller converts the string to a UTF-8 buffer
            /// for this call.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BMimeTypeC2EPKc")]
            internal static extern void ctor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string mimeType);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BMimeType5SetToEPKc")]
            internal static extern int SetTo(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string mimeType);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BMimeType5UnsetEv")]
            internal static extern void Unset(global::System.IntPtr __instance);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BMimeType9InitCheckEv")]
            internal static extern int InitCheck(global::System.IntPtr __instance);
    
            /// <summary>
            /// Returns a raw pointer to native text; the public Type() wrapper decodes it as UTF-8
            /// into a new managed string.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BMimeType4TypeEv")]
            internal static extern global::System.IntPtr Type(global::System.IntPtr __instance);
    
            /// <summary>
            /// The I1 return marshalling reads a single byte, matching a one-byte native bool; the
            /// other bool imports in this struct use the same setting.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BMimeType7IsValidEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsValid(global::System.IntPtr __instance);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BMimeType15IsSupertypeOnlyEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsSupertypeOnly(global::System.IntPtr __instance);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BMimeType12GetSupertypeEPS_")]
            internal static extern int GetSupertype(global::System.IntPtr __instance, global::System.IntPtr supertype);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BMimeTypeeqERKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool OperatorEqualEqual(global::System.IntPtr __instance, global::System.IntPtr type);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BMimeTypeeqEPKc")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool OperatorEqualEqual(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string type);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BMimeType8ContainsEPKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool Contains(global::System.IntPtr __instance, global::System.IntPtr type);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BMimeType7InstallEv")]
            internal static extern int Install(global::System.IntPtr __instance);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BMimeType6DeleteEv")]
            internal static extern int Delete(global::System.IntPtr __instance);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BMimeType11IsInstalledEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsInstalled(global::System.IntPtr __instance);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BMimeType7GetIconEP7BBitmap9icon_size")]
            internal static extern int GetIcon(global::System.IntPtr __instance, global::System.IntPtr icon, global::Fentato.Storage.IconSize size);
    
            /// <summary>
            /// Takes the addresses of a byte pointer and a size, which the native side fills in.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BMimeType7GetIconEPPhPm")]
            internal static extern int GetIcon_1(global::System.IntPtr __instance, byte** _data, ulong* _size);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BMimeType15GetPreferredAppEPc8app_verb")]
            internal static extern int GetPreferredApp(global::System.IntPtr __instance, sbyte* signature, global::Fentato.Storage.AppVerb verb);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BMimeType11GetAttrInfoEP8BMessage")]
            internal static extern int GetAttrInfo(global::System.IntPtr __instance, global::System.IntPtr info);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BMimeType17GetFileExtensionsEP8BMessage")]
            internal static extern int GetFileExtensions(global::System.IntPtr __instance, global::System.IntPtr extensions);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BMimeType19GetShortDescriptionEPc")]
            internal static extern int GetShortDescription(global::System.IntPtr __instance, sbyte* description);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BMimeType18GetLongDescriptionEPc")]
            internal static extern int GetLongDescription(global::System.IntPtr __instance, sbyte* description);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BMimeType17GetSupportingAppsEP8BMessage")]
            internal static extern int GetSupportingApps(global::System.IntPtr __instance, global::System.IntPtr signatures);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BMimeType7SetIconEPK7BBitmap9icon_size")]
            internal static extern int SetIcon(global::System.IntPtr __instance, global::System.IntPtr icon, global::Fentato.Storage.IconSize size);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BMimeType7SetIconEPKhm")]
            internal static extern int SetIcon(global::System.IntPtr __instance, byte* data, ulong size);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BMimeType15SetPreferredAppEPKc8app_verb")]
            internal static extern int SetPreferredApp(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string signature, global::Fentato.Storage.AppVerb verb);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BMimeType11SetAttrInfoEPK8BMessage")]
            internal static extern int SetAttrInfo(global::System.IntPtr __instance, global::System.IntPtr info);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BMimeType17SetFileExtensionsEPK8BMessage")]
            internal static extern int SetFileExtensions(global::System.IntPtr __instance, global::System.IntPtr extensions);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BMimeType19SetShortDescriptionEPKc")]
            internal static extern int SetShortDescription(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string description);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BMimeType18SetLongDescriptionEPKc")]
            internal static extern int SetLongDescription(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string description);
    
            /// <summary>
            /// Has no __instance parameter, like the other static imports from here on, so it acts
            /// without a wrapper object.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BMimeType22GetInstalledSupertypesEP8BMessage")]
            internal static extern int GetInstalledSupertypes(global::System.IntPtr supertypes);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BMimeType17GetInstalledTypesEP8BMessage")]
            internal static extern int GetInstalledTypes(global::System.IntPtr types);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BMimeType17GetInstalledTypesEPKcP8BMessage")]
            internal static extern int GetInstalledTypes([MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string supertype, global::System.IntPtr subtypes);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BMimeType15GetWildcardAppsEP8BMessage")]
            internal static extern int GetWildcardApps(global::System.IntPtr wildcardApps);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BMimeType7IsValidEPKc")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsValid([MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string mimeType);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BMimeType10GetAppHintEP9entry_ref")]
            internal static extern int GetAppHint(global::System.IntPtr __instance, global::System.IntPtr @ref);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BMimeType10SetAppHintEPK9entry_ref")]
            internal static extern int SetAppHint(global::System.IntPtr __instance, global::System.IntPtr @ref);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BMimeType14GetIconForTypeEPKcP7BBitmap9icon_size")]
            internal static extern int GetIconForType(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string type, global::System.IntPtr icon, global::Fentato.Storage.IconSize which);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BMimeType14GetIconForTypeEPKcPPhPm")]
            internal static extern int GetIconForType_1(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string type, byte** _data, ulong* _size);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BMimeType14SetIconForTypeEPKcPK7BBitmap9icon_size")]
            internal static extern int SetIconForType(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string type, global::System.IntPtr icon, global::Fentato.Storage.IconSize which);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BMimeType14SetIconForTypeEPKcPKhm")]
            internal static extern int SetIconForType(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string type, byte* data, ulong size);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BMimeType14GetSnifferRuleEP7BString")]
            internal static extern int GetSnifferRule(global::System.IntPtr __instance, global::System.IntPtr result);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BMimeType14SetSnifferRuleEPKc")]
            internal static extern int SetSnifferRule(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string _0);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BMimeType16CheckSnifferRuleEPKcP7BString")]
            internal static extern int CheckSnifferRule([MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string rule, global::System.IntPtr parseError);
    
            /// <summary>
            /// Three imports share this name but differ in signature, so C# picks one by argument
            /// types: an entry_ref address, a raw buffer with a length, or a file name.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BMimeType13GuessMimeTypeEPK9entry_refPS_")]
            internal static extern int GuessMimeType(global::System.IntPtr file, global::System.IntPtr type);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BMimeType13GuessMimeTypeEPKviPS_")]
            internal static extern int GuessMimeType(global::System.IntPtr buffer, int length, global::System.IntPtr type);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BMimeType13GuessMimeTypeEPKcPS_")]
            internal static extern int GuessMimeType([MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string filename, global::System.IntPtr type);
    
            /// <summary>
            /// Takes the messenger as a plain address; the public wrapper rejects null before it
            /// reaches this call.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BMimeType13StartWatchingE10BMessenger")]
            internal static extern int StartWatching(global::System.IntPtr target);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BMimeType12StopWatchingE10BMessenger")]
            internal static extern int StopWatching(global::System.IntPtr target);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BMimeType7SetTypeEPKc")]
            internal static extern int SetType(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string mimeType);
        }
    
        /// <summary>
        /// Address of the native block. It is zero when a null pointer was wrapped and after
        /// Dispose, which makes repeated Dispose calls return early.
        /// </summary>
        public global::System.IntPtr __Instance { get; protected set; }
    
        /// <summary>
        /// Weak references let a wrapper be collected even while it is listed. The concurrent
        /// dictionary allows lookups from callbacks on other threads. Dispose removes a wrapper's
        /// entry.
        /// </summary>
        internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, WeakReference<BMimeType>> NativeToManagedMap = new ConcurrentDictionary<IntPtr, WeakReference<BMimeType>>();
        /// <summary>
        /// Set to true only by the constructors that allocate or copy the native block. Dispose
        /// uses it to decide whether to free the memory, and Dispose() and the finalizer also pass
        /// it on as the flag that runs the native destructor.
        /// </summary>
        protected bool __ownsNativeInstance;
    
        /// <summary>
        /// Wraps an existing address without taking ownership and without recording a mapping. A
        /// null pointer leaves __Instance zero and skips vtable setup. Otherwise the native vtable
        /// is swapped for the destructor-only managed table, unless skipVTables is set.
        /// </summary>
        protected BMimeType(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new global::System.IntPtr(native);
            if (!skipVTables)
                SetupVTables(true);
        }
    
        /// <summary>
        /// Indexer assignment overwrites any earlier entry for the same address, so the most
        /// recently registered wrapper wins.
        /// </summary>
        internal static void __RecordNativeToManagedMapping(IntPtr native, BMimeType managed)
        {
            NativeToManagedMap[native] = new WeakReference<BMimeType>(managed);
        }
    
        /// <summary>
        /// Returns false both when the address was never recorded and when its wrapper has already
        /// been collected; in either case managed stays null.
        /// </summary>
        internal static bool __TryGetNativeToManagedMapping(IntPtr native, out BMimeType managed)
        {
            managed = null;
            WeakReference<BMimeType> nativeToManaged;
            var result = NativeToManagedMap.TryGetValue(native, out nativeToManaged);
            result = result && nativeToManaged.TryGetTarget(out managed);
            return result;
        }
    
        /// <summary>
        /// Each call makes a new non-owning wrapper. IntPtr.Zero yields null rather than an empty
        /// wrapper.
        /// </summary>
        internal static BMimeType __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new Fentato.Storage.BMimeType((native.ToPointer()), skipVTables);
        }
    
        /// <summary>
        /// Reuses a live mapped wrapper if one exists. Example: for an unmapped address p, two
        /// calls with saveInstance false return two distinct wrappers. With saveInstance true, the
        /// second call finds the first wrapper in the map and returns it.
        /// </summary>
        internal static BMimeType __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            BMimeType managed;
            if (__TryGetNativeToManagedMapping(native, out managed))
                return managed;
            managed = __CreateInstance(native, skipVTables: skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, managed);
            return managed;
        }
    
        /// <summary>
        /// The destructor hook relies on this, so it throws instead of returning null when no live
        /// wrapper is mapped. For owning wrappers it calls SetupVTables(false), which acts only if
        /// the vtables are still transient.
        /// </summary>
        internal static BMimeType __GetInstance(global::System.IntPtr native)
        {
            BMimeType managed;
            if (!__TryGetNativeToManagedMapping(native, out managed))
                throw new global::System.Exception("No managed instance was found");
    
            if (managed.__ownsNativeInstance)
                managed.SetupVTables(false);
            return managed;
        }
    
        /// <summary>
        /// Unlike the IntPtr overload, this path copies the struct into fresh memory, and the new
        /// wrapper owns and maps that copy.
        /// </summary>
        internal static Fentato.Storage.BMimeType __CreateInstance(Fentato.Storage.BMimeType.__Internal native, bool skipVTables = false)
        {
            return new Fentato.Storage.BMimeType(native, skipVTables);
        }
    
        /// <summary>
        /// Makes a bitwise copy of the 80 bytes into a new AllocHGlobal block. No native copy
        /// constructor runs, so pointer fields in the copy refer to the same targets as the source.
        /// </summary>
        private static void* __CopyValue(Fentato.Storage.BMimeType.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(Fentato.Storage.BMimeType.__Internal));
            *(Fentato.Storage.BMimeType.__Internal*) ret = native;
            return ret.ToPointer();
        }
    
        /// <summary>
        /// Ownership and the mapping are set only after the chained constructor has installed the
        /// vtables on the copied block.
        /// </summary>
        private BMimeType(Fentato.Storage.BMimeType.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }
    
        /// <summary>
        /// The mapping is recorded before the native constructor runs, so a callback from inside it
        /// can already find this wrapper. The final argument is true only for this exact class, so
        /// a subclass gets the full managed table instead of the destructor-only one.
        /// </summary>
        public BMimeType()
        {
            __Instance = Marshal.AllocHGlobal(sizeof(Fentato.Storage.BMimeType.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            Fentato.Storage.BMimeType.__Internal.ctor(__Instance);
            SetupVTables(GetType().FullName == "Fentato.Storage.BMimeType");
        }
    
        /// <summary>
        /// Follows the same sequence as the parameterless constructor, with the native constructor
        /// receiving the UTF-8 form of mimeType. No status comes back from here; InitCheck forwards
        /// the native status query.
        /// </summary>
        public BMimeType(string mimeType)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(Fentato.Storage.BMimeType.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            Fentato.Storage.BMimeType.__Internal.ctor(__Instance, mimeType);
            SetupVTables(GetType().FullName == "Fentato.Storage.BMimeType");
        }
    
        /// <summary>
        /// Runs only if Dispose was never called, since Dispose suppresses finalization. It passes
        /// false for disposing but still runs the native destructor for owned blocks.
        /// </summary>
        ~BMimeType()
        {
            Dispose(false, __ownsNativeInstance);
        }
    
        /// <summary>
        /// Both the native destructor and the memory release depend on ownership. Disposing a
        /// non-owning wrapper only unmaps it and restores the vtable pointer.
        /// </summary>
        public void Dispose()
        {
            Dispose(disposing: true, __ownsNativeInstance);
            GC.SuppressFinalize(this);
        }
    
        /// <summary>
        /// Order matters here. The mapping is dropped first. Then the original vtable pointer kept
        /// in __VTables is written back, so a destructor called through the native table does not
        /// reach _dtorDelegateHook again. Only then is the native destructor invoked, the block
        /// freed if owned, and __Instance zeroed so a second call returns at the first check.
        /// </summary>
        protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == IntPtr.Zero)
                return;
            WeakReference<BMimeType> nativeToManaged;
            NativeToManagedMap.TryRemove(__Instance, out nativeToManaged);
            *(IntPtr*) (__Instance + 0) = __VTables.Tables[0];
            if (callNativeDtor)
                __VTables.GetMethodDelegate<Delegates.Action___IntPtr>(0, 0, 0).Invoke(__Instance);
    
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = IntPtr.Zero;
        }
    
        /// <summary>
        /// Points this object at a new type string. The native status code is returned unchanged,
        /// and the wrapper raises no exception on a failing status.
        /// </summary>
        public int SetTo(string mimeType)
        {
            var __ret = Fentato.Storage.BMimeType.__Internal.SetTo(__Instance, mimeType);
            return __ret;
        }
    
        public void Unset()
        {
            Fentato.Storage.BMimeType.__Internal.Unset(__Instance);
        }
    
        public int InitCheck()
        {
            var __ret = Fentato.Storage.BMimeType.__Internal.InitCheck(__Instance);
            return __ret;
        }
    
        /// <summary>
        /// Decodes the native pointer as UTF-8 into a new string on each call, so later changes to
        /// the native object do not alter strings already returned.
        /// </summary>
        public string Type()
        {
            var __ret = Fentato.Storage.BMimeType.__Internal.Type(__Instance);
            return CppSharp.Runtime.MarshalUtil.GetString(Encoding.UTF8, __ret);
        }
    
        public bool IsValid()
        {
            var __ret = Fentato.Storage.BMimeType.__Internal.IsValid(__Instance);
            return __ret;
        }
    
        public bool IsSupertypeOnly()
        {
            var __ret = Fentato.Storage.BMimeType.__Internal.IsSupertypeOnly(__Instance);
            return __ret;
        }
    
        /// <summary>
        /// The supertype argument is an output object that the native side fills; null is forwarded
        /// as a zero address.
        /// </summary>
        public int GetSupertype(Fentato.Storage.BMimeType supertype)
        {
            var __arg0 = ReferenceEquals(supertype, null) ? global::System.IntPtr.Zero : supertype.__Instance;
            var __ret = Fentato.Storage.BMimeType.__Internal.GetSupertype(__Instance, __arg0);
            return __ret;
        }
    
        /// <summary>
        /// Defined through ==, so both operators agree, including in the null cases.
        /// </summary>
        public static bool operator !=(Fentato.Storage.BMimeType __op, Fentato.Storage.BMimeType type)
        {
            return !(__op == type);
        }
    
        /// <summary>
        /// Two nulls compare equal and a single null compares unequal, with no native call;
        /// otherwise the native comparison decides. Example: null == null is true, and x == null is
        /// false for any non-null x.
        /// </summary>
        public static bool operator ==(Fentato.Storage.BMimeType __op, Fentato.Storage.BMimeType type)
        {
            var __opNull = ReferenceEquals(__op, null);
            var typeNull = ReferenceEquals(type, null);
            if (__opNull || typeNull)
                return (__opNull && typeNull);
            var __arg0 = type.__Instance;
            var __ret = Fentato.Storage.BMimeType.__Internal.OperatorEqualEqual(__op.__Instance, __arg0);
            return __ret;
        }
    
        /// <summary>
        /// A non-BMimeType obj becomes null through as, so Equals returns false for it, because
        /// this is never null.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this == (obj as Fentato.Storage.BMimeType);
        }
    
        public static bool operator !=(Fentato.Storage.BMimeType __op, string type)
        {
            return !(__op == type);
        }
    
        /// <summary>
        /// Chosen over the BMimeType overload when the right side is a string, because it needs no
        /// conversion. Comparing with a string literal therefore does not create a temporary
        /// wrapper through the implicit conversion.
        /// </summary>
        public static bool operator ==(Fentato.Storage.BMimeType __op, string type)
        {
            var __opNull = ReferenceEquals(__op, null);
            var typeNull = type == null;
            if (__opNull || typeNull)
                return (__opNull && typeNull);
            var __ret = Fentato.Storage.BMimeType.__Internal.OperatorEqualEqual(__op.__Instance, type);
            return __ret;
        }
    
        /// <summary>
        /// Null is forwarded as a zero address rather than rejected.
        /// </summary>
        public bool Contains(Fentato.Storage.BMimeType type)
        {
            var __arg0 = ReferenceEquals(type, null) ? global::System.IntPtr.Zero : type.__Instance;
            var __ret = Fentato.Storage.BMimeType.__Internal.Contains(__Instance, __arg0);
            return __ret;
        }
    
        public int Install()
        {
            var __ret = Fentato.Storage.BMimeType.__Internal.Install(__Instance);
            return __ret;
        }
    
        public int Delete()
        {
            var __ret = Fentato.Storage.BMimeType.__Internal.Delete(__Instance);
            return __ret;
        }
    
        public bool IsInstalled()
        {
            var __ret = Fentato.Storage.BMimeType.__Internal.IsInstalled(__Instance);
            return __ret;
        }
    
        /// <summary>
        /// Writes into the caller's bitmap. Like every wrapper of this shape, it maps a null object
        /// argument to IntPtr.Zero rather than throwing.
        /// </summary>
        public int GetIcon(Fentato.Interface.BBitmap icon, Fentato.Storage.IconSize size)
        {
            var __arg0 = ReferenceEquals(icon, null) ? global::System.IntPtr.Zero : icon.__Instance;
            var __ret = Fentato.Storage.BMimeType.__Internal.GetIcon(__Instance, __arg0, size);
            return __ret;
        }
    
        /// <summary>
        /// The char pointer is reinterpreted as sbyte*, not converted. The native side writes
        /// single-byte characters into the caller's buffer, so that buffer must be sized in bytes
        /// for whatever the native call writes.
        /// </summary>
        public int GetPreferredApp(char* signature, Fentato.Storage.AppVerb verb = Fentato.Storage.AppVerb.Open)
        {
            var __arg0 = (sbyte*) signature;
            var __ret = Fentato.Storage.BMimeType.__Internal.GetPreferredApp(__Instance, __arg0, verb);
            return __ret;
        }
    
        /// <summary>
        /// Fills the caller-supplied message. The message must already exist as a native object,
        /// since only its address is passed.
        /// </summary>
        public int GetAttrInfo(Fentato.App.BMessage info)
        {
            var __arg0 = ReferenceEquals(info, null) ? global::System.IntPtr.Zero : info.__Instance;
            var __ret = Fentato.Storage.BMimeType.__Internal.GetAttrInfo(__Instance, __arg0);
            return __ret;
        }
    
        public int GetFileExtensions(Fentato.App.BMessage extensions)
        {
            var __arg0 = ReferenceEquals(extensions, null) ? global::System.IntPtr.Zero : extensions.__Instance;
            var __ret = Fentato.Storage.BMimeType.__Internal.GetFileExtensions(__Instance, __arg0);
            return __ret;
        }
    
        /// <summary>
        /// Uses the same pointer reinterpretation as GetPreferredApp, so the description buffer
        /// receives single-byte text.
        /// </summary>
        public int GetShortDescription(char* description)
        {
            var __arg0 = (sbyte*) description;
            var __ret = Fentato.Storage.BMimeType.__Internal.GetShortDescription(__Instance, __arg0);
            return __ret;
        }
    
        public int GetLongDescription(char* description)
        {
            var __arg0 = (sbyte*) description;
            var __ret = Fentato.Storage.BMimeType.__Internal.GetLongDescription(__Instance, __arg0);
            return __ret;
        }
    
        public int GetSupportingApps(Fentato.App.BMessage signatures)
        {
            var __arg0 = ReferenceEquals(signatures, null) ? global::System.IntPtr.Zero : signatures.__Instance;
            var __ret = Fentato.Storage.BMimeType.__Internal.GetSupportingApps(__Instance, __arg0);
            return __ret;
        }
    
        public int SetIcon(Fentato.Interface.BBitmap icon, Fentato.Storage.IconSize size)
        {
            var __arg0 = ReferenceEquals(icon, null) ? global::System.IntPtr.Zero : icon.__Instance;
            var __ret = Fentato.Storage.BMimeType.__Internal.SetIcon(__Instance, __arg0, size);
            return __ret;
        }
    
        /// <summary>
        /// Passes the data pointer through without any length check on the managed side; size is
        /// the only bound the native side receives.
        /// </summary>
        public int SetIcon(byte* data, ulong size)
        {
            var __arg0 = (byte*) data;
            var __ret = Fentato.Storage.BMimeType.__Internal.SetIcon(__Instance, __arg0, size);
            return __ret;
        }
    
        /// <summary>
        /// Open is the default verb when the caller omits it.
        /// </summary>
        public int SetPreferredApp(string signature, Fentato.Storage.AppVerb verb = Fentato.Storage.AppVerb.Open)
        {
            var __ret = Fentato.Storage.BMimeType.__Internal.SetPreferredApp(__Instance, signature, verb);
            return __ret;
        }
    
        public int SetAttrInfo(Fentato.App.BMessage info)
        {
            var __arg0 = ReferenceEquals(info, null) ? global::System.IntPtr.Zero : info.__Instance;
            var __ret = Fentato.Storage.BMimeType.__Internal.SetAttrInfo(__Instance, __arg0);
            return __ret;
        }
    
        public int SetFileExtensions(Fentato.App.BMessage extensions)
        {
            var __arg0 = ReferenceEquals(extensions, null) ? global::System.IntPtr.Zero : extensions.__Instance;
            var __ret = Fentato.Storage.BMimeType.__Internal.SetFileExtensions(__Instance, __arg0);
            return __ret;
        }
    
        public int SetShortDescription(string description)
        {
            var __ret = Fentato.Storage.BMimeType.__Internal.SetShortDescription(__Instance, description);
            return __ret;
        }
    
        public int SetLongDescription(string description)
        {
            var __ret = Fentato.Storage.BMimeType.__Internal.SetLongDescription(__Instance, description);
            return __ret;
        }
    
        /// <summary>
        /// The entry ref is an output target that the native side fills.
        /// </summary>
        public int GetAppHint(Fentato.Storage.EntryRef @ref)
        {
            var __arg0 = ReferenceEquals(@ref, null) ? global::System.IntPtr.Zero : @ref.__Instance;
            var __ret = Fentato.Storage.BMimeType.__Internal.GetAppHint(__Instance, __arg0);
            return __ret;
        }
    
        public int SetAppHint(Fentato.Storage.EntryRef @ref)
        {
            var __arg0 = ReferenceEquals(@ref, null) ? global::System.IntPtr.Zero : @ref.__Instance;
            var __ret = Fentato.Storage.BMimeType.__Internal.SetAppHint(__Instance, __arg0);
            return __ret;
        }
    
        /// <summary>
        /// Acts on the given type string rather than only on this object's own type; the bitmap
        /// receives the result.
        /// </summary>
        public int GetIconForType(string type, Fentato.Interface.BBitmap icon, Fentato.Storage.IconSize which)
        {
            var __arg1 = ReferenceEquals(icon, null) ? global::System.IntPtr.Zero : icon.__Instance;
            var __ret = Fentato.Storage.BMimeType.__Internal.GetIconForType(__Instance, type, __arg1, which);
            return __ret;
        }
    
        public int SetIconForType(string type, Fentato.Interface.BBitmap icon, Fentato.Storage.IconSize which)
        {
            var __arg1 = ReferenceEquals(icon, null) ? global::System.IntPtr.Zero : icon.__Instance;
            var __ret = Fentato.Storage.BMimeType.__Internal.SetIconForType(__Instance, type, __arg1, which);
            return __ret;
        }
    
        /// <summary>
        /// Raw-buffer variant: the caller must keep the memory valid for the duration of the call.
        /// </summary>
        public int SetIconForType(string type, byte* data, ulong size)
        {
            var __arg1 = (byte*) data;
            var __ret = Fentato.Storage.BMimeType.__Internal.SetIconForType(__Instance, type, __arg1, size);
            return __ret;
        }
    
        /// <summary>
        /// The result BString is filled by native code; a null argument becomes a zero address.
        /// </summary>
        public int GetSnifferRule(Fentato.Support.BString result)
        {
            var __arg0 = ReferenceEquals(result, null) ? global::System.IntPtr.Zero : result.__Instance;
            var __ret = Fentato.Storage.BMimeType.__Internal.GetSnifferRule(__Instance, __arg0);
            return __ret;
        }
    
        /// <summary>
        /// Passes the rule text as UTF-8 and returns the native status unchanged.
        /// </summary>
        public int SetSnifferRule(string _0)
        {
            var __ret = Fentato.Storage.BMimeType.__Internal.SetSnifferRule(__Instance, _0);
            return __ret;
        }
    
        public int SetType(string mimeType)
        {
            var __ret = Fentato.Storage.BMimeType.__Internal.SetType(__Instance, mimeType);
            return __ret;
        }
    
        /// <summary>
        /// Each conversion allocates a new owning wrapper with its own native block. A converted
        /// value should be disposed; otherwise its memory waits for the finalizer.
        /// </summary>
        public static implicit operator Fentato.Storage.BMimeType(string mimeType)
        {
            var __ret = new Fentato.Storage.BMimeType(mimeType);
            return __ret;
        }
    
        /// <summary>
        /// Static helper: no native object is needed, and the output message is passed by address.
        /// </summary>
        public static int GetInstalledSupertypes(Fentato.App.BMessage supertypes)
        {
            var __ret = Fentato.Storage.BMimeType.__Internal.GetInstalledSupertypes(ReferenceEquals(supertypes, null) ? global::System.IntPtr.Zero : supertypes.__Instance);
            return __ret;
        }
    
        public static int GetInstalledTypes(Fentato.App.BMessage types)
        {
            var __ret = Fentato.Storage.BMimeType.__Internal.GetInstalledTypes(ReferenceEquals(types, null) ? global::System.IntPtr.Zero : types.__Instance);
            return __ret;
        }
    
        public static int GetInstalledTypes(string supertype, Fentato.App.BMessage subtypes)
        {
            var __arg1 = ReferenceEquals(subtypes, null) ? global::System.IntPtr.Zero : subtypes.__Instance;
            var __ret = Fentato.Storage.BMimeType.__Internal.GetInstalledTypes(supertype, __arg1);
            return __ret;
        }
    
        public static int GetWildcardApps(Fentato.App.BMessage wildcardApps)
        {
            var __ret = Fentato.Storage.BMimeType.__Internal.GetWildcardApps(ReferenceEquals(wildcardApps, null) ? global::System.IntPtr.Zero : wildcardApps.__Instance);
            return __ret;
        }
    
        /// <summary>
        /// Checks a string on its own, without creating a wrapper.
        /// </summary>
        public static bool IsValid(string mimeType)
        {
            var __ret = Fentato.Storage.BMimeType.__Internal.IsValid(mimeType);
            return __ret;
        }
    
        /// <summary>
        /// parseError is an output BString passed by address; null passes a zero address.
        /// </summary>
        public static int CheckSnifferRule(string rule, Fentato.Support.BString parseError)
        {
            var __arg1 = ReferenceEquals(parseError, null) ? global::System.IntPtr.Zero : parseError.__Instance;
            var __ret = Fentato.Storage.BMimeType.__Internal.CheckSnifferRule(rule, __arg1);
            return __ret;
        }
    
        public static int GuessMimeType(Fentato.Storage.EntryRef file, Fentato.Storage.BMimeType type)
        {
            var __arg0 = ReferenceEquals(file, null) ? global::System.IntPtr.Zero : file.__Instance;
            var __arg1 = ReferenceEquals(type, null) ? global::System.IntPtr.Zero : type.__Instance;
            var __ret = Fentato.Storage.BMimeType.__Internal.GuessMimeType(__arg0, __arg1);
            return __ret;
        }
    
        /// <summary>
        /// Passes buffer and length straight to native code with no managed bounds check. Because
        /// length is an int, buffers larger than int.MaxValue bytes cannot be described.
        /// </summary>
        public static int GuessMimeType(global::System.IntPtr buffer, int length, Fentato.Storage.BMimeType type)
        {
            var __arg2 = ReferenceEquals(type, null) ? global::System.IntPtr.Zero : type.__Instance;
            var __ret = Fentato.Storage.BMimeType.__Internal.GuessMimeType(buffer, length, __arg2);
            return __ret;
        }
    
        public static int GuessMimeType(string filename, Fentato.Storage.BMimeType type)
        {
            var __arg1 = ReferenceEquals(type, null) ? global::System.IntPtr.Zero : type.__Instance;
            var __ret = Fentato.Storage.BMimeType.__Internal.GuessMimeType(filename, __arg1);
            return __ret;
        }
    
        /// <summary>
        /// Unlike the other wrappers, this one throws ArgumentNullException for null before any
        /// native call; StopWatching does the same.
        /// </summary>
        public static int StartWatching(Fentato.App.BMessenger target)
        {
            var __arg0 = ReferenceEquals(target, null) ? throw new global::System.ArgumentNullException(nameof(target), "Cannot be null because it is passed by value.") : target.__Instance;
            var __ret = Fentato.Storage.BMimeType.__Internal.StartWatching(__arg0);
            return __ret;
        }
    
        public static int StopWatching(Fentato.App.BMessenger target)
        {
            var __arg0 = ReferenceEquals(target, null) ? throw new global::System.ArgumentNullException(nameof(target), "Cannot be null because it is passed by value.") : target.__Instance;
            var __ret = Fentato.Storage.BMimeType.__Internal.StopWatching(__arg0);
            return __ret;
        }
    
        /// <summary>
        /// Held in a static field so the delegate behind the native function pointer in Thunks
        /// stays reachable; a collected delegate would leave native code calling freed memory.
        /// </summary>
        private static Delegates.Action___IntPtr _dtorDelegateInstance;
        /// <summary>
        /// Reached when native code calls slot 1 of a managed vtable. It finds the wrapper by
        /// address, throwing if none is mapped, then disposes it with the native destructor
        /// enabled.
        /// </summary>
        private static void _dtorDelegateHook(IntPtr __instance)
        {
            var __target = (BMimeType) __GetInstance(__instance);
            __target.Dispose(disposing: true, callNativeDtor: true);
        }
    
        /// <summary>
        /// Starts empty. The getter fills Tables lazily, and SetupVTables may replace the whole
        /// value with the shared loader tables.
        /// </summary>
        protected CppSharp.Runtime.VTables __vtables;
    
        /// <summary>
        /// On first access, reads the word at offset 0 of the native block, which right after the
        /// native constructor is the native vtable pointer. It keeps that pointer as Tables[0] for
        /// Dispose to restore.
        /// </summary>
        internal virtual unsafe CppSharp.Runtime.VTables __VTables
        {
            get
            {
                if (__vtables.IsEmpty)
                {
                    __vtables.Tables = new IntPtr[]
                    {
                        *(IntPtr*) (__Instance + 0)
                    };
                }
                return __vtables;
            }
            set => __vtables = value;
        }
    
        /// <summary>
        /// Swaps in the shared managed tables only while __VTables reports itself transient, so
        /// calls after setup leave the object alone.
        /// </summary>
        internal virtual void SetupVTables(bool destructorOnly = false)
        {
            if (__VTables.IsTransient)
            {
                __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
            }
        }
    
        /// <summary>
        /// Builds, once per process, the cloned tables shared by every instance.
        /// </summary>
        internal static unsafe class VTableLoader
        {
            /// <summary>
            /// Volatile so that a thread reading it outside the lock also sees the tables written
            /// before it became true.
            /// </summary>
            private static volatile bool initialized;
            /// <summary>
            /// Has a single entry because this type has one vtable; the destructor-only and full
            /// arrays hold separate clones.
            /// </summary>
            private static unsafe readonly IntPtr*[] ManagedVTables = new IntPtr*[1];
            private static unsafe readonly IntPtr*[] ManagedVTablesDtorOnly = new IntPtr*[1];
            /// <summary>
            /// Filled once by the static constructor with the function pointer for
            /// _dtorDelegateHook.
            /// </summary>
            private static readonly IntPtr[] Thunks = new IntPtr[1];
            private static CppSharp.Runtime.VTables VTables;
            /// <summary>
            /// Collects the handles that CloneTable allocates; the static list keeps the cloned
            /// memory from being released.
            /// </summary>
            private static readonly System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();
    
            /// <summary>
            /// Runs before the first SetupVTables call, so Thunks[0] is ready when the tables are
            /// cloned. The += on a null delegate field simply stores the hook.
            /// </summary>
            static VTableLoader()
            {
                _dtorDelegateInstance += _dtorDelegateHook;
                Thunks[0] = Marshal.GetFunctionPointerForDelegate(BMimeType._dtorDelegateInstance);
            }
    
            public static CppSharp.Runtime.VTables SetupVTables(IntPtr instance, bool destructorOnly = false)
            {
                // This is a double-checked lock. The flag is volatile and set only after the tables
                // are filled, so a thread that skips the lock sees complete tables.
                if (!initialized)
                {
                    // The ManagedVTables array serves as the lock object.
                    lock (ManagedVTables)
                    {
                        if (!initialized)
                        {
                            // Saves the vtable pointer of whichever instance arrives first as the
                            // original table shared by all later instances.
                            VTables.Tables = new IntPtr[]
                            {
                                *(IntPtr*) (instance + 0)
                            };
                            VTables.Methods = new System.Delegate[1][];
    
                            // Both clones come from the same native table with the same arguments.
                            // Slot 1 in each is pointed at the hook thunk, so calls through that
                            // slot reach managed code.
                            ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles,
                                instance, 0, 7, 2);
                            ManagedVTablesDtorOnly[0][1] = Thunks[0];
                            ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles,
                                instance, 0, 7, 2);
                            ManagedVTables[0][1] = Thunks[0];
                            // Delegate cache for table 0, sized to match the clone.
                            VTables.Methods[0] = new System.Delegate[7];
                            // Set last, after both tables and Methods are complete, which the
                            // unlocked check depends on.
                            initialized = true;
                        }
                    }
                }
    
                // Runs on every call, even after initialization: the instance's first word is
                // overwritten with the chosen clone, replacing its native vtable pointer.
                if (destructorOnly)
                {
                    *(IntPtr**) (instance + 0) = ManagedVTablesDtorOnly[0];
                }
                else
                {
                    *(IntPtr**) (instance + 0) = ManagedVTables[0];
                }
    
                // Every instance gets the same shared value, so Dispose writes back the first
                // instance's original vtable pointer, whichever object is being disposed.
                return VTables;
            }
        }
    }
}
