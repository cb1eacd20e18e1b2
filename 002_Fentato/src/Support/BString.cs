/*
 * Wraps a native string object, reached through P/Invoke into the libraries be and FentatoGlue,
 * with managed constructors and with calls that edit, search, compare and convert it. A wrapper
 * holds only the native address in __Instance. The public constructors allocate the block with
 * Marshal.AllocHGlobal, run a native constructor in it, mark it owned and register the wrapper in
 * a static map from address to weak reference. Calls that return a native string reference pass
 * the returned address to __GetOrCreateInstance, which gives back a live registered wrapper or a
 * new non-owning one. Dispose or the finalizer unregisters the address, runs the native destructor
 * for owners and frees owned memory. The nested Private class repeats the same lookup and creation
 * scheme over its own map, for a native type it treats as opaque.
 */
namespace Fentato.Support
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    public unsafe partial class BString : IDisposable
    {
        /// <summary>
        /// True only for wrappers that allocated their own block: the public constructors and the
        /// private value-copy constructor. Dispose frees memory only when it is set, and both
        /// Dispose and the finalizer pass it as callNativeDtor, so a non-owning wrapper neither
        /// destroys nor frees the object it points at.
        /// </summary>
        protected bool __ownsNativeInstance;

        /// <summary>
        /// Address of the native object, or IntPtr.Zero after Dispose or when the pointer
        /// constructor received null. Instance methods pass it as the native this argument without
        /// checking it, so a wrapper must not be used after Dispose.
        /// </summary>
        public global::System.IntPtr __Instance { get; protected set; }

        /// <summary>
        /// Stores a weak reference, so the map never keeps a wrapper alive on its own. The indexer
        /// overwrites any existing entry, so the last wrapper recorded for an address is the one
        /// later lookups return.
        /// </summary>
        internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, BString @managed)
        {
            NativeToManagedMap[native] = new global::System.WeakReference<BString>(@managed);
        }

        /// <summary>
        /// Succeeds only when an entry exists and its target has not been collected. A stale entry
        /// whose wrapper was collected gives false and stays in the map until something overwrites
        /// or removes it.
        /// </summary>
        internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out BString @managed)
        {
            // Set first so that the out value is null on every failing path, including the case
            // where the address is mapped but the target is gone.
            @managed = null;
            global::System.WeakReference<BString> managedReference;
            // The && short-circuits, so TryGetTarget runs only when the address was found.
            return NativeToManagedMap.TryGetValue(native, out managedReference) && managedReference.TryGetTarget(out @managed);
        }

        /// <summary>
        /// Wraps an existing address without allocating, copying or registering. The result does
        /// not own the object, so disposing it neither destroys nor frees the native memory. A zero
        /// address gives null instead of a wrapper around zero.
        /// </summary>
        internal static BString __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new BString(native.ToPointer(), skipVTables);
        }

        /// <summary>
        /// Every method in this class that returns a native string reference uses this. It prefers
        /// a live registered wrapper, so a call that returns this object's own address yields this
        /// same object when a public constructor built it. Otherwise it builds a non-owning
        /// wrapper. Every caller here passes saveInstance false, so that new wrapper is not
        /// registered, and two calls that return the same unregistered address produce two distinct
        /// wrapper objects.
        /// </summary>
        internal static BString __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            // A null native result becomes a null wrapper, so callers must check the returned
            // BString before using it.
            if (native == global::System.IntPtr.Zero)
                return null;
            BString existing;
            // A hit returns the registered wrapper, which may own the memory. A caller that
            // disposes it therefore releases the object for every holder of that wrapper.
            if (__TryGetNativeToManagedMapping(native, out existing))
                return existing;
            BString result = __CreateInstance(native, skipVTables);
            // Registering here would make later lookups for this address return this non-owning
            // wrapper, and would replace any entry already present.
            if (saveInstance)
                __RecordNativeToManagedMapping(native, result);
            return result;
        }

        /// <summary>
        /// Takes the native struct by value and goes through the private constructor, which
        /// copy-constructs it into fresh owned memory. The result owns and registers its own copy,
        /// independent of where the struct came from.
        /// </summary>
        internal static BString __CreateInstance(BString.__Internal native, bool skipVTables = false)
        {
            return new BString(native, skipVTables);
        }

        /// <summary>
        /// Allocates sizeof(__Internal) bytes, which is 8 because of the StructLayout Size, and
        /// copy-constructs into them. The source address points at the by-value parameter on this
        /// method's stack, so the native copy has to finish before the method returns, and the
        /// synchronous call ensures this.
        /// </summary>
        private static void* __CopyValue(BString.__Internal native)
        {
            var copy = Marshal.AllocHGlobal(sizeof(BString.__Internal));
            // Uses the native copy constructor rather than a byte copy, so whatever copying that
            // constructor does happens here. Private.__CopyValue instead does a plain bitwise
            // struct assignment.
            BString.__Internal.cctor(copy, new global::System.IntPtr(&native));
            return copy.ToPointer();
        }

        /// <summary>
        /// Chains to the pointer constructor with the freshly copied block, then marks ownership
        /// and registers. Ownership must be set because the block came from AllocHGlobal, and only
        /// Dispose with the flag set frees it.
        /// </summary>
        private BString(BString.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// Only stores the address. It leaves __ownsNativeInstance false and records no mapping, so
        /// any caller that allocates must set both afterwards, as the value-copy constructor does.
        /// </summary>
        protected BString(void* native, bool skipVTables = false)
        {
            // A null pointer leaves __Instance at IntPtr.Zero, which Dispose treats as nothing to
            // release.
            if (native == null)
                return;
            __Instance = new global::System.IntPtr(native);
        }

        /// <summary>
        /// The order is allocate, mark owned, register, then construct. Dispose later undoes this
        /// in reverse: it unregisters, destructs, then frees.
        /// </summary>
        public BString()
        {
            // AllocHGlobal throws OutOfMemoryException when it cannot allocate, which happens
            // before any map entry is made.
            __Instance = Marshal.AllocHGlobal(sizeof(BString.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            // The native default constructor builds the object in place inside the 8-byte block.
            // The memory comes from the managed allocator, but the object state is set up by
            // native code.
            __Internal.ctor(__Instance);
        }

        /// <summary>
        /// Follows the same allocate, own, register, construct order as the default constructor. A
        /// string literal binds here, and the implicit conversion from string also calls this
        /// constructor.
        /// </summary>
        public BString(string @string)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(BString.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            // The managed string crosses through CppSharp's UTF8Marshaller, so the native
            // constructor receives UTF-8 bytes rather than UTF-16.
            __Internal.ctor(__Instance, @string);
        }

        /// <summary>
        /// Builds an independent, owned native copy through the native copy constructor, and the
        /// source keeps its own block. The null check exists because the native parameter is a
        /// reference and cannot be given a zero address.
        /// </summary>
        public BString(BString @string)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            // Only the source address crosses into native code. The source wrapper has to be
            // undisposed here, or the copy constructor reads from address zero.
            var __arg0 = @string.__Instance;
            __Instance = Marshal.AllocHGlobal(sizeof(BString.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.cctor(__Instance, __arg0);
        }

        /// <summary>
        /// maxLength goes unchanged to the native constructor. Whatever limit it applies to the
        /// text is applied there, not in managed code.
        /// </summary>
        public BString(string @string, int maxLength)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(BString.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.ctor(__Instance, @string, maxLength);
        }

        /// <summary>
        /// Runs only if Dispose was never called, because Dispose suppresses finalization. For an
        /// owning wrapper it still destroys and frees the native block, so an undisposed owning
        /// wrapper keeps its native memory until the garbage collector finalizes it.
        /// </summary>
        ~BString()
        {
            Dispose(false, __ownsNativeInstance);
        }

        /// <summary>
        /// Passes __ownsNativeInstance as callNativeDtor, so the native destructor runs only for
        /// wrappers that constructed their object. A second call has no further effect, because the
        /// first call zeroes __Instance and later calls return early.
        /// </summary>
        public void Dispose()
        {
            Dispose(true, __ownsNativeInstance);
            // Once native memory is released, finalization is no longer needed. Suppressing it
            // also keeps the finalizer queue from holding this object.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Does the same release whether called from Dispose or from the finalizer. The order
        /// matters: the map entry goes first so lookups cannot hand out a wrapper whose memory is
        /// going away, then the destructor runs while the block is still allocated, then the block
        /// is freed.
        /// </summary>
        protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
        {
            // Zero means already disposed or never attached, which makes repeated calls do
            // nothing.
            if (__Instance == global::System.IntPtr.Zero)
                return;
            global::System.WeakReference<BString> removed;
            // Removes whatever entry exists for this address, whichever wrapper it names. The
            // removed value is discarded.
            NativeToManagedMap.TryRemove(__Instance, out removed);
            // Both callers in this class pass __ownsNativeInstance. An override in a subclass can
            // choose differently because the method is protected internal virtual.
            if (callNativeDtor)
                __Internal.dtor(__Instance);
            // Frees only memory this wrapper allocated with AllocHGlobal. A non-owning wrapper's
            // address belongs to whoever created the object.
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            // Zeroing the address is what the early return above tests, which is how double
            // disposal is detected.
            __Instance = global::System.IntPtr.Zero;
        }

        /// <summary>
        /// Returns a managed copy of the native text. The native call hands back a char pointer,
        /// and MarshalUtil.GetString decodes it as UTF-8 into a new managed string, which stays
        /// valid after the native object changes or is disposed.
        /// </summary>
        public string String()
        {
            var __ret = __Internal.String(__Instance);
            return global::CppSharp.Runtime.MarshalUtil.GetString(global::System.Text.Encoding.UTF8, __ret);
        }

        /// <summary>
        /// Forwards to the FentatoGlue export with no managed caching, so each call reflects the
        /// native state at that moment.
        /// </summary>
        public int Length()
        {
            return __Internal.Length(__Instance);
        }

        /// <summary>
        /// Forwards to the be export, not FentatoGlue as Length does. The value is computed
        /// natively on each call.
        /// </summary>
        public int CountChars()
        {
            return __Internal.CountChars(__Instance);
        }

        /// <summary>
        /// Both offsets and counts pass through unchecked, so range handling for negative or
        /// out-of-bounds values is whatever the native function does.
        /// </summary>
        public int CountBytes(int fromCharOffset, int charCount)
        {
            return __Internal.CountBytes(__Instance, fromCharOffset, charCount);
        }

        /// <summary>
        /// The bool comes back through the one-byte return marshalling declared on the import.
        /// </summary>
        public bool IsEmpty()
        {
            return __Internal.IsEmpty(__Instance);
        }

        /// <summary>
        /// The instance hash comes from FentatoGlue, while the static HashValue(string) overload
        /// further down comes from be.
        /// </summary>
        public uint HashValue()
        {
            return __Internal.HashValue(__Instance);
        }

        /// <summary>
        /// A string argument binds here rather than to SetTo(BString), because an exact match beats
        /// the implicit conversion, so no temporary native object is created. This import is
        /// resolved from FentatoGlue, while the length-limited overload below comes from be.
        /// </summary>
        public BString SetTo(string @string)
        {
            return __GetOrCreateInstance(__Internal.SetTo(__Instance, @string), false, false);
        }

        /// <summary>
        /// maxLength is forwarded unchanged, and the returned address is wrapped through
        /// __GetOrCreateInstance like the other editing calls.
        /// </summary>
        public BString SetTo(string @string, int maxLength)
        {
            return __GetOrCreateInstance(__Internal.SetTo(__Instance, @string, maxLength), false, false);
        }

        /// <summary>
        /// Copies the argument's native contents into this object through its address. The argument
        /// stays a separate object that its own wrapper still owns.
        /// </summary>
        public BString SetTo(BString @string)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            // Only the address crosses into native code, so the argument must not be disposed
            // before the call.
            var __arg0 = @string.__Instance;
            return __GetOrCreateInstance(__Internal.SetTo(__Instance, __arg0), false, false);
        }

        /// <summary>
        /// Passes the other wrapper's address for a reference parameter that is not const, so
        /// native code may change from. The wrapper around from keeps ownership of its block and
        /// still disposes it later.
        /// </summary>
        public BString Adopt(BString from)
        {
            if (ReferenceEquals(from, null))
                throw new global::System.ArgumentNullException("from", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = from.__Instance;
            return __GetOrCreateInstance(__Internal.Adopt(__Instance, __arg0), false, false);
        }

        /// <summary>
        /// Same as SetTo(BString) with an extra maxLength, forwarded unchanged.
        /// </summary>
        public BString SetTo(BString @string, int maxLength)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @string.__Instance;
            return __GetOrCreateInstance(__Internal.SetTo(__Instance, __arg0, maxLength), false, false);
        }

        /// <summary>
        /// Same null check and address passing as Adopt(BString), plus maxLength forwarded
        /// unchanged.
        /// </summary>
        public BString Adopt(BString from, int maxLength)
        {
            if (ReferenceEquals(from, null))
                throw new global::System.ArgumentNullException("from", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = from.__Instance;
            return __GetOrCreateInstance(__Internal.Adopt(__Instance, __arg0, maxLength), false, false);
        }

        /// <summary>
        /// Takes one char and a count, and has the same shape as Append(char, int) and
        /// Prepend(char, int).
        /// </summary>
        public BString SetTo(char c, int count)
        {
            // Convert.ToSByte throws OverflowException for a char above 127; for example 'é' is
            // 233, which does not fit a signed byte. So only ASCII characters reach native code,
            // each as one signed byte.
            var __arg0 = Convert.ToSByte(c);
            return __GetOrCreateInstance(__Internal.SetTo_1(__Instance, __arg0, count), false, false);
        }

        /// <summary>
        /// charCount is forwarded unchanged. The Chars-suffixed calls take counts in the units the
        /// native side defines, which may differ from the byte lengths the plain overloads take.
        /// </summary>
        public BString SetToChars(string @string, int charCount)
        {
            return __GetOrCreateInstance(__Internal.SetToChars(__Instance, @string, charCount), false, false);
        }

        /// <summary>
        /// Null-checks the reference argument and passes its address, and wraps the returned
        /// address like the other editing calls.
        /// </summary>
        public BString SetToChars(BString @string, int charCount)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @string.__Instance;
            return __GetOrCreateInstance(__Internal.SetToChars(__Instance, __arg0, charCount), false, false);
        }

        /// <summary>
        /// from crosses as a reference to non-const data, so its native contents may be changed by
        /// the call, while its managed wrapper keeps ownership.
        /// </summary>
        public BString AdoptChars(BString from, int charCount)
        {
            if (ReferenceEquals(from, null))
                throw new global::System.ArgumentNullException("from", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = from.__Instance;
            return __GetOrCreateInstance(__Internal.AdoptChars(__Instance, __arg0, charCount), false, false);
        }

        /// <summary>
        /// The native symbol is variadic, but the import declares only the format string, so no
        /// further values follow it in the call.
        /// </summary>
        public BString SetToFormat(string format)
        {
            return __GetOrCreateInstance(__Internal.SetToFormat(__Instance, format), false, false);
        }

        /// <summary>
        /// Only the format string is passed; no output arguments follow it. The int result comes
        /// straight from native code.
        /// </summary>
        public int ScanWithFormat(string format)
        {
            return __Internal.ScanWithFormat(__Instance, format);
        }

        /// <summary>
        /// The destination is another wrapper's object, passed by address. The returned address
        /// goes through __GetOrCreateInstance, so it yields into's own wrapper only if that wrapper
        /// is registered.
        /// </summary>
        public BString CopyInto(BString into, int fromOffset, int length)
        {
            if (ReferenceEquals(into, null))
                throw new global::System.ArgumentNullException("into", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = into.__Instance;
            return __GetOrCreateInstance(__Internal.CopyInto(__Instance, __arg0, fromOffset, length), false, false);
        }

        /// <summary>
        /// Writes into raw memory the caller supplies. The caller has to keep the buffer allocated
        /// and pinned, with room for length bytes, for the duration of the call.
        /// </summary>
        public void CopyInto(char* into, int fromOffset, int length)
        {
            // The pointer is only reinterpreted as sbyte*, so native code treats the buffer as
            // single bytes, not as the two-byte C# char elements the parameter type suggests.
            var __arg0 = (sbyte*) into;
            __Internal.CopyInto(__Instance, __arg0, fromOffset, length);
        }

        /// <summary>
        /// Same address passing as CopyInto(BString, int, int), with the offset and count given in
        /// the Chars units.
        /// </summary>
        public BString CopyCharsInto(BString into, int fromCharOffset, int charCount)
        {
            if (ReferenceEquals(into, null))
                throw new global::System.ArgumentNullException("into", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = into.__Instance;
            return __GetOrCreateInstance(__Internal.CopyCharsInto(__Instance, __arg0, fromCharOffset, charCount), false, false);
        }

        /// <summary>
        /// _list's native address receives the split results. The returned bool is read as one byte
        /// by the import.
        /// </summary>
        public bool Split(string separator, bool noEmptyStrings, BStringList _list)
        {
            if (ReferenceEquals(_list, null))
                throw new global::System.ArgumentNullException("_list", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = _list.__Instance;
            return __Internal.Split(__Instance, separator, noEmptyStrings, __arg0);
        }

        /// <summary>
        /// A BString argument passes its address; this import and the Append(string) one come from
        /// FentatoGlue, while the length-limited overloads come from be.
        /// </summary>
        public BString Append(BString @string)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @string.__Instance;
            return __GetOrCreateInstance(__Internal.Append(__Instance, __arg0), false, false);
        }

        /// <summary>
        /// A string literal binds here, not to Append(BString), so the text is converted to UTF-8
        /// for the call without creating a native object.
        /// </summary>
        public BString Append(string @string)
        {
            return __GetOrCreateInstance(__Internal.Append(__Instance, @string), false, false);
        }

        /// <summary>
        /// Checks for null, passes the address, forwards length unchanged and wraps the result.
        /// </summary>
        public BString Append(BString @string, int length)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @string.__Instance;
            return __GetOrCreateInstance(__Internal.Append(__Instance, __arg0, length), false, false);
        }

        /// <summary>
        /// length is forwarded unchanged. Any clamping to the UTF-8 size of the argument happens in
        /// native code.
        /// </summary>
        public BString Append(string @string, int length)
        {
            return __GetOrCreateInstance(__Internal.Append(__Instance, @string, length), false, false);
        }

        /// <summary>
        /// Converts the char to one signed byte, so characters above 127 throw OverflowException
        /// before native code runs.
        /// </summary>
        public BString Append(char c, int count)
        {
            var __arg0 = Convert.ToSByte(c);
            return __GetOrCreateInstance(__Internal.Append_1(__Instance, __arg0, count), false, false);
        }

        /// <summary>
        /// Null-checks the reference argument, passes its address and forwards charCount.
        /// </summary>
        public BString AppendChars(BString @string, int charCount)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @string.__Instance;
            return __GetOrCreateInstance(__Internal.AppendChars(__Instance, __arg0, charCount), false, false);
        }

        /// <summary>
        /// The string overload of AppendChars, converted to UTF-8 by the marshaler.
        /// </summary>
        public BString AppendChars(string @string, int charCount)
        {
            return __GetOrCreateInstance(__Internal.AppendChars(__Instance, @string, charCount), false, false);
        }

        /// <summary>
        /// A string literal binds here instead of the BString overload, so no temporary BString is
        /// allocated.
        /// </summary>
        public BString Prepend(string @string)
        {
            return __GetOrCreateInstance(__Internal.Prepend(__Instance, @string), false, false);
        }

        /// <summary>
        /// Passes the argument's address. Prepending an object to itself passes the same address
        /// twice, and how that behaves is up to the native function.
        /// </summary>
        public BString Prepend(BString @string)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @string.__Instance;
            return __GetOrCreateInstance(__Internal.Prepend(__Instance, __arg0), false, false);
        }

        /// <summary>
        /// length is forwarded unchanged after the UTF-8 conversion of the argument.
        /// </summary>
        public BString Prepend(string @string, int length)
        {
            return __GetOrCreateInstance(__Internal.Prepend(__Instance, @string, length), false, false);
        }

        /// <summary>
        /// Checks for null, passes the address and wraps the result like the other BString-argument
        /// Prepend.
        /// </summary>
        public BString Prepend(BString @string, int length)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @string.__Instance;
            return __GetOrCreateInstance(__Internal.Prepend(__Instance, __arg0, length), false, false);
        }

        /// <summary>
        /// The char becomes one signed byte; a char above 127 makes Convert.ToSByte throw before
        /// native code runs.
        /// </summary>
        public BString Prepend(char c, int count)
        {
            var __arg0 = Convert.ToSByte(c);
            return __GetOrCreateInstance(__Internal.Prepend_1(__Instance, __arg0, count), false, false);
        }

        /// <summary>
        /// charCount is forwarded unchanged to the native Chars variant.
        /// </summary>
        public BString PrependChars(string @string, int charCount)
        {
            return __GetOrCreateInstance(__Internal.PrependChars(__Instance, @string, charCount), false, false);
        }

        /// <summary>
        /// Null check, address passing and result wrapping, as in the other BString-argument
        /// editing calls.
        /// </summary>
        public BString PrependChars(BString @string, int charCount)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @string.__Instance;
            return __GetOrCreateInstance(__Internal.PrependChars(__Instance, __arg0, charCount), false, false);
        }

        /// <summary>
        /// In every Insert overload the position is the last argument, after any offset and length.
        /// So Insert("ab", 3) inserts at 3, while Insert("ab", 1, 3) passes length 1 and position
        /// 3.
        /// </summary>
        public BString Insert(string @string, int position)
        {
            return __GetOrCreateInstance(__Internal.Insert(__Instance, @string, position), false, false);
        }

        /// <summary>
        /// length comes before position, so swapping them silently inserts a different span at a
        /// different place rather than failing.
        /// </summary>
        public BString Insert(string @string, int length, int position)
        {
            return __GetOrCreateInstance(__Internal.Insert(__Instance, @string, length, position), false, false);
        }

        /// <summary>
        /// Argument order is fromOffset, length, then position, which matches the native signature
        /// with three ints after the string.
        /// </summary>
        public BString Insert(string @string, int fromOffset, int length, int position)
        {
            return __GetOrCreateInstance(__Internal.Insert(__Instance, @string, fromOffset, length, position), false, false);
        }

        /// <summary>
        /// The BString form of the two-argument Insert; only the argument's address is passed.
        /// </summary>
        public BString Insert(BString @string, int position)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @string.__Instance;
            return __GetOrCreateInstance(__Internal.Insert(__Instance, __arg0, position), false, false);
        }

        /// <summary>
        /// length then position, as in the string overload, with the argument passed by address.
        /// </summary>
        public BString Insert(BString @string, int length, int position)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @string.__Instance;
            return __GetOrCreateInstance(__Internal.Insert(__Instance, __arg0, length, position), false, false);
        }

        /// <summary>
        /// fromOffset, length, then position, with the argument passed by address after the null
        /// check.
        /// </summary>
        public BString Insert(BString @string, int fromOffset, int length, int position)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @string.__Instance;
            return __GetOrCreateInstance(__Internal.Insert(__Instance, __arg0, fromOffset, length, position), false, false);
        }

        /// <summary>
        /// Takes a char, a count and a position. The char must be 127 or lower, or Convert.ToSByte
        /// throws.
        /// </summary>
        public BString Insert(char c, int count, int position)
        {
            var __arg0 = Convert.ToSByte(c);
            return __GetOrCreateInstance(__Internal.Insert_1(__Instance, __arg0, count, position), false, false);
        }

        /// <summary>
        /// charPosition is counted in the Chars units; the int is forwarded unchanged.
        /// </summary>
        public BString InsertChars(string @string, int charPosition)
        {
            return __GetOrCreateInstance(__Internal.InsertChars(__Instance, @string, charPosition), false, false);
        }

        /// <summary>
        /// charCount comes before charPosition, mirroring the argument order of the byte-based
        /// Insert overloads.
        /// </summary>
        public BString InsertChars(string @string, int charCount, int charPosition)
        {
            return __GetOrCreateInstance(__Internal.InsertChars(__Instance, @string, charCount, charPosition), false, false);
        }

        /// <summary>
        /// fromCharOffset, charCount, then charPosition, all forwarded unchanged.
        /// </summary>
        public BString InsertChars(string @string, int fromCharOffset, int charCount, int charPosition)
        {
            return __GetOrCreateInstance(__Internal.InsertChars(__Instance, @string, fromCharOffset, charCount, charPosition), false, false);
        }

        /// <summary>
        /// The BString form of InsertChars with position only.
        /// </summary>
        public BString InsertChars(BString @string, int charPosition)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @string.__Instance;
            return __GetOrCreateInstance(__Internal.InsertChars(__Instance, __arg0, charPosition), false, false);
        }

        /// <summary>
        /// charCount then charPosition, with the argument passed by address.
        /// </summary>
        public BString InsertChars(BString @string, int charCount, int charPosition)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @string.__Instance;
            return __GetOrCreateInstance(__Internal.InsertChars(__Instance, __arg0, charCount, charPosition), false, false);
        }

        /// <summary>
        /// The BString form with offset, count and position, matching the string overload's order.
        /// </summary>
        public BString InsertChars(BString @string, int fromCharOffset, int charCount, int charPosition)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @string.__Instance;
            return __GetOrCreateInstance(__Internal.InsertChars(__Instance, __arg0, fromCharOffset, charCount, charPosition), false, false);
        }

        /// <summary>
        /// lazy defaults to true here, so a plain Truncate(n) passes true to native code. Pass
        /// false explicitly to request the other mode.
        /// </summary>
        public BString Truncate(int newLength, bool lazy = true)
        {
            return __GetOrCreateInstance(__Internal.Truncate(__Instance, newLength, lazy), false, false);
        }

        /// <summary>
        /// Same default for lazy as Truncate; newCharCount is in the Chars units.
        /// </summary>
        public BString TruncateChars(int newCharCount, bool lazy = true)
        {
            return __GetOrCreateInstance(__Internal.TruncateChars(__Instance, newCharCount, lazy), false, false);
        }

        /// <summary>
        /// from and length are forwarded unchanged; bounds handling is native.
        /// </summary>
        public BString Remove(int from, int length)
        {
            return __GetOrCreateInstance(__Internal.Remove(__Instance, from, length), false, false);
        }

        /// <summary>
        /// The Chars-unit counterpart of Remove, forwarding both ints unchanged.
        /// </summary>
        public BString RemoveChars(int fromCharOffset, int charCount)
        {
            return __GetOrCreateInstance(__Internal.RemoveChars(__Instance, fromCharOffset, charCount), false, false);
        }

        /// <summary>
        /// Only the pattern's address is passed; the pattern object is not modified through this
        /// const reference.
        /// </summary>
        public BString RemoveFirst(BString @string)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @string.__Instance;
            return __GetOrCreateInstance(__Internal.RemoveFirst(__Instance, __arg0), false, false);
        }

        /// <summary>
        /// Same address passing as RemoveFirst(BString).
        /// </summary>
        public BString RemoveLast(BString @string)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @string.__Instance;
            return __GetOrCreateInstance(__Internal.RemoveLast(__Instance, __arg0), false, false);
        }

        /// <summary>
        /// Same address passing as the other RemoveFirst and RemoveLast overloads.
        /// </summary>
        public BString RemoveAll(BString @string)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @string.__Instance;
            return __GetOrCreateInstance(__Internal.RemoveAll(__Instance, __arg0), false, false);
        }

        /// <summary>
        /// A string literal binds here, so the pattern crosses as UTF-8 text with no temporary
        /// BString.
        /// </summary>
        public BString RemoveFirst(string @string)
        {
            return __GetOrCreateInstance(__Internal.RemoveFirst(__Instance, @string), false, false);
        }

        /// <summary>
        /// String-pattern form, converted to UTF-8 by the marshaler.
        /// </summary>
        public BString RemoveLast(string @string)
        {
            return __GetOrCreateInstance(__Internal.RemoveLast(__Instance, @string), false, false);
        }

        /// <summary>
        /// String-pattern form, converted to UTF-8 by the marshaler.
        /// </summary>
        public BString RemoveAll(string @string)
        {
            return __GetOrCreateInstance(__Internal.RemoveAll(__Instance, @string), false, false);
        }

        /// <summary>
        /// The set is sent as UTF-8 text. A non-ASCII character becomes several bytes in that text,
        /// so how it is treated as a set is up to native code.
        /// </summary>
        public BString RemoveSet(string setOfBytesToRemove)
        {
            return __GetOrCreateInstance(__Internal.RemoveSet(__Instance, setOfBytesToRemove), false, false);
        }

        /// <summary>
        /// The set is sent as UTF-8 text to the Chars-unit variant.
        /// </summary>
        public BString RemoveCharsSet(string setOfCharsToRemove)
        {
            return __GetOrCreateInstance(__Internal.RemoveCharsSet(__Instance, setOfCharsToRemove), false, false);
        }

        /// <summary>
        /// Unlike CopyInto, the native method is not const, so this object's contents may change as
        /// well as into's.
        /// </summary>
        public BString MoveInto(BString into, int from, int length)
        {
            if (ReferenceEquals(into, null))
                throw new global::System.ArgumentNullException("into", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = into.__Instance;
            return __GetOrCreateInstance(__Internal.MoveInto(__Instance, __arg0, from, length), false, false);
        }

        /// <summary>
        /// Same raw-buffer contract as CopyInto(char*, int, int): the caller pins the buffer and
        /// gives it room for length bytes, and the char* is reinterpreted as bytes.
        /// </summary>
        public void MoveInto(char* into, int from, int length)
        {
            // Reinterpreting as sbyte* makes the native side write single bytes, not two-byte
            // chars.
            var __arg0 = (sbyte*) into;
            __Internal.MoveInto(__Instance, __arg0, from, length);
        }

        /// <summary>
        /// Passes into by address and wraps the returned address through __GetOrCreateInstance.
        /// </summary>
        public BString MoveCharsInto(BString into, int fromCharOffset, int charCount)
        {
            if (ReferenceEquals(into, null))
                throw new global::System.ArgumentNullException("into", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = into.__Instance;
            return __GetOrCreateInstance(__Internal.MoveCharsInto(__Instance, __arg0, fromCharOffset, charCount), false, false);
        }

        /// <summary>
        /// The ordering operators throw ArgumentNullException when either side is null, whereas ==
        /// and != treat null as a value.
        /// </summary>
        public static bool operator <(BString __op, BString @string)
        {
            if (ReferenceEquals(__op, null))
                throw new global::System.ArgumentNullException("__op", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = __op.__Instance;
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg1 = @string.__Instance;
            return __Internal.OperatorLess(__arg0, __arg1);
        }

        /// <summary>
        /// Null on either side throws; otherwise both addresses go to the FentatoGlue export.
        /// </summary>
        public static bool operator <=(BString __op, BString @string)
        {
            if (ReferenceEquals(__op, null))
                throw new global::System.ArgumentNullException("__op", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = __op.__Instance;
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg1 = @string.__Instance;
            return __Internal.OperatorLessEqual(__arg0, __arg1);
        }

        /// <summary>
        /// Both sides null gives true and exactly one null gives false, with no native call. Two
        /// non-null wrappers, even the same object, are compared by native code.
        /// </summary>
        public static bool operator ==(BString __op, BString @string)
        {
            // ReferenceEquals is used instead of == so that this operator does not call itself
            // recursively.
            bool __opNull = ReferenceEquals(__op, null);
            bool __stringNull = ReferenceEquals(@string, null);
            if (__opNull || __stringNull)
                return __opNull && __stringNull;
            var __arg0 = __op.__Instance;
            var __arg1 = @string.__Instance;
            return __Internal.OperatorEqualEqual(__arg0, __arg1);
        }

        /// <summary>
        /// obj as BString turns a non-BString, such as a plain string, into null, and this is never
        /// null inside an instance method, so Equals returns false for it without a native call.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this == obj as BString;
        }

        /// <summary>
        /// Null on either side throws; otherwise the FentatoGlue comparison decides.
        /// </summary>
        public static bool operator >=(BString __op, BString @string)
        {
            if (ReferenceEquals(__op, null))
                throw new global::System.ArgumentNullException("__op", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = __op.__Instance;
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg1 = @string.__Instance;
            return __Internal.OperatorGreaterEqual(__arg0, __arg1);
        }

        /// <summary>
        /// Null on either side throws; otherwise the FentatoGlue comparison decides.
        /// </summary>
        public static bool operator >(BString __op, BString @string)
        {
            if (ReferenceEquals(__op, null))
                throw new global::System.ArgumentNullException("__op", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = __op.__Instance;
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg1 = @string.__Instance;
            return __Internal.OperatorGreater(__arg0, __arg1);
        }

        /// <summary>
        /// Exactly one side null gives true and both null gives false, the opposite of ==;
        /// otherwise the native inequality decides.
        /// </summary>
        public static bool operator !=(BString __op, BString @string)
        {
            bool __opNull = ReferenceEquals(__op, null);
            bool __stringNull = ReferenceEquals(@string, null);
            // Negating the both-null test gives the correct answer for the one-null case: for
            // example, true and false gives !(false), which is true.
            if (__opNull || __stringNull)
                return !(__opNull && __stringNull);
            var __arg0 = __op.__Instance;
            var __arg1 = @string.__Instance;
            return __Internal.OperatorExclaimEqual(__arg0, __arg1);
        }

        /// <summary>
        /// Mixed comparisons with a string operand call be exports, while the BString-with-BString
        /// ones call FentatoGlue, except != with a string, which also goes to FentatoGlue.
        /// </summary>
        public static bool operator <(BString __op, string @string)
        {
            if (ReferenceEquals(__op, null))
                throw new global::System.ArgumentNullException("__op", "Cannot be null because it is a C++ reference (&).");
            return __Internal.OperatorLess(__op.__Instance, @string);
        }

        /// <summary>
        /// Only the BString side is null-checked; the string goes through the UTF-8 marshaler as
        /// given.
        /// </summary>
        public static bool operator <=(BString __op, string @string)
        {
            if (ReferenceEquals(__op, null))
                throw new global::System.ArgumentNullException("__op", "Cannot be null because it is a C++ reference (&).");
            return __Internal.OperatorLessEqual(__op.__Instance, @string);
        }

        /// <summary>
        /// bstr == "x" binds here rather than converting "x" to a new BString, because an exact
        /// parameter match wins.
        /// </summary>
        public static bool operator ==(BString __op, string @string)
        {
            bool __opNull = ReferenceEquals(__op, null);
            // Both operands are strings here, so this uses string's own == and does not recurse
            // through the implicit conversion to BString.
            bool __stringNull = @string == null;
            if (__opNull || __stringNull)
                return __opNull && __stringNull;
            return __Internal.OperatorEqualEqual(__op.__Instance, @string);
        }

        /// <summary>
        /// Throws only for a null BString side; the string operand goes to native code as given.
        /// </summary>
        public static bool operator >=(BString __op, string @string)
        {
            if (ReferenceEquals(__op, null))
                throw new global::System.ArgumentNullException("__op", "Cannot be null because it is a C++ reference (&).");
            return __Internal.OperatorGreaterEqual(__op.__Instance, @string);
        }

        /// <summary>
        /// Throws only for a null BString side; the string operand goes to native code as given.
        /// </summary>
        public static bool operator >(BString __op, string @string)
        {
            if (ReferenceEquals(__op, null))
                throw new global::System.ArgumentNullException("__op", "Cannot be null because it is a C++ reference (&).");
            return __Internal.OperatorGreater(__op.__Instance, @string);
        }

        /// <summary>
        /// Null handling mirrors == with a string: exactly one null gives true, both null gives
        /// false.
        /// </summary>
        public static bool operator !=(BString __op, string @string)
        {
            bool __opNull = ReferenceEquals(__op, null);
            bool __stringNull = @string == null;
            if (__opNull || __stringNull)
                return !(__opNull && __stringNull);
            return __Internal.OperatorExclaimEqual(__op.__Instance, @string);
        }

        /// <summary>
        /// Implicit, yet it throws on null, so assigning a null BString to a string variable throws
        /// ArgumentNullException instead of giving null.
        /// </summary>
        public static implicit operator string(BString __op)
        {
            if (ReferenceEquals(__op, null))
                throw new global::System.ArgumentNullException("__op", "Cannot be null because it is a C++ reference (&).");
            var __ret = __Internal.OperatorConversion(__op.__Instance);
            // The native conversion returns a char pointer, which is decoded as UTF-8 into a new
            // managed string. The result is a snapshot and does not track later edits.
            return global::CppSharp.Runtime.MarshalUtil.GetString(global::System.Text.Encoding.UTF8, __ret);
        }

        /// <summary>
        /// Returns the native comparison's int as is, with no normalization to -1, 0 or 1.
        /// </summary>
        public int Compare(BString @string)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @string.__Instance;
            return __Internal.Compare(__Instance, __arg0);
        }

        /// <summary>
        /// The string overload avoids a temporary native object, since a literal binds here rather
        /// than through the implicit conversion.
        /// </summary>
        public int Compare(string @string)
        {
            return __Internal.Compare(__Instance, @string);
        }

        /// <summary>
        /// length limits the comparison in native code and is forwarded unchanged.
        /// </summary>
        public int Compare(BString @string, int length)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @string.__Instance;
            return __Internal.Compare(__Instance, __arg0, length);
        }

        /// <summary>
        /// String form with a length, converted to UTF-8 for the call.
        /// </summary>
        public int Compare(string @string, int length)
        {
            return __Internal.Compare(__Instance, @string, length);
        }

        /// <summary>
        /// There is no string overload, so CompareAt(0, "ab", 2) builds a temporary owning BString
        /// through the implicit conversion. Nothing disposes it, so its native block is freed only
        /// by the finalizer. offset is a ulong, so a negative int needs an explicit cast.
        /// </summary>
        public int CompareAt(ulong offset, BString @string, int length)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg1 = @string.__Instance;
            return __Internal.CompareAt(__Instance, offset, __arg1, length);
        }

        /// <summary>
        /// Null check and address passing, with charCount forwarded unchanged.
        /// </summary>
        public int CompareChars(BString @string, int charCount)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @string.__Instance;
            return __Internal.CompareChars(__Instance, __arg0, charCount);
        }

        /// <summary>
        /// String form of CompareChars.
        /// </summary>
        public int CompareChars(string @string, int charCount)
        {
            return __Internal.CompareChars(__Instance, @string, charCount);
        }

        /// <summary>
        /// Same shape as Compare(BString), calling the ICompare export.
        /// </summary>
        public int ICompare(BString @string)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @string.__Instance;
            return __Internal.ICompare(__Instance, __arg0);
        }

        /// <summary>
        /// String form of ICompare, with no temporary BString.
        /// </summary>
        public int ICompare(string @string)
        {
            return __Internal.ICompare(__Instance, @string);
        }

        /// <summary>
        /// length is forwarded unchanged along with the argument's address.
        /// </summary>
        public int ICompare(BString @string, int length)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @string.__Instance;
            return __Internal.ICompare(__Instance, __arg0, length);
        }

        /// <summary>
        /// String form with length.
        /// </summary>
        public int ICompare(string @string, int length)
        {
            return __Internal.ICompare(__Instance, @string, length);
        }

        /// <summary>
        /// The int result comes straight from native code; no managed mapping of a not-found value
        /// is applied.
        /// </summary>
        public int FindFirst(BString @string)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @string.__Instance;
            return __Internal.FindFirst(__Instance, __arg0);
        }

        /// <summary>
        /// A string literal binds here, so the pattern is sent as UTF-8 text without a temporary
        /// object.
        /// </summary>
        public int FindFirst(string @string)
        {
            return __Internal.FindFirst(__Instance, @string);
        }

        /// <summary>
        /// fromOffset is forwarded unchanged with the pattern's address.
        /// </summary>
        public int FindFirst(BString @string, int fromOffset)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @string.__Instance;
            return __Internal.FindFirst(__Instance, __arg0, fromOffset);
        }

        /// <summary>
        /// String pattern with a start offset, both forwarded unchanged.
        /// </summary>
        public int FindFirst(string @string, int fromOffset)
        {
            return __Internal.FindFirst(__Instance, @string, fromOffset);
        }

        /// <summary>
        /// Searches for a single byte. A char above 127 throws OverflowException in
        /// Convert.ToSByte, so a non-ASCII character cannot be searched for through this overload;
        /// the string overload can do it.
        /// </summary>
        public int FindFirst(char c)
        {
            var __arg0 = Convert.ToSByte(c);
            return __Internal.FindFirst_1(__Instance, __arg0);
        }

        /// <summary>
        /// Same single-byte conversion, plus a start offset.
        /// </summary>
        public int FindFirst(char c, int fromOffset)
        {
            var __arg0 = Convert.ToSByte(c);
            return __Internal.FindFirst_1(__Instance, __arg0, fromOffset);
        }

        /// <summary>
        /// The Chars-unit search, with the start given as fromCharOffset.
        /// </summary>
        public int FindFirstChars(BString @string, int fromCharOffset)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @string.__Instance;
            return __Internal.FindFirstChars(__Instance, __arg0, fromCharOffset);
        }

        /// <summary>
        /// String pattern for the Chars-unit search.
        /// </summary>
        public int FindFirstChars(string @string, int fromCharOffset)
        {
            return __Internal.FindFirstChars(__Instance, @string, fromCharOffset);
        }

        /// <summary>
        /// The reverse counterpart of FindFirst(BString), with the same address passing.
        /// </summary>
        public int FindLast(BString @string)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @string.__Instance;
            return __Internal.FindLast(__Instance, __arg0);
        }

        /// <summary>
        /// String pattern for the reverse search.
        /// </summary>
        public int FindLast(string @string)
        {
            return __Internal.FindLast(__Instance, @string);
        }

        /// <summary>
        /// beforeOffset is forwarded unchanged; whether it is inclusive is decided natively.
        /// </summary>
        public int FindLast(BString @string, int beforeOffset)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @string.__Instance;
            return __Internal.FindLast(__Instance, __arg0, beforeOffset);
        }

        /// <summary>
        /// String pattern with beforeOffset.
        /// </summary>
        public int FindLast(string @string, int beforeOffset)
        {
            return __Internal.FindLast(__Instance, @string, beforeOffset);
        }

        /// <summary>
        /// Single-byte reverse search; chars above 127 throw in Convert.ToSByte before native code
        /// runs.
        /// </summary>
        public int FindLast(char c)
        {
            var __arg0 = Convert.ToSByte(c);
            return __Internal.FindLast_1(__Instance, __arg0);
        }

        /// <summary>
        /// Single-byte reverse search with a bound.
        /// </summary>
        public int FindLast(char c, int beforeOffset)
        {
            var __arg0 = Convert.ToSByte(c);
            return __Internal.FindLast_1(__Instance, __arg0, beforeOffset);
        }

        /// <summary>
        /// Chars-unit reverse search with a BString pattern.
        /// </summary>
        public int FindLastChars(BString @string, int beforeCharOffset)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @string.__Instance;
            return __Internal.FindLastChars(__Instance, __arg0, beforeCharOffset);
        }

        /// <summary>
        /// Chars-unit reverse search with a string pattern.
        /// </summary>
        public int FindLastChars(string @string, int beforeCharOffset)
        {
            return __Internal.FindLastChars(__Instance, @string, beforeCharOffset);
        }

        /// <summary>
        /// Same address passing as FindFirst(BString), calling the IFindFirst export.
        /// </summary>
        public int IFindFirst(BString @string)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @string.__Instance;
            return __Internal.IFindFirst(__Instance, __arg0);
        }

        /// <summary>
        /// String form of IFindFirst.
        /// </summary>
        public int IFindFirst(string @string)
        {
            return __Internal.IFindFirst(__Instance, @string);
        }

        /// <summary>
        /// fromOffset is forwarded unchanged.
        /// </summary>
        public int IFindFirst(BString @string, int fromOffset)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @string.__Instance;
            return __Internal.IFindFirst(__Instance, __arg0, fromOffset);
        }

        /// <summary>
        /// String pattern and offset, both forwarded unchanged.
        /// </summary>
        public int IFindFirst(string @string, int fromOffset)
        {
            return __Internal.IFindFirst(__Instance, @string, fromOffset);
        }

        /// <summary>
        /// Same address passing as FindLast(BString), calling the IFindLast export.
        /// </summary>
        public int IFindLast(BString @string)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @string.__Instance;
            return __Internal.IFindLast(__Instance, __arg0);
        }

        /// <summary>
        /// String form of IFindLast.
        /// </summary>
        public int IFindLast(string @string)
        {
            return __Internal.IFindLast(__Instance, @string);
        }

        /// <summary>
        /// beforeOffset is forwarded unchanged.
        /// </summary>
        public int IFindLast(BString @string, int beforeOffset)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @string.__Instance;
            return __Internal.IFindLast(__Instance, __arg0, beforeOffset);
        }

        /// <summary>
        /// String pattern and bound, both forwarded unchanged.
        /// </summary>
        public int IFindLast(string @string, int beforeOffset)
        {
            return __Internal.IFindLast(__Instance, @string, beforeOffset);
        }

        /// <summary>
        /// The bool is read from a one-byte native return, as the import declares.
        /// </summary>
        public bool StartsWith(BString @string)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @string.__Instance;
            return __Internal.StartsWith(__Instance, __arg0);
        }

        /// <summary>
        /// A literal binds here rather than converting to BString.
        /// </summary>
        public bool StartsWith(string @string)
        {
            return __Internal.StartsWith(__Instance, @string);
        }

        /// <summary>
        /// length is forwarded unchanged. There is no BString overload with a length in this group.
        /// </summary>
        public bool StartsWith(string @string, int length)
        {
            return __Internal.StartsWith(__Instance, @string, length);
        }

        /// <summary>
        /// Same as StartsWith(BString), calling the IStartsWith export.
        /// </summary>
        public bool IStartsWith(BString @string)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @string.__Instance;
            return __Internal.IStartsWith(__Instance, __arg0);
        }

        /// <summary>
        /// String form of IStartsWith.
        /// </summary>
        public bool IStartsWith(string @string)
        {
            return __Internal.IStartsWith(__Instance, @string);
        }

        /// <summary>
        /// String form of IStartsWith with a length.
        /// </summary>
        public bool IStartsWith(string @string, int length)
        {
            return __Internal.IStartsWith(__Instance, @string, length);
        }

        /// <summary>
        /// The bool is read from a one-byte native return, as the import declares.
        /// </summary>
        public bool EndsWith(BString @string)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @string.__Instance;
            return __Internal.EndsWith(__Instance, __arg0);
        }

        /// <summary>
        /// A literal binds here rather than converting to BString.
        /// </summary>
        public bool EndsWith(string @string)
        {
            return __Internal.EndsWith(__Instance, @string);
        }

        /// <summary>
        /// length is forwarded unchanged.
        /// </summary>
        public bool EndsWith(string @string, int length)
        {
            return __Internal.EndsWith(__Instance, @string, length);
        }

        /// <summary>
        /// Same as EndsWith(BString), calling the IEndsWith export.
        /// </summary>
        public bool IEndsWith(BString @string)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @string.__Instance;
            return __Internal.IEndsWith(__Instance, __arg0);
        }

        /// <summary>
        /// String form of IEndsWith.
        /// </summary>
        public bool IEndsWith(string @string)
        {
            return __Internal.IEndsWith(__Instance, @string);
        }

        /// <summary>
        /// String form of IEndsWith with a length.
        /// </summary>
        public bool IEndsWith(string @string, int length)
        {
            return __Internal.IEndsWith(__Instance, @string, length);
        }

        /// <summary>
        /// Both chars are converted to signed bytes, and either one above 127 throws before any
        /// native change, so the string is left untouched in that case.
        /// </summary>
        public BString ReplaceFirst(char replaceThis, char withThis)
        {
            var __arg0 = Convert.ToSByte(replaceThis);
            var __arg1 = Convert.ToSByte(withThis);
            return __GetOrCreateInstance(__Internal.ReplaceFirst(__Instance, __arg0, __arg1), false, false);
        }

        /// <summary>
        /// Same two-byte conversion as ReplaceFirst(char, char).
        /// </summary>
        public BString ReplaceLast(char replaceThis, char withThis)
        {
            var __arg0 = Convert.ToSByte(replaceThis);
            var __arg1 = Convert.ToSByte(withThis);
            return __GetOrCreateInstance(__Internal.ReplaceLast(__Instance, __arg0, __arg1), false, false);
        }

        /// <summary>
        /// fromOffset defaults to 0; both chars must be 127 or lower.
        /// </summary>
        public BString ReplaceAll(char replaceThis, char withThis, int fromOffset = 0)
        {
            var __arg0 = Convert.ToSByte(replaceThis);
            var __arg1 = Convert.ToSByte(withThis);
            return __GetOrCreateInstance(__Internal.ReplaceAll(__Instance, __arg0, __arg1, fromOffset), false, false);
        }

        /// <summary>
        /// maxReplaceCount is required and fromOffset defaults to 0, matching the parameter order
        /// of the native symbol.
        /// </summary>
        public BString Replace(char replaceThis, char withThis, int maxReplaceCount, int fromOffset = 0)
        {
            var __arg0 = Convert.ToSByte(replaceThis);
            var __arg1 = Convert.ToSByte(withThis);
            return __GetOrCreateInstance(__Internal.Replace(__Instance, __arg0, __arg1, maxReplaceCount, fromOffset), false, false);
        }

        /// <summary>
        /// The string overloads call the _1 imports, which take two UTF-8 strings instead of two
        /// bytes, so non-ASCII text works here but not in the char overloads.
        /// </summary>
        public BString ReplaceFirst(string replaceThis, string withThis)
        {
            return __GetOrCreateInstance(__Internal.ReplaceFirst_1(__Instance, replaceThis, withThis), false, false);
        }

        /// <summary>
        /// String form of ReplaceLast, with both strings marshaled to UTF-8.
        /// </summary>
        public BString ReplaceLast(string replaceThis, string withThis)
        {
            return __GetOrCreateInstance(__Internal.ReplaceLast_1(__Instance, replaceThis, withThis), false, false);
        }

        /// <summary>
        /// fromOffset defaults to 0, as in the char overload.
        /// </summary>
        public BString ReplaceAll(string replaceThis, string withThis, int fromOffset = 0)
        {
            return __GetOrCreateInstance(__Internal.ReplaceAll_1(__Instance, replaceThis, withThis, fromOffset), false, false);
        }

        /// <summary>
        /// maxReplaceCount then fromOffset, which defaults to 0.
        /// </summary>
        public BString Replace(string replaceThis, string withThis, int maxReplaceCount, int fromOffset = 0)
        {
            return __GetOrCreateInstance(__Internal.Replace_1(__Instance, replaceThis, withThis, maxReplaceCount, fromOffset), false, false);
        }

        /// <summary>
        /// fromCharOffset has no default, unlike fromOffset in ReplaceAll.
        /// </summary>
        public BString ReplaceAllChars(string replaceThis, string withThis, int fromCharOffset)
        {
            return __GetOrCreateInstance(__Internal.ReplaceAllChars(__Instance, replaceThis, withThis, fromCharOffset), false, false);
        }

        /// <summary>
        /// maxReplaceCount then fromCharOffset, both required.
        /// </summary>
        public BString ReplaceChars(string replaceThis, string withThis, int maxReplaceCount, int fromCharOffset)
        {
            return __GetOrCreateInstance(__Internal.ReplaceChars(__Instance, replaceThis, withThis, maxReplaceCount, fromCharOffset), false, false);
        }

        /// <summary>
        /// Same byte conversion as ReplaceFirst(char, char), calling the IReplaceFirst export.
        /// </summary>
        public BString IReplaceFirst(char replaceThis, char withThis)
        {
            var __arg0 = Convert.ToSByte(replaceThis);
            var __arg1 = Convert.ToSByte(withThis);
            return __GetOrCreateInstance(__Internal.IReplaceFirst(__Instance, __arg0, __arg1), false, false);
        }

        /// <summary>
        /// Same byte conversion as ReplaceLast(char, char), calling the IReplaceLast export.
        /// </summary>
        public BString IReplaceLast(char replaceThis, char withThis)
        {
            var __arg0 = Convert.ToSByte(replaceThis);
            var __arg1 = Convert.ToSByte(withThis);
            return __GetOrCreateInstance(__Internal.IReplaceLast(__Instance, __arg0, __arg1), false, false);
        }

        /// <summary>
        /// fromOffset defaults to 0; both chars must be 127 or lower.
        /// </summary>
        public BString IReplaceAll(char replaceThis, char withThis, int fromOffset = 0)
        {
            var __arg0 = Convert.ToSByte(replaceThis);
            var __arg1 = Convert.ToSByte(withThis);
            return __GetOrCreateInstance(__Internal.IReplaceAll(__Instance, __arg0, __arg1, fromOffset), false, false);
        }

        /// <summary>
        /// maxReplaceCount is required and fromOffset defaults to 0.
        /// </summary>
        public BString IReplace(char replaceThis, char withThis, int maxReplaceCount, int fromOffset = 0)
        {
            var __arg0 = Convert.ToSByte(replaceThis);
            var __arg1 = Convert.ToSByte(withThis);
            return __GetOrCreateInstance(__Internal.IReplace(__Instance, __arg0, __arg1, maxReplaceCount, fromOffset), false, false);
        }

        /// <summary>
        /// String form calling the IReplaceFirst_1 import.
        /// </summary>
        public BString IReplaceFirst(string replaceThis, string withThis)
        {
            return __GetOrCreateInstance(__Internal.IReplaceFirst_1(__Instance, replaceThis, withThis), false, false);
        }

        /// <summary>
        /// String form calling the IReplaceLast_1 import.
        /// </summary>
        public BString IReplaceLast(string replaceThis, string withThis)
        {
            return __GetOrCreateInstance(__Internal.IReplaceLast_1(__Instance, replaceThis, withThis), false, false);
        }

        /// <summary>
        /// String form with fromOffset defaulting to 0.
        /// </summary>
        public BString IReplaceAll(string replaceThis, string withThis, int fromOffset = 0)
        {
            return __GetOrCreateInstance(__Internal.IReplaceAll_1(__Instance, replaceThis, withThis, fromOffset), false, false);
        }

        /// <summary>
        /// String form with maxReplaceCount and fromOffset defaulting to 0.
        /// </summary>
        public BString IReplace(string replaceThis, string withThis, int maxReplaceCount, int fromOffset = 0)
        {
            return __GetOrCreateInstance(__Internal.IReplace_1(__Instance, replaceThis, withThis, maxReplaceCount, fromOffset), false, false);
        }

        public BString ReplaceSet(string setOfBytes, char @with)
        {
            var __arg1 = Convert.ToSByte(@with);
            return __GetOrCreateInstance(__Internal.ReplaceSet(__Instance, setOfBytes, __arg1), false, false);
        }

        /// <summary>
        /// Both the set and the replacement are UTF-8 text, calling the ReplaceSet_1 import.
        /// </summary>
        public BString ReplaceSet(string setOfBytes, string @with)
        {
            return __GetOrCreateInstance(__Internal.ReplaceSet_1(__Instance, setOfBytes, @with), false, false);
        }

        /// <summary>
        /// The Chars-unit variant, with both arguments as UTF-8 text.
        /// </summary>
        public BString ReplaceCharsSet(string setOfChars, string @with)
        {
            return __GetOrCreateInstance(__Internal.ReplaceCharsSet(__Instance, setOfChars, @with), false, false);
        }

        /// <summary>
        /// The native result is a signed byte. Convert.ToChar throws OverflowException for negative
        /// values, so any byte of 0x80 or above, such as each byte of a multi-byte UTF-8 sequence,
        /// throws instead of returning.
        /// </summary>
        public char ByteAt(int index)
        {
            return Convert.ToChar(__Internal.ByteAt(__Instance, index));
        }

        /// <summary>
        /// The pointer comes straight from native code with only a type cast, and no managed copy
        /// is made.
        /// </summary>
        public char* LockBuffer(int maxLength)
        {
            return (char*) __Internal.LockBuffer(__Instance, maxLength);
        }

        /// <summary>
        /// length defaults to -1 and is forwarded unchanged.
        /// </summary>
        public BString UnlockBuffer(int length = -1)
        {
            return __GetOrCreateInstance(__Internal.UnlockBuffer(__Instance, length), false, false);
        }

        /// <summary>
        /// The new value is converted to one signed byte, so a char above 127 throws before the
        /// native write.
        /// </summary>
        public BString SetByteAt(int pos, char to)
        {
            var __arg1 = Convert.ToSByte(to);
            return __GetOrCreateInstance(__Internal.SetByteAt(__Instance, pos, __arg1), false, false);
        }

        /// <summary>
        /// Changes the native object and wraps the returned address, the same as the other editing
        /// calls.
        /// </summary>
        public BString ToLower()
        {
            return __GetOrCreateInstance(__Internal.ToLower(__Instance), false, false);
        }

        /// <summary>
        /// Changes the native object and wraps the returned address.
        /// </summary>
        public BString ToUpper()
        {
            return __GetOrCreateInstance(__Internal.ToUpper(__Instance), false, false);
        }

        /// <summary>
        /// Changes the native object and wraps the returned address.
        /// </summary>
        public BString Capitalize()
        {
            return __GetOrCreateInstance(__Internal.Capitalize(__Instance), false, false);
        }

        /// <summary>
        /// Changes the native object and wraps the returned address.
        /// </summary>
        public BString CapitalizeEachWord()
        {
            return __GetOrCreateInstance(__Internal.CapitalizeEachWord(__Instance), false, false);
        }

        /// <summary>
        /// original and the set are UTF-8 text, while escapeWith is a single signed byte that must
        /// be 127 or lower.
        /// </summary>
        public BString CharacterEscape(string original, string setOfCharsToEscape, char escapeWith)
        {
            var __arg2 = Convert.ToSByte(escapeWith);
            return __GetOrCreateInstance(__Internal.CharacterEscape(__Instance, original, setOfCharsToEscape, __arg2), false, false);
        }

        /// <summary>
        /// This overload works on the object's own contents, without an original argument.
        /// </summary>
        public BString CharacterEscape(string setOfCharsToEscape, char escapeWith)
        {
            var __arg1 = Convert.ToSByte(escapeWith);
            return __GetOrCreateInstance(__Internal.CharacterEscape(__Instance, setOfCharsToEscape, __arg1), false, false);
        }

        /// <summary>
        /// original is UTF-8 text, and escapeChar must be 127 or lower.
        /// </summary>
        public BString CharacterDeescape(string original, char escapeChar)
        {
            var __arg1 = Convert.ToSByte(escapeChar);
            return __GetOrCreateInstance(__Internal.CharacterDeescape(__Instance, original, __arg1), false, false);
        }

        /// <summary>
        /// This overload works on the object's own contents with one escape byte.
        /// </summary>
        public BString CharacterDeescape(char escapeChar)
        {
            var __arg0 = Convert.ToSByte(escapeChar);
            return __GetOrCreateInstance(__Internal.CharacterDeescape(__Instance, __arg0), false, false);
        }

        /// <summary>
        /// Changes the native object and wraps the returned address.
        /// </summary>
        public BString Trim()
        {
            return __GetOrCreateInstance(__Internal.Trim(__Instance), false, false);
        }

        /// <summary>
        /// The left operand is null-checked and changed in native code, and the returned address is
        /// wrapped. In s &lt;&lt; 1 &lt;&lt; 2 the second shift applies to whatever object the
        /// first call returned.
        /// </summary>
        public static BString operator <<(BString __op, int value)
        {
            if (ReferenceEquals(__op, null))
                throw new global::System.ArgumentNullException("__op", "Cannot be null because it is a C++ reference (&).");
            return __GetOrCreateInstance(__Internal.OperatorLessLess(__op.__Instance, value), false, false);
        }

        /// <summary>
        /// Each conversion allocates, registers and owns a new native object. Any method with only
        /// a BString parameter, such as CompareAt, therefore creates one from a string argument,
        /// which stays in native memory until it is disposed or finalized.
        /// </summary>
        public static implicit operator BString(string @string)
        {
            return new BString(@string);
        }

        /// <summary>
        /// Throws away the byte count by handing a local to the two-argument overload.
        /// </summary>
        public string CharAt(int charIndex)
        {
            int bytes = 0;
            return CharAt(charIndex, ref bytes);
        }

        /// <summary>
        /// The native pointer points into the string itself: the character is the bytes it reports,
        /// not a NUL-terminated string.
        /// </summary>
        public string CharAt(int charIndex, ref int bytes)
        {
            // fixed pins the caller's ref int so that native code can write the byte count through
            // a stable pointer. The pin lasts only for this block.
            fixed (int* __bytes = &bytes)
            {
                var __ret = __Internal.CharAt(__Instance, charIndex, __bytes);
                // A zero return becomes null. bytes then holds whatever the native call left in
                // it, which may be the caller's original value.
                if (__ret == global::System.IntPtr.Zero)
                    return null;
                // Decodes exactly bytes bytes as UTF-8 from the returned pointer. For example, a
                // count of 2 over the bytes C3 A9 gives the one-character string "é".
                return global::System.Text.Encoding.UTF8.GetString((byte*) __ret, bytes);
            }
        }

        /// <summary>
        /// Hashes a managed string after UTF-8 conversion without creating a BString, so no native
        /// object is allocated.
        /// </summary>
        public static uint HashValue(string @string)
        {
            return __Internal.HashValue(@string);
        }

        /// <summary>
        /// Read-only: there is no setter, so writes have to go through SetByteAt.
        /// </summary>
        public char this[int index]
        {
            get
            {
                // Convert.ToChar(sbyte) throws OverflowException for negative values, so indexing
                // a byte of 0x80 or above throws, just as ByteAt does.
                return Convert.ToChar(__Internal.OperatorSubscript(__Instance, index));
            }
        }

        /// <summary>
        /// Shared by all BString wrappers on all threads. ConcurrentDictionary makes each record,
        /// lookup and remove thread-safe on its own, but the lookup and the creation in
        /// __GetOrCreateInstance are two separate steps. Keys are raw addresses, so an address
        /// freed and reused by a later allocation maps to whichever wrapper registered it last.
        /// </summary>
        internal static readonly global::System.Collections.Concurrent.ConcurrentDictionary<global::System.IntPtr, global::System.WeakReference<BString>> NativeToManagedMap =
            new global::System.Collections.Concurrent.ConcurrentDictionary<global::System.IntPtr, global::System.WeakReference<BString>>();

        public partial class Private
        {
            /// <summary>
            /// The native layout is opaque to the bindings: they only hold pointers to it.
            /// </summary>
            public partial struct __Internal
            {
            }

            /// <summary>
            /// Set only by the value-copy constructor, whose block comes from AllocHGlobal in
            /// __CopyValue.
            /// </summary>
            protected bool __ownsNativeInstance;

            /// <summary>
            /// Address of the opaque native object. The managed struct has no fields, so only the
            /// address is ever used.
            /// </summary>
            public global::System.IntPtr __Instance { get; protected set; }

            /// <summary>
            /// Writes to Private's own map, which is separate from BString's, so one address can
            /// have an entry in each.
            /// </summary>
            internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, BString.Private @managed)
            {
                NativeToManagedMap[native] = new global::System.WeakReference<BString.Private>(@managed);
            }

            /// <summary>
            /// The same weak-reference lookup as BString's: it fails for a missing address or a
            /// collected target.
            /// </summary>
            internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out BString.Private @managed)
            {
                @managed = null;
                global::System.WeakReference<BString.Private> managedReference;
                return NativeToManagedMap.TryGetValue(native, out managedReference) && managedReference.TryGetTarget(out @managed);
            }

            /// <summary>
            /// Wraps an address without owning or registering it; a zero address gives null.
            /// </summary>
            internal static BString.Private __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                return new BString.Private(native.ToPointer(), skipVTables);
            }

            /// <summary>
            /// Same lookup-then-create scheme as BString.__GetOrCreateInstance, over Private's map.
            /// </summary>
            internal static BString.Private __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                BString.Private existing;
                if (__TryGetNativeToManagedMapping(native, out existing))
                    return existing;
                BString.Private result = __CreateInstance(native, skipVTables);
                if (saveInstance)
                    __RecordNativeToManagedMapping(native, result);
                return result;
            }

            /// <summary>
            /// Copies the by-value struct into owned, registered memory through the private
            /// constructor.
            /// </summary>
            internal static BString.Private __CreateInstance(BString.Private.__Internal native, bool skipVTables = false)
            {
                return new BString.Private(native, skipVTables);
            }

            /// <summary>
            /// sizeof of the fieldless __Internal struct is 1 in C#, so this allocates one byte and
            /// copies the struct into it bitwise, with no native copy constructor, unlike
            /// BString.__CopyValue.
            /// </summary>
            private static void* __CopyValue(BString.Private.__Internal native)
            {
                var copy = Marshal.AllocHGlobal(sizeof(BString.Private.__Internal));
                *(BString.Private.__Internal*) copy = native;
                return copy.ToPointer();
            }

            /// <summary>
            /// Chains to the pointer constructor, then marks ownership and registers in Private's
            /// map.
            /// </summary>
            private Private(BString.Private.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            /// <summary>
            /// Only stores the address; a null pointer leaves __Instance at IntPtr.Zero.
            /// </summary>
            protected Private(void* native, bool skipVTables = false)
            {
                if (native == null)
                    return;
                __Instance = new global::System.IntPtr(native);
            }

            /// <summary>
            /// Same role as BString.NativeToManagedMap, keyed by address with weak values, but for
            /// Private wrappers only.
            /// </summary>
            internal static readonly global::System.Collections.Concurrent.ConcurrentDictionary<global::System.IntPtr, global::System.WeakReference<BString.Private>> NativeToManagedMap =
                new global::System.Collections.Concurrent.ConcurrentDictionary<global::System.IntPtr, global::System.WeakReference<BString.Private>>();
        }

        /// <summary>
        /// Size = 8 fixes the managed size at 8 bytes whatever the pointer width, so
        /// sizeof(__Internal), and with it every AllocHGlobal for a BString, is 8 bytes even where
        /// IntPtr is 4.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal struct __Internal
        {
            /// <summary>
            /// The only field. Nothing in this class reads it, because the wrappers treat the
            /// native object through its address alone.
            /// </summary>
            internal global::System.IntPtr fPrivateData;

            /// <summary>
            /// The entry points are Itanium-mangled C++ member symbols called with Cdecl, and the
            /// object address goes first as the explicit this argument. This one builds an empty
            /// object in place in memory the caller already allocated.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BStringC2Ev")]
            internal static extern void ctor(global::System.IntPtr __instance);

            /// <summary>
            /// The string crosses through UTF8Marshaller as a UTF-8 buffer for the constructor.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BStringC2EPKc")]
            internal static extern void ctor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string);

            /// <summary>
            /// Used both by the public copy constructor and by __CopyValue. The second argument is
            /// the source object's address.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BStringC2ERKS_")]
            internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr @string);

            /// <summary>
            /// The string is marshaled to UTF-8 and maxLength is passed as a native int.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BStringC2EPKci")]
            internal static extern void ctor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string, int maxLength);

            /// <summary>
            /// Called from Dispose only when callNativeDtor is true. It tears the object down but
            /// does not free the 8-byte block, which FreeHGlobal does next when the wrapper owns
            /// it.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BStringD2Ev")]
            internal static extern void dtor(global::System.IntPtr __instance);

            /// <summary>
            /// This entry point is resolved from FentatoGlue rather than be. Each import binds only
            /// in the library it names.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString6StringEv")]
            internal static extern global::System.IntPtr String(global::System.IntPtr __instance);

            /// <summary>
            /// Resolved from FentatoGlue, like String; the int return needs no special marshalling.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString6LengthEv")]
            internal static extern int Length(global::System.IntPtr __instance);

            /// <summary>
            /// Resolved from be, unlike Length.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString10CountCharsEv")]
            internal static extern int CountChars(global::System.IntPtr __instance);

            /// <summary>
            /// Three ints after the instance, forwarded unchanged.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString10CountBytesEii")]
            internal static extern int CountBytes(global::System.IntPtr __instance, int fromCharOffset, int charCount);

            /// <summary>
            /// [return: MarshalAs I1] reads the result as one byte, matching a one-byte C++ bool
            /// instead of the four-byte default.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString7IsEmptyEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsEmpty(global::System.IntPtr __instance);

            /// <summary>
            /// The instance hash comes from FentatoGlue.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString9HashValueEv")]
            internal static extern uint HashValue(global::System.IntPtr __instance);

            /// <summary>
            /// Static, with no instance argument, and resolved from be; only the UTF-8 text is
            /// passed.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString9HashValueEPKc")]
            internal static extern uint HashValue([MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string);

            /// <summary>
            /// Resolved from FentatoGlue, while the other SetTo imports come from be.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString5SetToEPKc")]
            internal static extern global::System.IntPtr SetTo(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string);

            /// <summary>
            /// Resolved from be; the string and maxLength are passed as UTF-8 bytes and an int.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString5SetToEPKci")]
            internal static extern global::System.IntPtr SetTo(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string, int maxLength);

            /// <summary>
            /// The source is passed as a plain address.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString5SetToERKS_")]
            internal static extern global::System.IntPtr SetTo(global::System.IntPtr __instance, global::System.IntPtr @string);

            /// <summary>
            /// from is passed as a plain address to a non-const reference parameter.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString5AdoptERS_")]
            internal static extern global::System.IntPtr Adopt(global::System.IntPtr __instance, global::System.IntPtr from);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString5SetToERKS_i")]
            internal static extern global::System.IntPtr SetTo(global::System.IntPtr __instance, global::System.IntPtr @string, int maxLength);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString5AdoptERS_i")]
            internal static extern global::System.IntPtr Adopt(global::System.IntPtr __instance, global::System.IntPtr from, int maxLength);

            /// <summary>
            /// The char arrives as one signed byte followed by the count.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString5SetToEci")]
            internal static extern global::System.IntPtr SetTo_1(global::System.IntPtr __instance, sbyte c, int count);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString10SetToCharsEPKci")]
            internal static extern global::System.IntPtr SetToChars(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string, int charCount);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString10SetToCharsERKS_i")]
            internal static extern global::System.IntPtr SetToChars(global::System.IntPtr __instance, global::System.IntPtr @string, int charCount);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString10AdoptCharsERS_i")]
            internal static extern global::System.IntPtr AdoptChars(global::System.IntPtr __instance, global::System.IntPtr from, int charCount);

            /// <summary>
            /// The native function takes variable arguments, but only the format is declared here,
            /// so only it is pushed.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString11SetToFormatEPKcz")]
            internal static extern global::System.IntPtr SetToFormat(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string format);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString14ScanWithFormatEPKcz")]
            internal static extern int ScanWithFormat(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string format);

            /// <summary>
            /// Returns the address of the destination object, which the wrapper maps back to a
            /// BString.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString8CopyIntoERS_ii")]
            internal static extern global::System.IntPtr CopyInto(global::System.IntPtr __instance, global::System.IntPtr into, int fromOffset, int length);

            /// <summary>
            /// The void buffer overload: the destination is a raw byte pointer, not an object.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString8CopyIntoEPcii")]
            internal static extern void CopyInto(global::System.IntPtr __instance, sbyte* into, int fromOffset, int length);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString13CopyCharsIntoERS_ii")]
            internal static extern global::System.IntPtr CopyCharsInto(global::System.IntPtr __instance, global::System.IntPtr into, int fromCharOffset, int charCount);

            /// <summary>
            /// The buffer and its length are both raw pointers, so a caller has to pin both for the
            /// call. The bool comes back as one byte.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString13CopyCharsIntoEPcPiii")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool CopyCharsInto(global::System.IntPtr __instance, sbyte* into, int* intoLength, int fromCharOffset, int charCount);

            /// <summary>
            /// The separator is UTF-8 text and the list is passed by address.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString5SplitEPKcbR11BStringList")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool Split(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string separator, bool noEmptyStrings, global::System.IntPtr _list);

            /// <summary>
            /// Resolved from FentatoGlue, like the string Append import below.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString6AppendERKS_")]
            internal static extern global::System.IntPtr Append(global::System.IntPtr __instance, global::System.IntPtr @string);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString6AppendEPKc")]
            internal static extern global::System.IntPtr Append(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string);

            /// <summary>
            /// The length-limited Append overloads come from be.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString6AppendERKS_i")]
            internal static extern global::System.IntPtr Append(global::System.IntPtr __instance, global::System.IntPtr @string, int length);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString6AppendEPKci")]
            internal static extern global::System.IntPtr Append(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string, int length);

            /// <summary>
            /// The char arrives as one signed byte, followed by the count.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString6AppendEci")]
            internal static extern global::System.IntPtr Append_1(global::System.IntPtr __instance, sbyte c, int count);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString11AppendCharsERKS_i")]
            internal static extern global::System.IntPtr AppendChars(global::System.IntPtr __instance, global::System.IntPtr @string, int charCount);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString11AppendCharsEPKci")]
            internal static extern global::System.IntPtr AppendChars(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string, int charCount);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString7PrependEPKc")]
            internal static extern global::System.IntPtr Prepend(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString7PrependERKS_")]
            internal static extern global::System.IntPtr Prepend(global::System.IntPtr __instance, global::System.IntPtr @string);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString7PrependEPKci")]
            internal static extern global::System.IntPtr Prepend(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string, int length);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString7PrependERKS_i")]
            internal static extern global::System.IntPtr Prepend(global::System.IntPtr __instance, global::System.IntPtr @string, int length);

            /// <summary>
            /// The char arrives as one signed byte, followed by the count.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString7PrependEci")]
            internal static extern global::System.IntPtr Prepend_1(global::System.IntPtr __instance, sbyte c, int count);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString12PrependCharsEPKci")]
            internal static extern global::System.IntPtr PrependChars(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string, int charCount);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString12PrependCharsERKS_i")]
            internal static extern global::System.IntPtr PrependChars(global::System.IntPtr __instance, global::System.IntPtr @string, int charCount);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString6InsertEPKci")]
            internal static extern global::System.IntPtr Insert(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string, int position);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString6InsertEPKcii")]
            internal static extern global::System.IntPtr Insert(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string, int length, int position);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString6InsertEPKciii")]
            internal static extern global::System.IntPtr Insert(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string, int fromOffset, int length, int position);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString6InsertERKS_i")]
            internal static extern global::System.IntPtr Insert(global::System.IntPtr __instance, global::System.IntPtr @string, int position);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString6InsertERKS_ii")]
            internal static extern global::System.IntPtr Insert(global::System.IntPtr __instance, global::System.IntPtr @string, int length, int position);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString6InsertERKS_iii")]
            internal static extern global::System.IntPtr Insert(global::System.IntPtr __instance, global::System.IntPtr @string, int fromOffset, int length, int position);

            /// <summary>
            /// Takes a byte, a count and a position, in that order.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString6InsertEcii")]
            internal static extern global::System.IntPtr Insert_1(global::System.IntPtr __instance, sbyte c, int count, int position);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString11InsertCharsEPKci")]
            internal static extern global::System.IntPtr InsertChars(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string, int charPosition);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString11InsertCharsEPKcii")]
            internal static extern global::System.IntPtr InsertChars(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string, int charCount, int charPosition);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString11InsertCharsEPKciii")]
            internal static extern global::System.IntPtr InsertChars(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string, int fromCharOffset, int charCount, int charPosition);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString11InsertCharsERKS_i")]
            internal static extern global::System.IntPtr InsertChars(global::System.IntPtr __instance, global::System.IntPtr @string, int charPosition);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString11InsertCharsERKS_ii")]
            internal static extern global::System.IntPtr InsertChars(global::System.IntPtr __instance, global::System.IntPtr @string, int charCount, int charPosition);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString11InsertCharsERKS_iii")]
            internal static extern global::System.IntPtr InsertChars(global::System.IntPtr __instance, global::System.IntPtr @string, int fromCharOffset, int charCount, int charPosition);

            /// <summary>
            /// lazy is declared as a plain bool parameter, without a MarshalAs attribute.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString8TruncateEib")]
            internal static extern global::System.IntPtr Truncate(global::System.IntPtr __instance, int newLength, bool lazy);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString13TruncateCharsEib")]
            internal static extern global::System.IntPtr TruncateChars(global::System.IntPtr __instance, int newCharCount, bool lazy);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString6RemoveEii")]
            internal static extern global::System.IntPtr Remove(global::System.IntPtr __instance, int from, int length);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString11RemoveCharsEii")]
            internal static extern global::System.IntPtr RemoveChars(global::System.IntPtr __instance, int fromCharOffset, int charCount);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString11RemoveFirstERKS_")]
            internal static extern global::System.IntPtr RemoveFirst(global::System.IntPtr __instance, global::System.IntPtr @string);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString10RemoveLastERKS_")]
            internal static extern global::System.IntPtr RemoveLast(global::System.IntPtr __instance, global::System.IntPtr @string);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString9RemoveAllERKS_")]
            internal static extern global::System.IntPtr RemoveAll(global::System.IntPtr __instance, global::System.IntPtr @string);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString11RemoveFirstEPKc")]
            internal static extern global::System.IntPtr RemoveFirst(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString10RemoveLastEPKc")]
            internal static extern global::System.IntPtr RemoveLast(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString9RemoveAllEPKc")]
            internal static extern global::System.IntPtr RemoveAll(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString9RemoveSetEPKc")]
            internal static extern global::System.IntPtr RemoveSet(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string setOfBytesToRemove);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString14RemoveCharsSetEPKc")]
            internal static extern global::System.IntPtr RemoveCharsSet(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string setOfCharsToRemove);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString8MoveIntoERS_ii")]
            internal static extern global::System.IntPtr MoveInto(global::System.IntPtr __instance, global::System.IntPtr into, int from, int length);

            /// <summary>
            /// The destination is a raw byte pointer and nothing is returned.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString8MoveIntoEPcii")]
            internal static extern void MoveInto(global::System.IntPtr __instance, sbyte* into, int from, int length);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString13MoveCharsIntoERS_ii")]
            internal static extern global::System.IntPtr MoveCharsInto(global::System.IntPtr __instance, global::System.IntPtr into, int fromCharOffset, int charCount);

            /// <summary>
            /// The buffer and its length are raw pointers, and the result is a one-byte bool.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString13MoveCharsIntoEPcPiii")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool MoveCharsInto(global::System.IntPtr __instance, sbyte* into, int* intoLength, int fromCharOffset, int charCount);

            /// <summary>
            /// The six BString comparison imports all come from FentatoGlue and return one-byte
            /// bools.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BStringltERKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool OperatorLess(global::System.IntPtr __instance, global::System.IntPtr @string);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BStringleERKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool OperatorLessEqual(global::System.IntPtr __instance, global::System.IntPtr @string);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BStringeqERKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool OperatorEqualEqual(global::System.IntPtr __instance, global::System.IntPtr @string);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BStringgeERKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool OperatorGreaterEqual(global::System.IntPtr __instance, global::System.IntPtr @string);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BStringgtERKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool OperatorGreater(global::System.IntPtr __instance, global::System.IntPtr @string);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BStringneERKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool OperatorExclaimEqual(global::System.IntPtr __instance, global::System.IntPtr @string);

            /// <summary>
            /// The string comparisons come from be, except != further down, which comes from
            /// FentatoGlue.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BStringltEPKc")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool OperatorLess(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BStringleEPKc")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool OperatorLessEqual(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BStringeqEPKc")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool OperatorEqualEqual(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BStringgeEPKc")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool OperatorGreaterEqual(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BStringgtEPKc")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool OperatorGreater(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string);

            /// <summary>
            /// Resolved from FentatoGlue, unlike the other string comparisons.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BStringneEPKc")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool OperatorExclaimEqual(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string);

            /// <summary>
            /// Returns a char pointer that the implicit string conversion decodes as UTF-8.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BStringcvPKcEv")]
            internal static extern global::System.IntPtr OperatorConversion(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString7CompareERKS_")]
            internal static extern int Compare(global::System.IntPtr __instance, global::System.IntPtr @string);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString7CompareEPKc")]
            internal static extern int Compare(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString7CompareERKS_i")]
            internal static extern int Compare(global::System.IntPtr __instance, global::System.IntPtr @string, int length);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString7CompareEPKci")]
            internal static extern int Compare(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string, int length);

            /// <summary>
            /// offset is declared ulong to match the unsigned native parameter, so no sign
            /// conversion happens on the way.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString9CompareAtEmRKS_i")]
            internal static extern int CompareAt(global::System.IntPtr __instance, ulong offset, global::System.IntPtr @string, int length);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString12CompareCharsERKS_i")]
            internal static extern int CompareChars(global::System.IntPtr __instance, global::System.IntPtr @string, int charCount);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString12CompareCharsEPKci")]
            internal static extern int CompareChars(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string, int charCount);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString8ICompareERKS_")]
            internal static extern int ICompare(global::System.IntPtr __instance, global::System.IntPtr @string);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString8ICompareEPKc")]
            internal static extern int ICompare(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString8ICompareERKS_i")]
            internal static extern int ICompare(global::System.IntPtr __instance, global::System.IntPtr @string, int length);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString8ICompareEPKci")]
            internal static extern int ICompare(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string, int length);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString9FindFirstERKS_")]
            internal static extern int FindFirst(global::System.IntPtr __instance, global::System.IntPtr @string);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString9FindFirstEPKc")]
            internal static extern int FindFirst(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString9FindFirstERKS_i")]
            internal static extern int FindFirst(global::System.IntPtr __instance, global::System.IntPtr @string, int fromOffset);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString9FindFirstEPKci")]
            internal static extern int FindFirst(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string, int fromOffset);

            /// <summary>
            /// The _1 suffix marks the single-byte overloads, which take an sbyte where the others
            /// take a string.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString9FindFirstEc")]
            internal static extern int FindFirst_1(global::System.IntPtr __instance, sbyte c);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString9FindFirstEci")]
            internal static extern int FindFirst_1(global::System.IntPtr __instance, sbyte c, int fromOffset);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString14FindFirstCharsERKS_i")]
            internal static extern int FindFirstChars(global::System.IntPtr __instance, global::System.IntPtr @string, int fromCharOffset);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString14FindFirstCharsEPKci")]
            internal static extern int FindFirstChars(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string, int fromCharOffset);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString8FindLastERKS_")]
            internal static extern int FindLast(global::System.IntPtr __instance, global::System.IntPtr @string);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString8FindLastEPKc")]
            internal static extern int FindLast(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString8FindLastERKS_i")]
            internal static extern int FindLast(global::System.IntPtr __instance, global::System.IntPtr @string, int beforeOffset);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString8FindLastEPKci")]
            internal static extern int FindLast(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string, int beforeOffset);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString8FindLastEc")]
            internal static extern int FindLast_1(global::System.IntPtr __instance, sbyte c);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString8FindLastEci")]
            internal static extern int FindLast_1(global::System.IntPtr __instance, sbyte c, int beforeOffset);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString13FindLastCharsERKS_i")]
            internal static extern int FindLastChars(global::System.IntPtr __instance, global::System.IntPtr @string, int beforeCharOffset);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString13FindLastCharsEPKci")]
            internal static extern int FindLastChars(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string, int beforeCharOffset);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString10IFindFirstERKS_")]
            internal static extern int IFindFirst(global::System.IntPtr __instance, global::System.IntPtr @string);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString10IFindFirstEPKc")]
            internal static extern int IFindFirst(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString10IFindFirstERKS_i")]
            internal static extern int IFindFirst(global::System.IntPtr __instance, global::System.IntPtr @string, int fromOffset);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString10IFindFirstEPKci")]
            internal static extern int IFindFirst(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string, int fromOffset);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString9IFindLastERKS_")]
            internal static extern int IFindLast(global::System.IntPtr __instance, global::System.IntPtr @string);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString9IFindLastEPKc")]
            internal static extern int IFindLast(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString9IFindLastERKS_i")]
            internal static extern int IFindLast(global::System.IntPtr __instance, global::System.IntPtr @string, int beforeOffset);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString9IFindLastEPKci")]
            internal static extern int IFindLast(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string, int beforeOffset);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString10StartsWithERKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool StartsWith(global::System.IntPtr __instance, global::System.IntPtr @string);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString10StartsWithEPKc")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool StartsWith(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString10StartsWithEPKci")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool StartsWith(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string, int length);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString11IStartsWithERKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IStartsWith(global::System.IntPtr __instance, global::System.IntPtr @string);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString11IStartsWithEPKc")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IStartsWith(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString11IStartsWithEPKci")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IStartsWith(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string, int length);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString8EndsWithERKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool EndsWith(global::System.IntPtr __instance, global::System.IntPtr @string);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString8EndsWithEPKc")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool EndsWith(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString8EndsWithEPKci")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool EndsWith(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string, int length);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString9IEndsWithERKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IEndsWith(global::System.IntPtr __instance, global::System.IntPtr @string);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString9IEndsWithEPKc")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IEndsWith(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString9IEndsWithEPKci")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IEndsWith(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string, int length);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString12ReplaceFirstEcc")]
            internal static extern global::System.IntPtr ReplaceFirst(global::System.IntPtr __instance, sbyte replaceThis, sbyte withThis);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString11ReplaceLastEcc")]
            internal static extern global::System.IntPtr ReplaceLast(global::System.IntPtr __instance, sbyte replaceThis, sbyte withThis);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString10ReplaceAllEcci")]
            internal static extern global::System.IntPtr ReplaceAll(global::System.IntPtr __instance, sbyte replaceThis, sbyte withThis, int fromOffset);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString7ReplaceEccii")]
            internal static extern global::System.IntPtr Replace(global::System.IntPtr __instance, sbyte replaceThis, sbyte withThis, int maxReplaceCount, int fromOffset);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString12ReplaceFirstEPKcS1_")]
            internal static extern global::System.IntPtr ReplaceFirst_1(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string replaceThis, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string withThis);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString11ReplaceLastEPKcS1_")]
            internal static extern global::System.IntPtr ReplaceLast_1(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string replaceThis, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string withThis);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString10ReplaceAllEPKcS1_i")]
            internal static extern global::System.IntPtr ReplaceAll_1(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string replaceThis, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string withThis, int fromOffset);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString7ReplaceEPKcS1_ii")]
            internal static extern global::System.IntPtr Replace_1(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string replaceThis, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string withThis, int maxReplaceCount, int fromOffset);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString15ReplaceAllCharsEPKcS1_i")]
            internal static extern global::System.IntPtr ReplaceAllChars(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string replaceThis, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string withThis, int fromCharOffset);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString12ReplaceCharsEPKcS1_ii")]
            internal static extern global::System.IntPtr ReplaceChars(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string replaceThis, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string withThis, int maxReplaceCount, int fromCharOffset);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString13IReplaceFirstEcc")]
            internal static extern global::System.IntPtr IReplaceFirst(global::System.IntPtr __instance, sbyte replaceThis, sbyte withThis);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString12IReplaceLastEcc")]
            internal static extern global::System.IntPtr IReplaceLast(global::System.IntPtr __instance, sbyte replaceThis, sbyte withThis);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString11IReplaceAllEcci")]
            internal static extern global::System.IntPtr IReplaceAll(global::System.IntPtr __instance, sbyte replaceThis, sbyte withThis, int fromOffset);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString8IReplaceEccii")]
            internal static extern global::System.IntPtr IReplace(global::System.IntPtr __instance, sbyte replaceThis, sbyte withThis, int maxReplaceCount, int fromOffset);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString13IReplaceFirstEPKcS1_")]
            internal static extern global::System.IntPtr IReplaceFirst_1(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string replaceThis, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string withThis);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString12IReplaceLastEPKcS1_")]
            internal static extern global::System.IntPtr IReplaceLast_1(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string replaceThis, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string withThis);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString11IReplaceAllEPKcS1_i")]
            internal static extern global::System.IntPtr IReplaceAll_1(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string replaceThis, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string withThis, int fromOffset);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString8IReplaceEPKcS1_ii")]
            internal static extern global::System.IntPtr IReplace_1(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string replaceThis, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string withThis, int maxReplaceCount, int fromOffset);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString10ReplaceSetEPKcc")]
            internal static extern global::System.IntPtr ReplaceSet(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string setOfBytes, sbyte @with);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString10ReplaceSetEPKcS1_")]
            internal static extern global::System.IntPtr ReplaceSet_1(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string setOfBytes, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @with);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString15ReplaceCharsSetEPKcS1_")]
            internal static extern global::System.IntPtr ReplaceCharsSet(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string setOfChars, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @with);

            /// <summary>
            /// Resolved from FentatoGlue and returns a raw signed byte, which ByteAt converts with
            /// Convert.ToChar.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString6ByteAtEi")]
            internal static extern sbyte ByteAt(global::System.IntPtr __instance, int index);

            /// <summary>
            /// Returns an address into the native text and writes the byte count through the int
            /// pointer.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString6CharAtEiPi")]
            internal static extern global::System.IntPtr CharAt(global::System.IntPtr __instance, int charIndex, int* bytes);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BString6CharAtEiPcPi")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool CharAt(global::System.IntPtr __instance, int charIndex, sbyte* buffer, int* bytes);

            /// <summary>
            /// Returns a raw byte pointer, which LockBuffer casts to char* for its callers.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString10LockBufferEi")]
            internal static extern sbyte* LockBuffer(global::System.IntPtr __instance, int maxLength);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString12UnlockBufferEi")]
            internal static extern global::System.IntPtr UnlockBuffer(global::System.IntPtr __instance, int length);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString9SetByteAtEic")]
            internal static extern global::System.IntPtr SetByteAt(global::System.IntPtr __instance, int pos, sbyte to);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString7ToLowerEv")]
            internal static extern global::System.IntPtr ToLower(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString7ToUpperEv")]
            internal static extern global::System.IntPtr ToUpper(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString10CapitalizeEv")]
            internal static extern global::System.IntPtr Capitalize(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString18CapitalizeEachWordEv")]
            internal static extern global::System.IntPtr CapitalizeEachWord(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString15CharacterEscapeEPKcS1_c")]
            internal static extern global::System.IntPtr CharacterEscape(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string original, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string setOfCharsToEscape, sbyte escapeWith);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString15CharacterEscapeEPKcc")]
            internal static extern global::System.IntPtr CharacterEscape(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string setOfCharsToEscape, sbyte escapeWith);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString17CharacterDeescapeEPKcc")]
            internal static extern global::System.IntPtr CharacterDeescape(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string original, sbyte escapeChar);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString17CharacterDeescapeEc")]
            internal static extern global::System.IntPtr CharacterDeescape(global::System.IntPtr __instance, sbyte escapeChar);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BString4TrimEv")]
            internal static extern global::System.IntPtr Trim(global::System.IntPtr __instance);

            /// <summary>
            /// The int operand is passed as is, and the returned address is the object the operator
            /// yields.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BStringlsEi")]
            internal static extern global::System.IntPtr OperatorLessLess(global::System.IntPtr __instance, int value);

            /// <summary>
            /// Resolved from FentatoGlue and returns a signed byte, which the indexer converts to a
            /// char.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BStringixEi")]
            internal static extern sbyte OperatorSubscript(global::System.IntPtr __instance, int index);
        }
    }
}
