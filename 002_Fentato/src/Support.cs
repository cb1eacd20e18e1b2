using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato
{
    namespace Support
    {
        // <summary>
        // <para>General purpose container of archive data.</para>
        // <para>BUnarchiver is a class for instantiating BArchivable objects from</para>
        // <para>their archived BMessage counterparts. It is a flexible class that</para>
        // <para>provides for random access when extraction objects from a</para>
        // <para>BMessage. To support this, BUnarchiver follows a similar semantics</para>
        // <para>to BArchiver. </para>
        // <para>In BUnarchiver, objects are referenced by tokens that are</para>
        // <para>enumerated by a name string and an instance index.</para>
        // <para>The base string is often the field name of a variable that is a</para>
        // <para>member of a class. (See BHandler::Archive() for an</para>
        // <para>example of such referencing).</para>
        // <para>Since classes often maintain one instance of each BArchivable</para>
        // <para>class, field names are convenient and natural tokens to use in</para>
        // <para>naming BMessage fields. (Sometimes class archives are stored in</para>
        // <para>an array or other sequence, but since it is still useful to</para>
        // <para>reference the fields by a name and an index, the index serves</para>
        // <para>this purpose.)</para>
        // <para>Like BArchiver, BUnarchiver provides the features for</para>
        // <para>facilitating the extraction of references to objects. However, for</para>
        // <para>efficiency's sake, BUnarchiver only assumes ownership of objects</para>
        // <para>when asked.</para>
        // <para>The set of enumerated tokens is unordered, and the state of these</para>
        // <para>objects is controlled by the Unarchiver. If a token name or</para>
        // <para>index is not present in the class, the Unarchiver will problably</para>
        // <para>return an error on an attempt to initialize it or set it to</para>
        // <para>NULL. See note at end of IsInstantiated() for details and</para>
        // <para>special BArchivable notes.</para>
        // <para>In addition, as with the BArchiver semantics, any</para>
        // <para>BArchivables extracted from a BMessage by</para>
        // <para>BUnarchiver must have a static Instantiate function</para>
        // <para>available for the Unarchiver. Again, see</para>
        // <para>BArchiver, BArchivable, and</para>
        // <para>InstantiateObject() for details.</para>
        // <para>When unarchiving a BMessage, you should be careful when</para>
        // <para>calling a BUnarchiver constructor with kAssumeOwnership</para>
        // <para>in that it will take ownership of all BArchivables in the</para>
        // <para>class instantiated by the Instantiate() function.</para>
        // <para>Hence, if the class you are instantiating shares references to</para>
        // <para>other classes (e.g. two BHandlers that hold each other in their</para>
        // <para>fTarget and fLink variables), finer control of unarchive</para>
        // <para>semantics should be used. </para>
        // <para>(See the protected Relinquish() and Assume()</para>
        // <para>functions, below.)</para>
        // <para>By default, the fOwning mode is not activated when using</para>
        // <para>BUnarchiver, so only special purpose random access and the</para>
        // <para>protected member functions can be used to process</para>
        // <para>ownership. In general BUnarchiver is more difficult to master</para>
        // <para>than BArchiver (mostly because BMessage access isn't as intuitive</para>
        // <para>as compared to pushing an object onto an archiver) and therefore</para>
        // <para>should not be used when the two Instantiate() and</para>
        // <para>Archive() cycle is sufficient.</para>
        // </summary>
        // <see cref="BArchiver"/>
        // <see cref="BArchivable"/>
        // <see cref="BHandler"/>
        // <see cref="BMessage"/>
        public unsafe class BUnarchiver : IDisposable
        {
            /// <summary>
            /// The explicit size of 32 must equal the native object size, because the public
            /// constructor allocates exactly sizeof(__Internal) bytes before the native constructor
            /// fills them in. A smaller value would let the native side write past the allocation.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 32)]
            internal struct __Internal
            {
                // <summary>
                // <para>There is no standard constructor, since it is rarely</para>
                // <para>used. Access to an unarchived (potentially) BMessage</para>
                // <para>is maintained for non-archive retrieval. With an</para>
                // <para>unarchived message, one would get the individual</para>
                // <para>BArchivable's by using the semantics below.</para>
                // <para>Typically, a BUnarchiver is constructed with a BMessage to</para>
                // <para>instantiate.</para>
                // <para>Constructs a BUnarchiver object with an optional unarchived BMessage, archive.</para>
                // <para>warning If archive is NULL when passed in, there is currently no easy way to access</para>
                // <para>the archived message.</para>
                // </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN11BUnarchiverC2EPK8BMessage")]
                internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr archive);

                // <summary>
                // <para>Destroys the archive and breaks the link to all the objects</para>
                // <para>still held and maintained by the</para>
                // <para>BUnarchiver.</para>
                // <para>Frees the memory used by the archiver (including any BArchivable objects instantiated</para>
                // <para>from the contents of the message) and break ties with any BMessage instances that were</para>
                // <para>passed to the destructor.</para>
                // <para>note ~BUnarchiver does not delete the message. It does not take ownership</para>
                // <para>of an archived message. But, it does delete all BArchivables</para>
                // <para>that it has ownership of (via FindObject).</para>
                // </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN11BUnarchiverD2Ev")]
                internal static extern void dtor(global::System.IntPtr __instance);

                // <summary>
                // <para>Returns B_OK on success.</para>
                // <para>Ensures that object with the string name and instance index first</para>
                // <para>in archive has been instantiated.</para>
                // <para>Objects that are already instantiated are left untouched. If an</para>
                // <para>object is not instantiated, it will be instantiated.</para>
                // <para>return B_OK on success.</para>
                // <para>return B_BAD_INDEX if no archived object corresponded to</para>
                // <para>the name and index.</para>
                // <para>return B_BAD_VALUE if the instantiation failed for some other</para>
                // <para>reason (including the lack of the required static Instantiate function).</para>
                // </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN11BUnarchiver16EnsureUnarchivedEPKci")]
                internal static extern int EnsureUnarchived(global::System.IntPtr __instance, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="CppSharp.Runtime.UTF8Marshaller")] string name, int index);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN11BUnarchiver16EnsureUnarchivedEi")]
                internal static extern int EnsureUnarchived(global::System.IntPtr __instance, int token);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN11BUnarchiver14IsInstantiatedEi")]
                [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
                internal static extern bool IsInstantiated(global::System.IntPtr __instance, int token);

                // <summary>
                // <para>Returns true if the object at token is instantiated already.</para>
                // <para>Returns true if the object specified by name and instance index has</para>
                // <para>been instantiated already. Like the FindObject() protected member</para>
                // <para>function, the IsInstantiated() call alone is not a sound</para>
                // <para>mechanism to ask instantiation status. EnsureUnarchived has to be</para>
                // <para>called beforehand to get a real picture of the archive.</para>
                // </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN11BUnarchiver14IsInstantiatedEPKci")]
                [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
                internal static extern bool IsInstantiated(global::System.IntPtr __instance, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="CppSharp.Runtime.UTF8Marshaller")] string name, int index);

                // <summary>
                // <para>Returns an error status if the unarchive operation failed</para>
                // <para>at some point.</para>
                // <para>Returns the error status if the unarchive operation failed at some</para>
                // <para>point. This is a convenient way to avoid testing every status</para>
                // <para>code as each object is unarchived. Simply unarchive objects</para>
                // <para>until you're done, then call Finish(), passing along any</para>
                // <para>status code you might already have.</para>
                // </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN11BUnarchiver6FinishEi")]
                internal static extern int Finish(global::System.IntPtr __instance, int err);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK11BUnarchiver14ArchiveMessageEv")]
                internal static extern global::System.IntPtr ArchiveMessage(global::System.IntPtr __instance);

                // <summary>
                // <para>Sugar functions for Assume() and</para>
                // <para>Relinquish().Assumes or relinquishes ownership of a</para>
                // <para>specified BArchivable object.</para>
                // <para>These are convenient sugar functions for the protected</para>
                // <para>BUnarchiver::Assume() and</para>
                // <para>BUnarchiver::Relinquish() functions.</para>
                // <para>If there is an active UnarchiverOwnership object for the</para>
                // <para>target state manager, the objects will be assumed/relinquished</para>
                // <para>with the state manager and reset BEFORE they are deleted. During</para>
                // <para>this transfer of control, the Restire and Dispose member functions</para>
                // <para>are invoked.</para>
                // </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN11BUnarchiver15AssumeOwnershipEP11BArchivable")]
                internal static extern void AssumeOwnership(global::System.IntPtr __instance, global::System.IntPtr archivable);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN11BUnarchiver19RelinquishOwnershipEP11BArchivable")]
                internal static extern void RelinquishOwnership(global::System.IntPtr __instance, global::System.IntPtr archivable);

                // <summary>
                // <para>Returns true if the archive contains a toplevel BUnarchiver</para>
                // <para>archive.</para>
                // <para>Returns true if the archive contains a toplevel BUnarchiver</para>
                // <para>archive. A toplevel BUnarchiver archive is set up to be</para>
                // <para>called by either automatic instantiation methods (e.g.</para>
                // <para>BApplication::ArgvReceived()) or by the BLooper</para>
                // <para>archive system.</para>
                // </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN11BUnarchiver16IsArchiveManagedEPK8BMessage")]
                [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
                internal static extern bool IsArchiveManaged(global::System.IntPtr archive);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN11BUnarchiver14PrepareArchiveERP8BMessage")]
                internal static extern global::System.IntPtr PrepareArchive(global::System.IntPtr archive);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN11BUnarchiver10FindObjectI11BArchivableEEiPKciNS_16ownership_policyERPT_")]
                internal static extern int FindObject(global::System.IntPtr __instance, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="CppSharp.Runtime.UTF8Marshaller")] string name, int index, Fentato.Support.BUnarchiver.OwnershipPolicy owning, global::System.IntPtr archivable);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN11BUnarchiver9GetObjectI11BArchivableEEiiNS_16ownership_policyERPT_")]
                internal static extern int GetObject(global::System.IntPtr __instance, int token, Fentato.Support.BUnarchiver.OwnershipPolicy owning, global::System.IntPtr @object);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN11BUnarchiver17InstantiateObjectI11BArchivableEEiP8BMessageRPT_")]
                internal static extern int InstantiateObject(global::System.IntPtr from, global::System.IntPtr @object);

                /// <summary>
                /// Occupies the last 8 bytes of the 32-byte native layout. The offsets work out as
                /// fManager 0 to 8, fArchive 8 to 16, fFinished at 16 padded to 24, and this field
                /// 24 to 32. Changing its size shifts sizeof(__Internal) away from the native
                /// object size.
                /// </summary>
                [StructLayout(LayoutKind.Sequential, Size = 8)]
                [global::System.Runtime.CompilerServices.UnsafeValueType()]
                public struct w
                {
                    public uint FixedElementField;
                }

                internal global::System.IntPtr fManager;

                internal global::System.IntPtr fArchive;

                internal byte fFinished;

                internal global::Fentato.Support.BUnarchiver.__Internal.w _reserved;
            }

            /// <summary>
            /// The numeric values are passed straight to the native ownership_policy parameter as a
            /// 32-bit unsigned value. They must stay 0 and 1 in this order to match it.
            /// </summary>
            public enum OwnershipPolicy : uint
            {
                // <summary>
                // <para>Controls whether the unarchiving process</para>
                // <para>should assume ownership of an object or</para>
                // <para>not when asking to instantiate a</para>
                // <para>BArchivable or retrieve an already</para>
                // <para>instantiated object's reference.</para>
                // </summary>
                AssumeOwnership = 0,
                DontAssumeOwnership = 1
            }

            /// <summary>
            /// This is zero before construction through a null pointer and after Dispose. Every
            /// member passes it unchecked to native code.
            /// </summary>
            public global::System.IntPtr __Instance { get; protected set; }

            /// <summary>
            /// True only when this wrapper allocated the native block itself. It decides both
            /// destructor and free in Dispose.
            /// </summary>
            protected bool __ownsNativeInstance;
            /// <summary>
            /// Entries hold weak references so the map does not keep wrappers alive. A collected
            /// wrapper leaves a stale entry whose TryGetTarget fails, and lookups then treat the
            /// pointer as unknown.
            /// </summary>
            internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<BUnarchiver>> NativeToManagedMap = new();
            internal static void __RecordNativeToManagedMapping(IntPtr native, BUnarchiver @managed)
            {
                NativeToManagedMap[native] = new global::System.WeakReference<BUnarchiver>(@managed);
            }

            internal static bool __TryGetNativeToManagedMapping(IntPtr native, out BUnarchiver @managed)
            {
                @managed = default;
                // This succeeds only if an entry exists and its wrapper has not been collected. In
                // every other case managed is left null.
                return NativeToManagedMap.TryGetValue(native, out global::System.WeakReference<BUnarchiver> wr) && wr.TryGetTarget(out @managed);
            }

            internal static BUnarchiver __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                // A zero pointer yields null, never a wrapper around address zero.
                return native == global::System.IntPtr.Zero ? null : new BUnarchiver((void*) native, skipVTables);
            }

            /// <summary>
            /// This returns null for a zero pointer and reuses a live wrapper when one is mapped.
            /// Otherwise it creates a wrapper that does not own the native memory. That new wrapper
            /// is added to the map only when saveInstance is true.
            /// </summary>
            internal static BUnarchiver __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                if (__TryGetNativeToManagedMapping(native, out BUnarchiver managed))
                    return managed;
                BUnarchiver result = __CreateInstance(native, skipVTables);
                // The mapping is recorded only on request, so callers that only look up a pointer
                // do not register wrappers that may be short-lived.
                if (saveInstance)
                    __RecordNativeToManagedMapping(native, result);
                return result;
            }

            internal static BUnarchiver __CreateInstance(__Internal native, bool skipVTables = false)
            {
                // The struct is copied by __CopyValue inside the private constructor, so the
                // caller's value is not shared with the new wrapper.
                return new BUnarchiver(native, skipVTables);
            }

            /// <summary>
            /// This copies the struct by value into fresh unmanaged memory of sizeof(__Internal),
            /// 32 bytes. The new wrapper owns that memory and frees it in Dispose.
            /// </summary>
            private static void* __CopyValue(__Internal native)
            {
                var ret = Marshal.AllocHGlobal(sizeof(__Internal));
                *(__Internal*) ret = native;
                return ret.ToPointer();
            }

            /// <summary>
            /// This wrapper owns the copied block, so it is marked as owning. The native destructor
            /// will then run on the copy, and the block will be freed on dispose.
            /// </summary>
            private BUnarchiver(__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            /// <summary>
            /// No ownership is taken here, so disposing a wrapper built this way neither destructs
            /// nor frees the native object. A null pointer leaves __Instance at zero, which makes
            /// Dispose a no-op.
            /// </summary>
            protected BUnarchiver(void* native, bool skipVTables = false)
            {
                if (native == null)
                    return;
                __Instance = new global::System.IntPtr(native);
            }

            /// <summary>
            /// Memory is allocated and mapped before the native constructor runs, so the mapping
            /// already exists while the native constructor initializes the object. A null message
            /// is passed as a zero pointer, not rejected.
            /// </summary>
            public BUnarchiver(global::Fentato.App.BMessage archive)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Support.BUnarchiver.__Internal));
                __ownsNativeInstance = true;
                // Registering here lets __GetOrCreateInstance return this same wrapper for the
                // pointer instead of creating a second, non-owning one.
                __RecordNativeToManagedMapping(__Instance, this);
                var __archive0 = ReferenceEquals(archive, null) ? global::System.IntPtr.Zero : archive.__Instance;
                __Internal.ctor(__Instance, __archive0);
            }

            /// <summary>
            /// The finalizer passes disposing as false but still runs the native destructor for
            /// owned instances. Unmanaged cleanup therefore does not depend on Dispose being
            /// called.
            /// </summary>
            ~BUnarchiver()
            {
                Dispose(false, __ownsNativeInstance);
            }

            public void Dispose()
            {
                Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
                // After an explicit Dispose the finalizer is skipped. Native cleanup has already
                // happened and __Instance is zero.
                global::System.GC.SuppressFinalize(this);
            }

            /// <summary>
            /// The order matters. The map entry is removed first, so a lookup by pointer cannot
            /// hand out a wrapper whose native object is being torn down. The native destructor
            /// runs next, while the memory is still allocated. The memory is freed only if this
            /// wrapper allocated it. Zeroing __Instance at the end makes a second Dispose, or a
            /// finalizer after Dispose, return early.
            /// </summary>
            protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
            {
                if (__Instance == IntPtr.Zero)
                    return;
                NativeToManagedMap.TryRemove(__Instance, out _);
                // callNativeDtor comes from __ownsNativeInstance in both Dispose and the
                // finalizer. A wrapper over a pointer it did not allocate therefore never destroys
                // the native object.
                if (callNativeDtor)
                {
                    __Internal.dtor(__Instance);
                }
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                __Instance = IntPtr.Zero;
            }

            /// <summary>
            /// index defaults to 0, so the first instance stored under name is the one addressed.
            /// </summary>
            public int EnsureUnarchived(string name, int index = default)
            {
                var __ret = __Internal.EnsureUnarchived(__Instance, name, index);
                return __ret;
            }

            /// <summary>
            /// This overload addresses an object by token instead of by name and index. The status
            /// code from the native call is returned unchanged.
            /// </summary>
            public int EnsureUnarchived(int token)
            {
                var __ret = __Internal.EnsureUnarchived(__Instance, token);
                return __ret;
            }

            public bool IsInstantiated(int token)
            {
                var __ret = __Internal.IsInstantiated(__Instance, token);
                return __ret;
            }

            /// <summary>
            /// index defaults to 0, matching the EnsureUnarchived overload that takes a name.
            /// </summary>
            public bool IsInstantiated(string name, int index = default)
            {
                var __ret = __Internal.IsInstantiated(__Instance, name, index);
                return __ret;
            }

            /// <summary>
            /// err defaults to 0. The native Finish receives whatever status the caller already
            /// holds, and its result is returned unchanged.
            /// </summary>
            public int Finish(int err = default)
            {
                var __ret = __Internal.Finish(__Instance, err);
                return __ret;
            }

            public global::Fentato.App.BMessage ArchiveMessage()
            {
                // The returned message is looked up or recorded in BMessage's map. Repeated calls
                // for the same native message therefore yield the same wrapper while it is alive.
                var __ret = global::Fentato.App.BMessage.__GetOrCreateInstance(__Internal.ArchiveMessage(__Instance), saveInstance: true);
                return __ret;
            }

            public void AssumeOwnership(global::Fentato.Support.BArchivable archivable)
            {
                // A null archivable is passed as a zero pointer. No check is made on the managed
                // side.
                var __archivable0 = ReferenceEquals(archivable, null) ? global::System.IntPtr.Zero : archivable.__Instance;
                __Internal.AssumeOwnership(__Instance, __archivable0);
            }

            public void RelinquishOwnership(global::Fentato.Support.BArchivable archivable)
            {
                // A null archivable is passed as a zero pointer, as in AssumeOwnership.
                var __archivable0 = ReferenceEquals(archivable, null) ? global::System.IntPtr.Zero : archivable.__Instance;
                __Internal.RelinquishOwnership(__Instance, __archivable0);
            }

            // <summary>
            // <para>Instantiates or finds an object of type T with the given</para>
            // <para>enumeration string and index.</para>
            // <para>If assume is false, then ownership of this object is not transferred</para>
            // <para>when the original BUnarchiver will be destroyed. If so (e.g. the</para>
            // <para>assume flag is true), then this BUnarchiver will be responsible for</para>
            // <para>deleting ALL BArchivable objects which were unarchived within</para>
            // <para>it. This is dependent upon the instatiate function of the</para>
            // <para>unarchived object correctly telling the unarchiver to take ownership</para>
            // <para>of BArchivables it instantiates. The default assume mode is used in</para>
            // <para>this case, since windows are often your responsibility.</para>
            // <para>It's dangerous to use ip with lots of subobjects, so don't use</para>
            // <para>this function unless you're pretty sure about these semantics.</para>
            // <para>return B_OK on success.</para>
            // <para>return B_BAD_INDEX if no archived object corresponded to</para>
            // <para>the name and index.</para>
            // <para>return B_BAD_VALUE if the instantiation failed for some other</para>
            // <para>reason (including the lack of the required static Instantiate function).</para>
            // <para>return B_NO_INIT if this state object fails on IsValid().</para>
            // </summary>
            public int FindObject(string name, int index, Fentato.Support.BUnarchiver.OwnershipPolicy owning, global::Fentato.Support.BArchivable archivable)
            {
                // A null wrapper cannot be turned into the reference-to-pointer that the native
                // function expects, so it is rejected before any native call.
                if (archivable is null)
                    throw new global::System.ArgumentNullException("archivable", "Cannot be null because it is a C++ reference (&).");
                var __archivable0 = archivable.__Instance;
                // The native entry point takes a reference to a pointer. The pointer is copied
                // into a local, and the address of that local is what crosses the boundary. The
                // local lives on this stack frame and must not be used once the call returns.
                var __ret = __Internal.FindObject(__Instance, name, index, owning, new IntPtr(&__archivable0));
                return __ret;
            }

            public int GetObject(int token, Fentato.Support.BUnarchiver.OwnershipPolicy owning, global::Fentato.Support.BArchivable @object)
            {
                if (@object is null)
                    throw new global::System.ArgumentNullException("@object", "Cannot be null because it is a C++ reference (&).");
                var __object0 = @object.__Instance;
                // As with FindObject, the native side receives the address of a stack local
                // holding the object pointer, not the object itself. That is why a null wrapper is
                // rejected above instead of being passed as zero.
                var __ret = __Internal.GetObject(__Instance, token, owning, new IntPtr(&__object0));
                return __ret;
            }

            /// <summary>
            /// Every conversion allocates a new owning native instance. Each converted value needs
            /// its own Dispose, or it is cleaned up only by the finalizer.
            /// </summary>
            public static implicit operator BUnarchiver(global::Fentato.App.BMessage archive)
            {
                return new global::Fentato.Support.BUnarchiver(archive);
            }

            public static bool IsArchiveManaged(global::Fentato.App.BMessage archive)
            {
                // A null message is passed through as a zero pointer rather than throwing.
                var __archive0 = ReferenceEquals(archive, null) ? global::System.IntPtr.Zero : archive.__Instance;
                var __ret = __Internal.IsArchiveManaged(__archive0);
                return __ret;
            }

            public static global::Fentato.App.BMessage PrepareArchive(global::Fentato.App.BMessage archive)
            {
                if (archive is null)
                    throw new global::System.ArgumentNullException("archive", "Cannot be null because it is a C++ reference (&).");
                var __archive0 = archive.__Instance;
                // The native call takes the message pointer by reference, so it gets the address
                // of a local copy. The returned pointer is wrapped separately and may not be the
                // same object that was passed in.
                var __ret = __Internal.PrepareArchive(new IntPtr(&__archive0));
                // saveInstance records the returned message in BMessage's map, so later lookups of
                // the same native pointer return this wrapper while it is alive.
                var __result0 = global::Fentato.App.BMessage.__GetOrCreateInstance(__ret, saveInstance: true);
                return __result0;
            }

            public static int InstantiateObject(global::Fentato.App.BMessage from, global::Fentato.Support.BArchivable @object)
            {
                var __from0 = ReferenceEquals(from, null) ? global::System.IntPtr.Zero : from.__Instance;
                if (@object is null)
                    throw new global::System.ArgumentNullException("@object", "Cannot be null because it is a C++ reference (&).");
                var __object0 = @object.__Instance;
                // A null source message is passed as a zero pointer. The object argument cannot be
                // null, because it becomes the address of a local pointer, as in FindObject.
                var __ret = __Internal.InstantiateObject(__from0, new IntPtr(&__object0));
                return __ret;
            }
        }
    }
}
