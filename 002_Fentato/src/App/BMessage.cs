/*
 * Wraps a native message object in a managed class: each instance keeps the native address in
 * __Instance, and almost every public method passes that address first to a matching __Internal
 * entry point and returns its result unchanged. A wrapper either owns its native memory, allocated
 * with Marshal.AllocHGlobal and built by a native constructor, or only points at memory owned
 * elsewhere. __ownsNativeInstance records which, and Dispose reads it to decide whether to run the
 * native destructor and free the block. A map from native address to a weakly held wrapper lets
 * addresses coming back from native code, as in Previous, resolve to an existing wrapper. Wrapper
 * arguments are turned into native addresses; null is either sent as a zero pointer or rejected
 * with ArgumentNullException where native code takes a reference or a value.
 */
namespace Fentato.App
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    public unsafe partial class BMessage : IDisposable
    {
        /// <summary>
        /// True when this wrapper allocated the native memory itself, through a public constructor
        /// or the private __Internal constructor. Dispose and the finalizer pass it on as
        /// callNativeDtor, and Dispose frees the block only when it is set. Wrappers made from an
        /// existing pointer leave it false, so that memory stays with its owner.
        /// </summary>
        protected bool __ownsNativeInstance;

        private static Fentato.App.Delegates.Action___IntPtr _dtorDelegateInstance;

        /// <summary>
        /// Native address passed as the first argument to every forwarding call. Dispose sets it to
        /// Zero, and a Zero value makes any later Dispose return at once.
        /// </summary>
        public global::System.IntPtr __Instance { get; protected set; }

        /// <summary>
        /// Only a weak reference is stored, so the map does not keep the wrapper alive and a later
        /// lookup fails once it has been collected. An earlier entry for the same address is
        /// overwritten.
        /// </summary>
        internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, BMessage managed)
        {
            NativeToManagedMap[native] = new WeakReference<BMessage>(managed);
        }

        /// <summary>
        /// Succeeds only when the address is in the map and its weakly held wrapper still exists;
        /// in every other case managed is null and the result is false.
        /// </summary>
        internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out BMessage managed)
        {
            // Needed because a failed TryGetValue leaves the out variable unassigned; this
            // guarantees null on that path.
            managed = null;
            return NativeToManagedMap.TryGetValue(native, out var reference) && reference.TryGetTarget(out managed);
        }

        /// <summary>
        /// Wraps an existing native pointer without taking ownership. __ownsNativeInstance stays
        /// false, so disposing the result neither destroys nor frees the native object. A zero
        /// pointer gives null instead of an empty wrapper, and the new wrapper is not added to the
        /// map.
        /// </summary>
        internal static BMessage __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new BMessage(native.ToPointer(), skipVTables);
        }

        /// <summary>
        /// Returns a live mapped wrapper when one exists; otherwise builds a non-owning one. With
        /// saveInstance true the new wrapper is recorded, so a second call with the same address
        /// returns the same object while it lives. With false and no mapping, each call returns a
        /// fresh wrapper.
        /// </summary>
        internal static BMessage __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            if (__TryGetNativeToManagedMapping(native, out var existing))
                return existing;
            var created = __CreateInstance(native, skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, created);
            return created;
        }

        /// <summary>
        /// Never creates a wrapper: an address that is unmapped or whose wrapper was collected
        /// throws. Owning wrappers get SetupVTables(false) before they are returned; borrowed ones
        /// are returned as they are.
        /// </summary>
        internal static BMessage __GetInstance(global::System.IntPtr native)
        {
            if (!__TryGetNativeToManagedMapping(native, out var managed))
                throw new Exception("No managed instance was found");
            if (managed.__ownsNativeInstance)
                managed.SetupVTables(false);
            return managed;
        }

        /// <summary>
        /// Builds an owning wrapper around a heap copy of the given value, through the private
        /// constructor below.
        /// </summary>
        internal static BMessage __CreateInstance(__Internal native, bool skipVTables = false)
        {
            return new BMessage(native, skipVTables);
        }

        /// <summary>
        /// Allocates sizeof(__Internal) bytes and runs the native copy constructor into them from
        /// the address of the by-value parameter, so the copy outlives this call's stack frame. The
        /// caller receives the block, and Dispose later releases it with FreeHGlobal once a wrapper
        /// owns it.
        /// </summary>
        private static void* __CopyValue(__Internal native)
        {
            var copy = Marshal.AllocHGlobal(sizeof(__Internal));
            __Internal.cctor(copy, new global::System.IntPtr(&native));
            return copy.ToPointer();
        }

        /// <summary>
        /// The chained constructor runs first: it stores the copy's address and calls
        /// SetupVTables(true). Ownership is set and the map entry added only afterwards, so Dispose
        /// will destroy and free the copy.
        /// </summary>
        private BMessage(__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// Uses the pointer as given, with no copy and no ownership. A null pointer leaves
        /// __Instance at Zero, which Dispose treats as already released. With skipVTables true,
        /// SetupVTables is not called.
        /// </summary>
        protected BMessage(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new global::System.IntPtr(native);
            if (!skipVTables)
                SetupVTables(true);
        }

        /// <summary>
        /// Ownership and the map entry are set before the native constructor runs on the new block,
        /// and SetupVTables comes last. Its argument is true only when the runtime type is exactly
        /// Fentato.App.BMessage; a derived class passes false.
        /// </summary>
        public BMessage()
        {
            __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.ctor(__Instance);
            SetupVTables(GetType().FullName == "Fentato.App.BMessage");
        }

        /// <summary>
        /// Follows the same order as the parameterless constructor and forwards what to the native
        /// constructor.
        /// </summary>
        public BMessage(uint what)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.ctor(__Instance, what);
            SetupVTables(GetType().FullName == "Fentato.App.BMessage");
        }

        /// <summary>
        /// A null source throws before anything is allocated. The source address is read first,
        /// then the native copy constructor copies from it into the new block, which this wrapper
        /// owns.
        /// </summary>
        public BMessage(BMessage other)
        {
            if (other == null)
                throw new ArgumentNullException("other", "Cannot be null because it is a C++ reference (&).");
            var otherPtr = other.__Instance;
            __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.cctor(__Instance, otherPtr);
            SetupVTables(GetType().FullName == "Fentato.App.BMessage");
        }

        /// <summary>
        /// Runs only when Dispose was never called. It passes disposing as false but uses the same
        /// ownership flag, so an owned native object is still destroyed and freed here.
        /// </summary>
        ~BMessage()
        {
            Dispose(false, __ownsNativeInstance);
        }

        /// <summary>
        /// Finalization is suppressed after the release, so the finalizer does not run again for a
        /// wrapper that has already been released.
        /// </summary>
        public void Dispose()
        {
            Dispose(true, __ownsNativeInstance);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The native destructor runs before FreeHGlobal because it still needs the memory.
        /// disposing is not read in this body. Once __Instance is Zero, a repeated call returns at
        /// the first check.
        /// </summary>
        protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == global::System.IntPtr.Zero)
                return;
            // Removed first, so a lookup on this address cannot return a wrapper that is being
            // torn down.
            NativeToManagedMap.TryRemove(__Instance, out _);
            *(global::System.IntPtr*)(__Instance + 0) = __VTables.Tables[0];
            if (callNativeDtor)
                __VTables.GetMethodDelegate<Fentato.App.Delegates.Action___IntPtr>(0, 0, 0).Invoke(__Instance);
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = global::System.IntPtr.Zero;
        }

        /// <summary>
        /// This query and the others that follow pass __Instance and return the native answer
        /// unchanged; no managed state is read or changed.
        /// </summary>
        public int CountNames(uint type)
        {
            return __Internal.CountNames(__Instance, type);
        }

        public bool IsEmpty()
        {
            return __Internal.IsEmpty(__Instance);
        }

        public bool IsSystem()
        {
            return __Internal.IsSystem(__Instance);
        }

        public bool IsReply()
        {
            return __Internal.IsReply(__Instance);
        }

        public void PrintToStream()
        {
            __Internal.PrintToStream(__Instance);
        }

        /// <summary>
        /// Both names go to native code as managed strings, and the __Internal declaration controls
        /// their marshalling. The int result is the native status code.
        /// </summary>
        public int Rename(string oldEntry, string newEntry)
        {
            return __Internal.Rename(__Instance, oldEntry, newEntry);
        }

        public bool WasDelivered()
        {
            return __Internal.WasDelivered(__Instance);
        }

        public bool IsSourceWaiting()
        {
            return __Internal.IsSourceWaiting(__Instance);
        }

        public bool IsSourceRemote()
        {
            return __Internal.IsSourceRemote(__Instance);
        }

        /// <summary>
        /// Native code writes the result into a stack BMessenger.__Internal. The wrapper is built
        /// from that value, and then the temporary's native destructor runs before returning, so
        /// the stack value does not outlive this call.
        /// </summary>
        public BMessenger ReturnAddress()
        {
            var __ret = new BMessenger.__Internal();
            __Internal.ReturnAddress(new global::System.IntPtr(&__ret), __Instance);
            var result = BMessenger.__CreateInstance(__ret, false);
            BMessenger.__Internal.dtor(new global::System.IntPtr(&__ret));
            return result;
        }

        /// <summary>
        /// Passes saveInstance true, so repeated calls that yield the same native address return
        /// one wrapper object while it lives. A zero native result gives null. The wrapper does not
        /// own the native object, so disposing it frees nothing.
        /// </summary>
        public BMessage Previous()
        {
            return __GetOrCreateInstance(__Internal.Previous(__Instance), true, false);
        }

        public bool WasDropped()
        {
            return __Internal.WasDropped(__Instance);
        }

        /// <summary>
        /// A null offset is sent as a zero pointer. The point comes back by value in a stack struct
        /// and is wrapped with BPoint.__CreateInstance.
        /// </summary>
        public Fentato.Interface.BPoint DropPoint(Fentato.Interface.BPoint offset = null)
        {
            var offsetPtr = ReferenceEquals(offset, null) ? global::System.IntPtr.Zero : offset.__Instance;
            var __ret = new Fentato.Interface.BPoint.__Internal();
            __Internal.DropPoint(new global::System.IntPtr(&__ret), __Instance, offsetPtr);
            return Fentato.Interface.BPoint.__CreateInstance(__ret, false);
        }

        /// <summary>
        /// A null replyTo is sent as a zero pointer; the int result is the native status code.
        /// </summary>
        public int SendReply(uint command, BHandler replyTo = null)
        {
            var replyToPtr = replyTo == null ? global::System.IntPtr.Zero : replyTo.__Instance;
            return __Internal.SendReply(__Instance, command, replyToPtr);
        }

        /// <summary>
        /// reply and replyTo may both be null and then become zero pointers. The default timeout is
        /// long.MaxValue and is forwarded unchanged.
        /// </summary>
        public int SendReply(BMessage reply, BHandler replyTo = null, long timeout = 9223372036854775807L)
        {
            var replyPtr = reply == null ? global::System.IntPtr.Zero : reply.__Instance;
            var replyToPtr = replyTo == null ? global::System.IntPtr.Zero : replyTo.__Instance;
            return __Internal.SendReply(__Instance, replyPtr, replyToPtr, timeout);
        }

        /// <summary>
        /// Unlike the BHandler overload, a null messenger throws, because native code takes it by
        /// value. A null reply still becomes a zero pointer. This overload calls the separate
        /// SendReply_1 entry.
        /// </summary>
        public int SendReply(BMessage reply, BMessenger replyTo, long timeout = 9223372036854775807L)
        {
            var replyPtr = reply == null ? global::System.IntPtr.Zero : reply.__Instance;
            if (ReferenceEquals(replyTo, null))
                throw new ArgumentNullException("replyTo", "Cannot be null because it is passed by value.");
            var replyToPtr = replyTo.__Instance;
            return __Internal.SendReply_1(__Instance, replyPtr, replyToPtr, timeout);
        }

        /// <summary>
        /// Calls SendReply_1 because SendReply(uint, BHandler) has the same native shape: this, a
        /// uint, then a pointer. A null replyToReply becomes a zero pointer.
        /// </summary>
        public int SendReply(uint command, BMessage replyToReply)
        {
            var replyToReplyPtr = replyToReply == null ? global::System.IntPtr.Zero : replyToReply.__Instance;
            return __Internal.SendReply_1(__Instance, command, replyToReplyPtr);
        }

        /// <summary>
        /// Two timeouts, each defaulting to long.MaxValue, are forwarded in order: the send timeout
        /// first, then the reply timeout.
        /// </summary>
        public int SendReply(BMessage reply, BMessage replyToReply, long sendTimeout = 9223372036854775807L, long replyTimeout = 9223372036854775807L)
        {
            var replyPtr = reply == null ? global::System.IntPtr.Zero : reply.__Instance;
            var replyToReplyPtr = replyToReply == null ? global::System.IntPtr.Zero : replyToReply.__Instance;
            return __Internal.SendReply(__Instance, replyPtr, replyToReplyPtr, sendTimeout, replyTimeout);
        }

        public long FlattenedSize()
        {
            return __Internal.FlattenedSize(__Instance);
        }

        /// <summary>
        /// The char pointer is only reinterpreted as sbyte*; nothing is copied or converted, and
        /// size reaches native code unchanged. The caller owns the buffer.
        /// </summary>
        public int Flatten(char* buffer, long size)
        {
            var bufferPtr = (sbyte*)buffer;
            return __Internal.Flatten(__Instance, bufferPtr, size);
        }

        /// <summary>
        /// flatBuffer must point to the bytes Flatten wrote. Like Flatten's buffer, only the
        /// address is passed on, so the flattened data reaches native code whole.
        /// </summary>
        public int Unflatten(char* flatBuffer)
        {
            return __Internal.Unflatten(__Instance, (sbyte*)flatBuffer);
        }

        /// <summary>
        /// The argument is typed by interface, so its address comes from __PointerToBDataIO rather
        /// than __Instance. A null stream becomes a zero pointer.
        /// </summary>
        public int Unflatten(Fentato.Support.IBDataIO stream)
        {
            var streamPtr = stream == null ? global::System.IntPtr.Zero : stream.__PointerToBDataIO;
            return __Internal.Unflatten(__Instance, streamPtr);
        }

        /// <summary>
        /// The index and range overloads below forward their extra integers unchanged, each to the
        /// same-named entry with a longer argument list.
        /// </summary>
        public int AddSpecifier(string property)
        {
            return __Internal.AddSpecifier(__Instance, property);
        }

        public int AddSpecifier(string property, int index)
        {
            return __Internal.AddSpecifier(__Instance, property, index);
        }

        public int AddSpecifier(string property, int index, int range)
        {
            return __Internal.AddSpecifier(__Instance, property, index, range);
        }

        /// <summary>
        /// Takes a second string, so it maps to the separately named AddSpecifier_1 entry.
        /// </summary>
        public int AddSpecifier(string property, string name)
        {
            return __Internal.AddSpecifier_1(__Instance, property, name);
        }

        /// <summary>
        /// Passes the whole specifier message by address; null becomes a zero pointer.
        /// </summary>
        public int AddSpecifier(BMessage specifier)
        {
            var specifierPtr = specifier == null ? global::System.IntPtr.Zero : specifier.__Instance;
            return __Internal.AddSpecifier(__Instance, specifierPtr);
        }

        public int SetCurrentSpecifier(int index)
        {
            return __Internal.SetCurrentSpecifier(__Instance, index);
        }

        public bool HasSpecifiers()
        {
            return __Internal.HasSpecifiers(__Instance);
        }

        public int PopSpecifier()
        {
            return __Internal.PopSpecifier(__Instance);
        }

        /// <summary>
        /// The add methods that take a wrapper throw ArgumentNullException on null, because native
        /// code takes the value by reference or by value and has no null form. Only the wrapper's
        /// native address is passed.
        /// </summary>
        public int AddAlignment(string name, Fentato.Interface.BAlignment alignment)
        {
            if (ReferenceEquals(alignment, null))
                throw new ArgumentNullException("alignment", "Cannot be null because it is a C++ reference (&).");
            var alignmentPtr = alignment.__Instance;
            return __Internal.AddAlignment(__Instance, name, alignmentPtr);
        }

        public int AddRect(string name, Fentato.Interface.BRect rect)
        {
            if (ReferenceEquals(rect, null))
                throw new ArgumentNullException("rect", "Cannot be null because it is passed by value.");
            var rectPtr = rect.__Instance;
            return __Internal.AddRect(__Instance, name, rectPtr);
        }

        public int AddPoint(string name, Fentato.Interface.BPoint point)
        {
            if (ReferenceEquals(point, null))
                throw new ArgumentNullException("point", "Cannot be null because it is passed by value.");
            var pointPtr = point.__Instance;
            return __Internal.AddPoint(__Instance, name, pointPtr);
        }

        public int AddSize(string name, Fentato.Interface.BSize size)
        {
            if (ReferenceEquals(size, null))
                throw new ArgumentNullException("size", "Cannot be null because it is passed by value.");
            var sizePtr = size.__Instance;
            return __Internal.AddSize(__Instance, name, sizePtr);
        }

        /// <summary>
        /// The managed string goes through directly, while the BString overload below passes the
        /// wrapper's native address instead.
        /// </summary>
        public int AddString(string name, string @string)
        {
            return __Internal.AddString(__Instance, name, @string);
        }

        public int AddString(string name, Fentato.Support.BString @string)
        {
            if (ReferenceEquals(@string, null))
                throw new ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var stringPtr = @string.__Instance;
            return __Internal.AddString(__Instance, name, stringPtr);
        }

        public int AddStrings(string name, Fentato.Support.BStringList list)
        {
            if (ReferenceEquals(list, null))
                throw new ArgumentNullException("list", "Cannot be null because it is a C++ reference (&).");
            var listPtr = list.__Instance;
            return __Internal.AddStrings(__Instance, name, listPtr);
        }

        /// <summary>
        /// The primitive adds from here on pass the value directly and return the native status
        /// code.
        /// </summary>
        public int AddInt8(string name, sbyte value)
        {
            return __Internal.AddInt8(__Instance, name, value);
        }

        public int AddUInt8(string name, byte value)
        {
            return __Internal.AddUInt8(__Instance, name, value);
        }

        public int AddInt16(string name, short value)
        {
            return __Internal.AddInt16(__Instance, name, value);
        }

        public int AddUInt16(string name, ushort value)
        {
            return __Internal.AddUInt16(__Instance, name, value);
        }

        public int AddInt32(string name, int value)
        {
            return __Internal.AddInt32(__Instance, name, value);
        }

        public int AddUInt32(string name, uint value)
        {
            return __Internal.AddUInt32(__Instance, name, value);
        }

        public int AddInt64(string name, long value)
        {
            return __Internal.AddInt64(__Instance, name, value);
        }

        public int AddUInt64(string name, ulong value)
        {
            return __Internal.AddUInt64(__Instance, name, value);
        }

        public int AddBool(string name, bool value)
        {
            return __Internal.AddBool(__Instance, name, value);
        }

        public int AddFloat(string name, float value)
        {
            return __Internal.AddFloat(__Instance, name, value);
        }

        public int AddDouble(string name, double value)
        {
            return __Internal.AddDouble(__Instance, name, value);
        }

        /// <summary>
        /// The wrapper's native memory is read as an RgbColor.__Internal and passed by value. The
        /// message therefore receives the color as it is at the moment of the call, and later
        /// changes to value do not reach it.
        /// </summary>
        public int AddColor(string name, Fentato.Interface.RgbColor value)
        {
            if (ReferenceEquals(value, null))
                throw new ArgumentNullException("value", "Cannot be null because it is passed by value.");
            var valuePtr = value.__Instance;
            return __Internal.AddColor(__Instance, name, *(Fentato.Interface.RgbColor.__Internal*)valuePtr);
        }

        /// <summary>
        /// Only the address itself is forwarded; the memory it points to is neither read nor copied
        /// here, and it stays the caller's.
        /// </summary>
        public int AddPointer(string name, global::System.IntPtr pointer)
        {
            return __Internal.AddPointer(__Instance, name, pointer);
        }

        public int AddMessenger(string name, BMessenger messenger)
        {
            if (ReferenceEquals(messenger, null))
                throw new ArgumentNullException("messenger", "Cannot be null because it is passed by value.");
            var messengerPtr = messenger.__Instance;
            return __Internal.AddMessenger(__Instance, name, messengerPtr);
        }

        /// <summary>
        /// Unlike AddRect or AddMessenger, a null ref is not rejected. It becomes a zero pointer,
        /// and the native status reports the outcome.
        /// </summary>
        public int AddRef(string name, Fentato.Storage.EntryRef @ref)
        {
            var refPtr = ReferenceEquals(@ref, null) ? global::System.IntPtr.Zero : @ref.__Instance;
            return __Internal.AddRef(__Instance, name, refPtr);
        }

        public int AddNodeRef(string name, Fentato.Storage.NodeRef @ref)
        {
            var refPtr = ReferenceEquals(@ref, null) ? global::System.IntPtr.Zero : @ref.__Instance;
            return __Internal.AddNodeRef(__Instance, name, refPtr);
        }

        /// <summary>
        /// A null message becomes a zero pointer here, whereas Append below throws on null.
        /// </summary>
        public int AddMessage(string name, BMessage message)
        {
            var messagePtr = message == null ? global::System.IntPtr.Zero : message.__Instance;
            return __Internal.AddMessage(__Instance, name, messagePtr);
        }

        /// <summary>
        /// count defaults to 1 and is forwarded unchanged along with the flattenable's address, or
        /// a zero pointer for null.
        /// </summary>
        public int AddFlat(string name, Fentato.Support.BFlattenable @object, int count = 1)
        {
            var objectPtr = @object == null ? global::System.IntPtr.Zero : @object.__Instance;
            return __Internal.AddFlat(__Instance, name, objectPtr, count);
        }

        /// <summary>
        /// data and numBytes pass through untouched, so the caller keeps the bytes valid for the
        /// call. isFixedSize defaults to true and count to 1.
        /// </summary>
        public int AddData(string name, uint type, global::System.IntPtr data, long numBytes, bool isFixedSize = true, int count = 1)
        {
            return __Internal.AddData(__Instance, name, type, data, numBytes, isFixedSize, count);
        }

        /// <summary>
        /// Throws on null because native code takes the other message by reference.
        /// </summary>
        public int Append(BMessage message)
        {
            if (message == null)
                throw new ArgumentNullException("message", "Cannot be null because it is a C++ reference (&).");
            var messagePtr = message.__Instance;
            return __Internal.Append(__Instance, messagePtr);
        }

        /// <summary>
        /// index defaults to 0 and is forwarded unchanged.
        /// </summary>
        public int RemoveData(string name, int index = 0)
        {
            return __Internal.RemoveData(__Instance, name, index);
        }

        public int RemoveName(string name)
        {
            return __Internal.RemoveName(__Instance, name);
        }

        public int MakeEmpty()
        {
            return __Internal.MakeEmpty(__Instance);
        }

        /// <summary>
        /// Find methods give native code the address of the caller's object, the only way a value
        /// can come back besides the int status. A null wrapper becomes a zero pointer instead of
        /// throwing.
        /// </summary>
        public int FindAlignment(string name, Fentato.Interface.BAlignment alignment)
        {
            var alignmentPtr = ReferenceEquals(alignment, null) ? global::System.IntPtr.Zero : alignment.__Instance;
            return __Internal.FindAlignment(__Instance, name, alignmentPtr);
        }

        /// <summary>
        /// The index overloads forward a position among the values stored under name, while the
        /// forms without one pass no index at all.
        /// </summary>
        public int FindAlignment(string name, int index, Fentato.Interface.BAlignment alignment)
        {
            var alignmentPtr = ReferenceEquals(alignment, null) ? global::System.IntPtr.Zero : alignment.__Instance;
            return __Internal.FindAlignment(__Instance, name, index, alignmentPtr);
        }

        public int FindRect(string name, Fentato.Interface.BRect rect)
        {
            var rectPtr = ReferenceEquals(rect, null) ? global::System.IntPtr.Zero : rect.__Instance;
            return __Internal.FindRect(__Instance, name, rectPtr);
        }

        public int FindRect(string name, int index, Fentato.Interface.BRect rect)
        {
            var rectPtr = ReferenceEquals(rect, null) ? global::System.IntPtr.Zero : rect.__Instance;
            return __Internal.FindRect(__Instance, name, index, rectPtr);
        }

        public int FindPoint(string name, Fentato.Interface.BPoint point)
        {
            var pointPtr = ReferenceEquals(point, null) ? global::System.IntPtr.Zero : point.__Instance;
            return __Internal.FindPoint(__Instance, name, pointPtr);
        }

        public int FindPoint(string name, int index, Fentato.Interface.BPoint point)
        {
            var pointPtr = ReferenceEquals(point, null) ? global::System.IntPtr.Zero : point.__Instance;
            return __Internal.FindPoint(__Instance, name, index, pointPtr);
        }

        public int FindSize(string name, Fentato.Interface.BSize size)
        {
            var sizePtr = ReferenceEquals(size, null) ? global::System.IntPtr.Zero : size.__Instance;
            return __Internal.FindSize(__Instance, name, sizePtr);
        }

        public int FindSize(string name, int index, Fentato.Interface.BSize size)
        {
            var sizePtr = ReferenceEquals(size, null) ? global::System.IntPtr.Zero : size.__Instance;
            return __Internal.FindSize(__Instance, name, index, sizePtr);
        }

        /// <summary>
        /// Only the address of the caller's pointer slot is passed, reinterpreted as sbyte**.
        /// Native code can write a pointer into that slot, and nothing is copied back on the
        /// managed side.
        /// </summary>
        public int FindString(string name, char** @string)
        {
            var stringPtr = (sbyte**)@string;
            return __Internal.FindString(__Instance, name, stringPtr);
        }

        public int FindString(string name, int index, char** @string)
        {
            var stringPtr = (sbyte**)@string;
            return __Internal.FindString(__Instance, name, index, stringPtr);
        }

        /// <summary>
        /// Sent to FindString_1 to keep it apart from the char** overload, whose native argument is
        /// also a pointer.
        /// </summary>
        public int FindString(string name, Fentato.Support.BString @string)
        {
            var stringPtr = ReferenceEquals(@string, null) ? global::System.IntPtr.Zero : @string.__Instance;
            return __Internal.FindString_1(__Instance, name, stringPtr);
        }

        public int FindString(string name, int index, Fentato.Support.BString @string)
        {
            var stringPtr = ReferenceEquals(@string, null) ? global::System.IntPtr.Zero : @string.__Instance;
            return __Internal.FindString_1(__Instance, name, index, stringPtr);
        }

        public int FindStrings(string name, Fentato.Support.BStringList list)
        {
            var listPtr = ReferenceEquals(list, null) ? global::System.IntPtr.Zero : list.__Instance;
            return __Internal.FindStrings(__Instance, name, listPtr);
        }

        /// <summary>
        /// The caller supplies storage for the result, and the pointer is forwarded unchanged,
        /// including when it is null.
        /// </summary>
        public int FindInt8(string name, sbyte* value)
        {
            return __Internal.FindInt8(__Instance, name, value);
        }

        public int FindInt8(string name, int index, sbyte* value)
        {
            return __Internal.FindInt8(__Instance, name, index, value);
        }

        public int FindUInt8(string name, byte* value)
        {
            return __Internal.FindUInt8(__Instance, name, value);
        }

        public int FindUInt8(string name, int index, byte* value)
        {
            return __Internal.FindUInt8(__Instance, name, index, value);
        }

        /// <summary>
        /// Unlike AddColor, which copies the color out by value, this passes the wrapper's address
        /// as the output location; a null value becomes a zero pointer.
        /// </summary>
        public int FindColor(string name, Fentato.Interface.RgbColor value)
        {
            var valuePtr = ReferenceEquals(value, null) ? global::System.IntPtr.Zero : value.__Instance;
            return __Internal.FindColor(__Instance, name, valuePtr);
        }

        public int FindColor(string name, int index, Fentato.Interface.RgbColor value)
        {
            var valuePtr = ReferenceEquals(value, null) ? global::System.IntPtr.Zero : value.__Instance;
            return __Internal.FindColor(__Instance, name, index, valuePtr);
        }

        /// <summary>
        /// pointer is the caller's slot for the found address and is forwarded unchanged.
        /// </summary>
        public int FindPointer(string name, global::System.IntPtr* pointer)
        {
            return __Internal.FindPointer(__Instance, name, pointer);
        }

        public int FindPointer(string name, int index, global::System.IntPtr* pointer)
        {
            return __Internal.FindPointer(__Instance, name, index, pointer);
        }

        public int FindMessenger(string name, BMessenger messenger)
        {
            var messengerPtr = ReferenceEquals(messenger, null) ? global::System.IntPtr.Zero : messenger.__Instance;
            return __Internal.FindMessenger(__Instance, name, messengerPtr);
        }

        public int FindMessenger(string name, int index, BMessenger messenger)
        {
            var messengerPtr = ReferenceEquals(messenger, null) ? global::System.IntPtr.Zero : messenger.__Instance;
            return __Internal.FindMessenger(__Instance, name, index, messengerPtr);
        }

        public int FindRef(string name, Fentato.Storage.EntryRef @ref)
        {
            var refPtr = ReferenceEquals(@ref, null) ? global::System.IntPtr.Zero : @ref.__Instance;
            return __Internal.FindRef(__Instance, name, refPtr);
        }

        public int FindRef(string name, int index, Fentato.Storage.EntryRef @ref)
        {
            var refPtr = ReferenceEquals(@ref, null) ? global::System.IntPtr.Zero : @ref.__Instance;
            return __Internal.FindRef(__Instance, name, index, refPtr);
        }

        public int FindNodeRef(string name, Fentato.Storage.NodeRef @ref)
        {
            var refPtr = ReferenceEquals(@ref, null) ? global::System.IntPtr.Zero : @ref.__Instance;
            return __Internal.FindNodeRef(__Instance, name, refPtr);
        }

        public int FindNodeRef(string name, int index, Fentato.Storage.NodeRef @ref)
        {
            var refPtr = ReferenceEquals(@ref, null) ? global::System.IntPtr.Zero : @ref.__Instance;
            return __Internal.FindNodeRef(__Instance, name, index, refPtr);
        }

        /// <summary>
        /// message is the address of the caller's output message; null becomes a zero pointer.
        /// </summary>
        public int FindMessage(string name, BMessage message)
        {
            var messagePtr = message == null ? global::System.IntPtr.Zero : message.__Instance;
            return __Internal.FindMessage(__Instance, name, messagePtr);
        }

        public int FindMessage(string name, int index, BMessage message)
        {
            var messagePtr = message == null ? global::System.IntPtr.Zero : message.__Instance;
            return __Internal.FindMessage(__Instance, name, index, messagePtr);
        }

        /// <summary>
        /// The flattenable's address is the output location; null becomes a zero pointer.
        /// </summary>
        public int FindFlat(string name, Fentato.Support.BFlattenable @object)
        {
            var objectPtr = @object == null ? global::System.IntPtr.Zero : @object.__Instance;
            return __Internal.FindFlat(__Instance, name, objectPtr);
        }

        public int FindFlat(string name, int index, Fentato.Support.BFlattenable @object)
        {
            var objectPtr = @object == null ? global::System.IntPtr.Zero : @object.__Instance;
            return __Internal.FindFlat(__Instance, name, index, objectPtr);
        }

        /// <summary>
        /// The replace methods follow the same null rules as the add ones: wrappers that native
        /// code takes by reference or by value throw on null, while refs and node refs accept null
        /// as a zero pointer.
        /// </summary>
        public int ReplaceAlignment(string name, Fentato.Interface.BAlignment alignment)
        {
            if (ReferenceEquals(alignment, null))
                throw new ArgumentNullException("alignment", "Cannot be null because it is a C++ reference (&).");
            var alignmentPtr = alignment.__Instance;
            return __Internal.ReplaceAlignment(__Instance, name, alignmentPtr);
        }

        public int ReplaceAlignment(string name, int index, Fentato.Interface.BAlignment alignment)
        {
            if (ReferenceEquals(alignment, null))
                throw new ArgumentNullException("alignment", "Cannot be null because it is a C++ reference (&).");
            var alignmentPtr = alignment.__Instance;
            return __Internal.ReplaceAlignment(__Instance, name, index, alignmentPtr);
        }

        public int ReplaceRect(string name, Fentato.Interface.BRect rect)
        {
            if (ReferenceEquals(rect, null))
                throw new ArgumentNullException("rect", "Cannot be null because it is passed by value.");
            var rectPtr = rect.__Instance;
            return __Internal.ReplaceRect(__Instance, name, rectPtr);
        }

        public int ReplaceRect(string name, int index, Fentato.Interface.BRect rect)
        {
            if (ReferenceEquals(rect, null))
                throw new ArgumentNullException("rect", "Cannot be null because it is passed by value.");
            var rectPtr = rect.__Instance;
            return __Internal.ReplaceRect(__Instance, name, index, rectPtr);
        }

        public int ReplacePoint(string name, Fentato.Interface.BPoint aPoint)
        {
            if (ReferenceEquals(aPoint, null))
                throw new ArgumentNullException("aPoint", "Cannot be null because it is passed by value.");
            var pointPtr = aPoint.__Instance;
            return __Internal.ReplacePoint(__Instance, name, pointPtr);
        }

        public int ReplacePoint(string name, int index, Fentato.Interface.BPoint aPoint)
        {
            if (ReferenceEquals(aPoint, null))
                throw new ArgumentNullException("aPoint", "Cannot be null because it is passed by value.");
            var pointPtr = aPoint.__Instance;
            return __Internal.ReplacePoint(__Instance, name, index, pointPtr);
        }

        public int ReplaceSize(string name, Fentato.Interface.BSize aSize)
        {
            if (ReferenceEquals(aSize, null))
                throw new ArgumentNullException("aSize", "Cannot be null because it is passed by value.");
            var sizePtr = aSize.__Instance;
            return __Internal.ReplaceSize(__Instance, name, sizePtr);
        }

        public int ReplaceSize(string name, int index, Fentato.Interface.BSize aSize)
        {
            if (ReferenceEquals(aSize, null))
                throw new ArgumentNullException("aSize", "Cannot be null because it is passed by value.");
            var sizePtr = aSize.__Instance;
            return __Internal.ReplaceSize(__Instance, name, index, sizePtr);
        }

        /// <summary>
        /// The managed string is forwarded directly; the index overload below adds the position
        /// among values stored under name.
        /// </summary>
        public int ReplaceString(string name, string @string)
        {
            return __Internal.ReplaceString(__Instance, name, @string);
        }

        public int ReplaceString(string name, int index, string @string)
        {
            return __Internal.ReplaceString(__Instance, name, index, @string);
        }

        public int ReplaceString(string name, Fentato.Support.BString @string)
        {
            if (ReferenceEquals(@string, null))
                throw new ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var stringPtr = @string.__Instance;
            return __Internal.ReplaceString(__Instance, name, stringPtr);
        }

        public int ReplaceString(string name, int index, Fentato.Support.BString @string)
        {
            if (ReferenceEquals(@string, null))
                throw new ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var stringPtr = @string.__Instance;
            return __Internal.ReplaceString(__Instance, name, index, stringPtr);
        }

        /// <summary>
        /// The primitive replaces pass the value, and the index when given, directly and return the
        /// native status.
        /// </summary>
        public int ReplaceInt8(string name, sbyte value)
        {
            return __Internal.ReplaceInt8(__Instance, name, value);
        }

        public int ReplaceInt8(string name, int index, sbyte value)
        {
            return __Internal.ReplaceInt8(__Instance, name, index, value);
        }

        public int ReplaceUInt8(string name, byte value)
        {
            return __Internal.ReplaceUInt8(__Instance, name, value);
        }

        public int ReplaceUInt8(string name, int index, byte value)
        {
            return __Internal.ReplaceUInt8(__Instance, name, index, value);
        }

        public int ReplaceInt16(string name, short value)
        {
            return __Internal.ReplaceInt16(__Instance, name, value);
        }

        public int ReplaceInt16(string name, int index, short value)
        {
            return __Internal.ReplaceInt16(__Instance, name, index, value);
        }

        public int ReplaceUInt16(string name, ushort value)
        {
            return __Internal.ReplaceUInt16(__Instance, name, value);
        }

        public int ReplaceUInt16(string name, int index, ushort value)
        {
            return __Internal.ReplaceUInt16(__Instance, name, index, value);
        }

        public int ReplaceInt32(string name, int value)
        {
            return __Internal.ReplaceInt32(__Instance, name, value);
        }

        public int ReplaceInt32(string name, int index, int value)
        {
            return __Internal.ReplaceInt32(__Instance, name, index, value);
        }

        public int ReplaceUInt32(string name, uint value)
        {
            return __Internal.ReplaceUInt32(__Instance, name, value);
        }

        public int ReplaceUInt32(string name, int index, uint value)
        {
            return __Internal.ReplaceUInt32(__Instance, name, index, value);
        }

        public int ReplaceInt64(string name, long value)
        {
            return __Internal.ReplaceInt64(__Instance, name, value);
        }

        public int ReplaceInt64(string name, int index, long value)
        {
            return __Internal.ReplaceInt64(__Instance, name, index, value);
        }

        public int ReplaceUInt64(string name, ulong value)
        {
            return __Internal.ReplaceUInt64(__Instance, name, value);
        }

        public int ReplaceUInt64(string name, int index, ulong value)
        {
            return __Internal.ReplaceUInt64(__Instance, name, index, value);
        }

        public int ReplaceBool(string name, bool aBoolean)
        {
            return __Internal.ReplaceBool(__Instance, name, aBoolean);
        }

        public int ReplaceBool(string name, int index, bool value)
        {
            return __Internal.ReplaceBool(__Instance, name, index, value);
        }

        public int ReplaceFloat(string name, float value)
        {
            return __Internal.ReplaceFloat(__Instance, name, value);
        }

        public int ReplaceFloat(string name, int index, float value)
        {
            return __Internal.ReplaceFloat(__Instance, name, index, value);
        }

        public int ReplaceDouble(string name, double value)
        {
            return __Internal.ReplaceDouble(__Instance, name, value);
        }

        public int ReplaceDouble(string name, int index, double value)
        {
            return __Internal.ReplaceDouble(__Instance, name, index, value);
        }

        /// <summary>
        /// Makes the same by-value copy as AddColor, read from the wrapper's native memory at the
        /// time of the call.
        /// </summary>
        public int ReplaceColor(string name, Fentato.Interface.RgbColor value)
        {
            if (ReferenceEquals(value, null))
                throw new ArgumentNullException("value", "Cannot be null because it is passed by value.");
            var valuePtr = value.__Instance;
            return __Internal.ReplaceColor(__Instance, name, *(Fentato.Interface.RgbColor.__Internal*)valuePtr);
        }

        public int ReplaceColor(string name, int index, Fentato.Interface.RgbColor value)
        {
            if (ReferenceEquals(value, null))
                throw new ArgumentNullException("value", "Cannot be null because it is passed by value.");
            var valuePtr = value.__Instance;
            return __Internal.ReplaceColor(__Instance, name, index, *(Fentato.Interface.RgbColor.__Internal*)valuePtr);
        }

        /// <summary>
        /// Forwards the given address as the new value; the memory it points to is neither read nor
        /// copied.
        /// </summary>
        public int ReplacePointer(string name, global::System.IntPtr pointer)
        {
            return __Internal.ReplacePointer(__Instance, name, pointer);
        }

        public int ReplacePointer(string name, int index, global::System.IntPtr pointer)
        {
            return __Internal.ReplacePointer(__Instance, name, index, pointer);
        }

        public int ReplaceMessenger(string name, BMessenger messenger)
        {
            if (ReferenceEquals(messenger, null))
                throw new ArgumentNullException("messenger", "Cannot be null because it is passed by value.");
            var messengerPtr = messenger.__Instance;
            return __Internal.ReplaceMessenger(__Instance, name, messengerPtr);
        }

        public int ReplaceMessenger(string name, int index, BMessenger messenger)
        {
            if (ReferenceEquals(messenger, null))
                throw new ArgumentNullException("messenger", "Cannot be null because it is passed by value.");
            var messengerPtr = messenger.__Instance;
            return __Internal.ReplaceMessenger(__Instance, name, index, messengerPtr);
        }

        /// <summary>
        /// A null ref is forwarded as a zero pointer rather than rejected.
        /// </summary>
        public int ReplaceRef(string name, Fentato.Storage.EntryRef @ref)
        {
            var refPtr = ReferenceEquals(@ref, null) ? global::System.IntPtr.Zero : @ref.__Instance;
            return __Internal.ReplaceRef(__Instance, name, refPtr);
        }

        public int ReplaceRef(string name, int index, Fentato.Storage.EntryRef @ref)
        {
            var refPtr = ReferenceEquals(@ref, null) ? global::System.IntPtr.Zero : @ref.__Instance;
            return __Internal.ReplaceRef(__Instance, name, index, refPtr);
        }

        /// <summary>
        /// As with ReplaceRef, null becomes a zero pointer; the index overload below also forwards
        /// the position.
        /// </summary>
        public int ReplaceNodeRef(string name, Fentato.Storage.NodeRef @ref)
        {
            var refPtr = ReferenceEquals(@ref, null) ? global::System.IntPtr.Zero : @ref.__Instance;
            return __Internal.ReplaceNodeRef(__Instance, name, refPtr);
        }

        public int ReplaceNodeRef(string name, int index, Fentato.Storage.NodeRef @ref)
        {
            var refPtr = ReferenceEquals(@ref, null) ? global::System.IntPtr.Zero : @ref.__Instance;
            return __Internal.ReplaceNodeRef(__Instance, name, index, refPtr);
        }
    }
}
