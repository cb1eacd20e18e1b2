/*
 * Wraps a native menu item from the "be" library so managed code can create, query and subclass
 * it. Each wrapper holds a 160-byte native block at __Instance, either allocated and owned by
 * itself or borrowed, and a shared map links native addresses back to wrappers. Non-virtual
 * members call exported functions through P/Invoke, and managed virtual members call through
 * delegates taken from the saved native vtable. VTableLoader builds patched vtable copies once,
 * filled with pointers to static hooks that find the wrapper and call its virtual method, which is
 * how native code reaches managed overrides. The constructors record the mapping, run the native
 * constructor and then install vtables, in that order, and Dispose puts the saved vtable back
 * before destroying.
 */
#pragma warning disable CS1591

using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using CppSharp.Runtime;

namespace Fentato
{
    namespace Interface
    {
        public unsafe partial class BMenuItem : global::Fentato.Support.BArchivable, global::Fentato.App.IBInvoker, IDisposable
        {
            /// <summary>
            /// Wraps an existing native address in a new managed object without consulting or
            /// updating the native-to-managed map, so two calls with the same address yield two
            /// distinct wrappers.
            /// </summary>
            internal static new BMenuItem __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                // A null native pointer maps to a null wrapper rather than to a wrapper around
                // address zero.
                if (native == global::System.IntPtr.Zero)
                    return null;
                // The protected constructor is used, so no native constructor runs here; the
                // native object must already be built at that address.
                return new BMenuItem(native.ToPointer(), skipVTables);
            }

            /// <summary>
            /// Returns the wrapper already registered for this address if there is one, otherwise
            /// builds a new one; with saveInstance true the new wrapper is registered so later
            /// lookups for the same address return it.
            /// </summary>
            internal static new BMenuItem __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;

                // The lookup is done through the BArchivable map, so a wrapper registered under
                // any type in that hierarchy is found and then cast; a wrapper of an unrelated
                // type would make the cast throw.
                if (global::Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out global::Fentato.Support.BArchivable result))
                    return (BMenuItem) result;

                var managed = (BMenuItem) __CreateInstance(native, skipVTables);
                // Without saveInstance the new wrapper stays unregistered, and a later call for
                // the same address creates yet another wrapper.
                if (saveInstance)
                    global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(native, managed);

                return managed;
            }

            /// <summary>
            /// Used by the vtable hooks to turn the native this pointer that native code passes in
            /// back into its managed wrapper.
            /// </summary>
            internal static new BMenuItem __GetInstance(global::System.IntPtr native)
            {
                // Native code can only call a hook for an object whose vtable was patched, and
                // patching happens only after the mapping is recorded, so a missing entry means
                // the address has no live wrapper.
                if (!global::Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out global::Fentato.Support.BArchivable result))
                    throw new global::System.Exception("No managed instance was found");

                var managed = (BMenuItem) result;
                // An owning wrapper has its vtables set up again here; SetupVTables acts only
                // while the cached tables are transient, so for an already set-up object this
                // leaves the instance unchanged.
                if (managed.__ownsNativeInstance)
                    managed.SetupVTables();
                return managed;
            }

            [StructLayout(LayoutKind.Sequential, Size = 160)]
            public partial struct __Internal
            {
                /// <summary>
                /// Native layout of the object, field by field; the order and the total Size of 160
                /// must match the native class because the code reads fields and vtable pointers at
                /// fixed offsets. On a 64-bit process this pointer (8 bytes), fArchivingToken (4)
                /// and _reserved (4) occupy bytes 0 to 15.
                /// </summary>
                internal global::System.IntPtr vptr_BArchivable;

                internal int fArchivingToken;

                internal uint _reserved;

                /// <summary>
                /// Second vtable pointer, for the BInvoker part; with the 16 bytes before it on a
                /// 64-bit process it starts at offset 16, which is why every BInvoker call below
                /// passes __Instance + 16.
                /// </summary>
                internal global::System.IntPtr vptr_BInvoker;

                internal global::System.IntPtr fMessage;

                /// <summary>
                /// Embedded by value, so its full native size counts toward the 160 bytes rather
                /// than a pointer's size.
                /// </summary>
                internal global::Fentato.App.BMessenger.__Internal fMessenger;

                internal global::System.IntPtr fReplyTo;

                internal long fTimeout;

                internal uint fNotifyKind;

                /// <summary>
                /// Padding kept only so later fields land at their native offsets.
                /// </summary>
                internal fixed uint _reserved1[1];

                internal global::System.IntPtr fLabel;

                internal global::System.IntPtr fSubmenu;

                internal global::System.IntPtr fWindow;

                internal global::System.IntPtr fSuper;

                /// <summary>
                /// Embedded rectangle value, not a pointer.
                /// </summary>
                internal global::Fentato.Interface.BRect.__Internal fBounds;

                internal uint fModifiers;

                internal float fCachedWidth;

                internal short fTriggerIndex;

                internal sbyte fUserTrigger;

                internal sbyte fShortcutChar;

                internal byte fMark;

                internal byte fEnabled;

                internal byte fSelected;

                internal uint fTrigger;

                /// <summary>
                /// Trailing padding that brings the struct up to the declared 160 bytes together
                /// with the fields before it.
                /// </summary>
                internal fixed uint _reserved2[3];

                /// <summary>
                /// Native constructor that builds the object in place at __instance; the label
                /// string is marshalled as UTF-8 and the shortcut is passed as a single signed
                /// byte.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BMenuItemC2EPKcP8BMessagecj")]
                internal static extern void ctor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string label, global::System.IntPtr message, sbyte shortcut, uint modifiers);

                /// <summary>
                /// Constructor overload taking a native menu pointer and a message pointer; either
                /// may be zero.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BMenuItemC2EP5BMenuP8BMessage")]
                internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr menu, global::System.IntPtr message);

                /// <summary>
                /// Constructor overload that builds the item from a native message pointer.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BMenuItemC2EP8BMessage")]
                internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr data);

                /// <summary>
                /// Static native factory; returns a pointer to a new native object, or zero, which
                /// callers wrap without owning it here.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BMenuItem11InstantiateEP8BMessage")]
                internal static extern global::System.IntPtr Instantiate(global::System.IntPtr archive);

                /// <summary>
                /// Returns a pointer to a native UTF-8 string, which Label() converts into a
                /// managed string.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BMenuItem5LabelEv")]
                internal static extern global::System.IntPtr Label(global::System.IntPtr __instance);

                /// <summary>
                /// The I1 return marshalling reads the native result as a single byte, matching a
                /// one-byte C++ bool rather than the default four-byte Windows BOOL.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BMenuItem9IsEnabledEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                        internal static extern bool IsEnabled(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BMenuItem8IsMarkedEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                        internal static extern bool IsMarked(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BMenuItem7TriggerEv")]
                internal static extern sbyte Trigger(global::System.IntPtr __instance);

                /// <summary>
                /// The second argument is an out pointer: native code writes the modifier bits into
                /// the uint it points to.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BMenuItem8ShortcutEPj")]
                internal static extern sbyte Shortcut(global::System.IntPtr __instance, uint* _modifiers);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BMenuItem7SubmenuEv")]
                internal static extern global::System.IntPtr Submenu(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BMenuItem4MenuEv")]
                internal static extern global::System.IntPtr Menu(global::System.IntPtr __instance);

                /// <summary>
                /// The result rectangle is written by native code into the buffer given as the
                /// first argument, which the caller supplies on the stack.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BMenuItem5FrameEv")]
                internal static extern void Frame(global::System.IntPtr @return, global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BMenuItem10IsSelectedEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                        internal static extern bool IsSelected(global::System.IntPtr __instance);

                /// <summary>
                /// Same return-through-buffer pattern as Frame, for a point.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BMenuItem15ContentLocationEv")]
                internal static extern void ContentLocation(global::System.IntPtr @return, global::System.IntPtr __instance);

                /// <summary>
                /// All functions from here to the end of this struct are BInvoker members, so their
                /// this pointer must be the BInvoker subobject at __Instance + 16, not __Instance
                /// itself.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK8BInvoker7MessageEv")]
                internal static extern global::System.IntPtr Message(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK8BInvoker7CommandEv")]
                internal static extern uint Command(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK8BInvoker13IsTargetLocalEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                        internal static extern bool IsTargetLocal(global::System.IntPtr __instance);

                /// <summary>
                /// The second argument is a pointer to a looper pointer that native code may write
                /// through.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK8BInvoker6TargetEPP7BLooper")]
                internal static extern global::System.IntPtr Target(global::System.IntPtr __instance, global::System.IntPtr _looper);

                /// <summary>
                /// Writes a messenger value into the caller's buffer; the caller must destroy that
                /// buffer afterwards.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK8BInvoker9MessengerEv")]
                internal static extern void Messenger(global::System.IntPtr @return, global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK8BInvoker15HandlerForReplyEv")]
                internal static extern global::System.IntPtr HandlerForReply(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN8BInvoker12InvokeNotifyEP8BMessagej")]
                internal static extern int InvokeNotify(global::System.IntPtr __instance, global::System.IntPtr message, uint kind);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN8BInvoker10SetTimeoutEl")]
                internal static extern int SetTimeout(global::System.IntPtr __instance, long timeout);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK8BInvoker7TimeoutEv")]
                internal static extern long Timeout(global::System.IntPtr __instance);

                /// <summary>
                /// Native code writes a flag through the bool pointer in addition to returning the
                /// kind.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN8BInvoker10InvokeKindEPb")]
                internal static extern uint InvokeKind(global::System.IntPtr __instance, bool* _notify);

                /// <summary>
                /// BeginInvokeNotify and EndInvokeNotify are meant to bracket a notification, so a
                /// protected caller that calls one should also call the other.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN8BInvoker17BeginInvokeNotifyEj")]
                internal static extern void BeginInvokeNotify(global::System.IntPtr __instance, uint kind);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN8BInvoker15EndInvokeNotifyEv")]
                internal static extern void EndInvokeNotify(global::System.IntPtr __instance);
            }

            /// <summary>
            /// The chained call with a null pointer returns early in the protected constructor,
            /// leaving this body to allocate the 160-byte block, mark it as owned and register it
            /// before the native constructor runs, so that any virtual call made during native
            /// construction can find this wrapper.
            /// </summary>
            public BMenuItem(string label, global::Fentato.App.BMessage message, char shortcut = '\0', uint modifiers = 0) : this((void*) null)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BMenuItem.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                var __message = message is null ? global::System.IntPtr.Zero : message.__Instance;
                // Convert.ToSByte throws OverflowException for chars above 127: 'Q' (81) passes,
                // while 'é' (233) throws before any native call, though the block is already
                // allocated and registered by then.
                var __arg1 = global::System.Convert.ToSByte(shortcut);
                global::Fentato.Interface.BMenuItem.__Internal.ctor((__Instance), label, __message, __arg1, modifiers);
                // The argument is true only when the runtime type is exactly BMenuItem, so only
                // the destructor slots are hooked; a subclass gets the full managed table, so its
                // overrides are reached when native code calls those virtual methods.
                SetupVTables(GetType().FullName == "Fentato.Interface.BMenuItem");
            }

            /// <summary>
            /// Same sequence as the label constructor; a null menu or message becomes a zero
            /// pointer for the native constructor.
            /// </summary>
            public BMenuItem(global::Fentato.Interface.BMenu menu, global::Fentato.App.BMessage message = default(global::Fentato.App.BMessage)) : this((void*) null)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BMenuItem.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                var __arg0 = menu is null ? global::System.IntPtr.Zero : menu.__Instance;
                var __message = message is null ? global::System.IntPtr.Zero : message.__Instance;
                global::Fentato.Interface.BMenuItem.__Internal.ctor((__Instance), __arg0, __message);
                SetupVTables(GetType().FullName == "Fentato.Interface.BMenuItem");
            }

            /// <summary>
            /// Builds the item from a message; a null message is passed on as a zero pointer.
            /// </summary>
            public BMenuItem(global::Fentato.App.BMessage data) : this((void*) null)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BMenuItem.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                var __arg0 = data is null ? global::System.IntPtr.Zero : data.__Instance;
                global::Fentato.Interface.BMenuItem.__Internal.ctor((__Instance), __arg0);
                SetupVTables(GetType().FullName == "Fentato.Interface.BMenuItem");
            }

            /// <summary>
            /// Wraps an address that already holds a constructed native object and does not
            /// allocate memory or take ownership; a null pointer skips vtable setup entirely, which
            /// the public constructors rely on before they allocate.
            /// </summary>
            protected BMenuItem(void* native, bool skipVTables = false)
                : base(native, skipVTables)
            {
                if (native == null)
                    return;
                // Borrowed instances get the destructor-only table, so native deletion of the
                // object still reaches the managed dispose path.
                if (!skipVTables)
                    SetupVTables(true);
            }

            /// <summary>
            /// Allocates a fresh 160-byte unmanaged block and copies the struct into it byte for
            /// byte; no native copy constructor runs, and the caller must free the block.
            /// </summary>
            private static void* __CopyValue(BMenuItem.__Internal native)
            {
                var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BMenuItem.__Internal));
                *(global::Fentato.Interface.BMenuItem.__Internal*) ret = native;
                return ret.ToPointer();
            }

            /// <summary>
            /// The struct is copied into new memory that this wrapper owns and frees on Dispose,
            /// and the wrapper is registered for that new address.
            /// </summary>
            private BMenuItem(global::Fentato.Interface.BMenuItem.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            /// <summary>
            /// Finalizer path: the native destructor runs only when this wrapper owns the native
            /// block, and disposing is false because other managed objects may already be
            /// finalized.
            /// </summary>
            ~BMenuItem()
            {
                Dispose(false, __ownsNativeInstance);
            }

            /// <summary>
            /// Safe to call twice, because the first call zeroes __Instance and the second returns
            /// at the guard.
            /// </summary>
            protected internal override void Dispose(bool disposing, bool callNativeDtor)
            {
                if (__Instance == IntPtr.Zero)
                    return;
                // Unregisters first so that any hook fired during native destruction cannot map
                // this address back to a wrapper that is being torn down.
                NativeToManagedMap.TryRemove(__Instance, out _);
                ((__Internal*) __Instance)->vptr_BArchivable = __VTables.Tables[0];
                if (callNativeDtor)
                    __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr>(0, 0, 0)(__Instance);
                // A borrowed block is left alone here; its memory belongs to whoever allocated it.
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                __Instance = IntPtr.Zero;
            }

            /// <summary>
            /// Value-based factory: copies the struct into owned memory through the private
            /// constructor.
            /// </summary>
            internal static BMenuItem __CreateInstance(global::Fentato.Interface.BMenuItem.__Internal native, bool skipVTables = false)
            {
                return new global::Fentato.Interface.BMenuItem(native, skipVTables);
            }

            /// <summary>
            /// Only forwards to the base Archive, which exists so the Archive hook has a
            /// BMenuItem-level target.
            /// </summary>
            public override int Archive(global::Fentato.App.BMessage archive, bool deep = true)
            {
                return base.Archive(archive, deep);
            }

            /// <summary>
            /// Calls slot 7 of the saved native table, not of the patched one, so this runs the
            /// native implementation; a subclass override calling base.SetLabel therefore reaches
            /// native code without looping back through the hook.
            /// </summary>
            public virtual void SetLabel(string name)
            {
                __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_string8>(0, 7, 0)(__Instance, name);
            }

            /// <summary>
            /// Native implementation through slot 8 of the saved table.
            /// </summary>
            public virtual void SetEnabled(bool enable)
            {
                __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_bool>(0, 8, 0)(__Instance, enable);
            }

            /// <summary>
            /// Native implementation through slot 9 of the saved table.
            /// </summary>
            public virtual void SetMarked(bool mark)
            {
                __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_bool>(0, 9, 0)(__Instance, mark);
            }

            /// <summary>
            /// The char must fit in a signed byte; values above 127 make Convert.ToSByte throw
            /// before the native call.
            /// </summary>
            public virtual void SetTrigger(char trigger)
            {
                var __arg0 = global::System.Convert.ToSByte(trigger);
                __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_sbyte>(0, 10, 0)(__Instance, __arg0);
            }

            /// <summary>
            /// Native implementation through slot 11; the shortcut char has the same 0 to 127 limit
            /// as SetTrigger.
            /// </summary>
            public virtual void SetShortcut(char shortcut, uint modifiers)
            {
                var __arg0 = global::System.Convert.ToSByte(shortcut);
                __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_sbyte_uint>(0, 11, 0)(__Instance, __arg0, modifiers);
            }

            /// <summary>
            /// The native pointer is decoded as UTF-8 into a new managed string, so later label
            /// changes on the native side do not affect the returned value.
            /// </summary>
            public string Label()
            {
                var __ret = __Internal.Label(__Instance);
                var __retMarshalling = CppSharp.Runtime.MarshalUtil.GetString(System.Text.Encoding.UTF8, __ret);
                return __retMarshalling;
            }

            public bool IsEnabled()
            {
                var __ret = __Internal.IsEnabled(__Instance);
                return __ret;
            }

            public bool IsMarked()
            {
                var __ret = __Internal.IsMarked(__Instance);
                return __ret;
            }

            /// <summary>
            /// Convert.ToChar throws OverflowException for a negative sbyte, so a native trigger
            /// byte of 0x80 or higher cannot be returned.
            /// </summary>
            public char Trigger()
            {
                var __ret = __Internal.Trigger(__Instance);
                return global::System.Convert.ToChar(__ret);
            }

            /// <summary>
            /// The menu wrapper is registered on creation, so repeated calls for the same native
            /// submenu return the same managed object; a zero pointer gives null.
            /// </summary>
            public global::Fentato.Interface.BMenu Submenu()
            {
                var __ret = __Internal.Submenu(__Instance);
                return global::Fentato.Interface.BMenu.__GetOrCreateInstance(__ret, true, false);
            }

            /// <summary>
            /// Same lookup as Submenu for the menu holding this item; null when the native call
            /// returns zero.
            /// </summary>
            public global::Fentato.Interface.BMenu Menu()
            {
                var __ret = __Internal.Menu(__Instance);
                return global::Fentato.Interface.BMenu.__GetOrCreateInstance(__ret, true, false);
            }

            /// <summary>
            /// The rectangle is filled into a stack struct by native code and then wrapped through
            /// the rectangle's value factory.
            /// </summary>
            public global::Fentato.Interface.BRect Frame()
            {
                var __ret = new global::Fentato.Interface.BRect.__Internal();
                __Internal.Frame(new IntPtr(&__ret), __Instance);
                var __retMarshalling = global::Fentato.Interface.BRect.__CreateInstance(__ret, false);
                return __retMarshalling;
            }

            /// <summary>
            /// Both floats are pinned so native code can write the size straight into the caller's
            /// variables; the values passed in are visible to native code as well.
            /// </summary>
            protected virtual void GetContentSize(ref float _width, ref float _height)
            {
                fixed (float* __width = &_width, __height = &_height)
                {
                    // Slot 12 of the saved table, so this is the native implementation.
                    __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_floatPtr_floatPtr>(0, 12, 0)(__Instance, __width, __height);
                }
            }

            /// <summary>
            /// The char pointer is reinterpreted as a byte pointer with no conversion, so native
            /// code reads and writes the buffer one byte per character position of a C string, not
            /// as UTF-16.
            /// </summary>
            protected virtual void TruncateLabel(float maxWidth, char* newLabel)
            {
                var __arg1 = (sbyte*) newLabel;
                __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_float_sbytePtr>(0, 13, 0)(__Instance, maxWidth, __arg1);
            }

            /// <summary>
            /// Slots 14, 15 and 16 below call the native drawing implementations from the saved
            /// table.
            /// </summary>
            protected virtual void DrawContent()
            {
                __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr>(0, 14, 0)(__Instance);
            }

            protected virtual void Draw()
            {
                __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr>(0, 15, 0)(__Instance);
            }

            protected virtual void Highlight(bool highlight)
            {
                __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_bool>(0, 16, 0)(__Instance, highlight);
            }

            /// <summary>
            /// Non-virtual query, called straight through P/Invoke without vtables.
            /// </summary>
            protected bool IsSelected()
            {
                var __ret = __Internal.IsSelected(__Instance);
                return __ret;
            }

            /// <summary>
            /// Same stack-buffer pattern as Frame, wrapped as a point.
            /// </summary>
            protected global::Fentato.Interface.BPoint ContentLocation()
            {
                var __ret = new global::Fentato.Interface.BPoint.__Internal();
                __Internal.ContentLocation(new IntPtr(&__ret), __Instance);
                var __retMarshalling = global::Fentato.Interface.BPoint.__CreateInstance(__ret, false);
                return __retMarshalling;
            }

            /// <summary>
            /// Slot 21 of the saved table; VTableLoader points both slot 21 and slot 30 of the
            /// patched table at the same Invoke hook.
            /// </summary>
            public virtual int Invoke(global::Fentato.App.BMessage message = default(global::Fentato.App.BMessage))
            {
                var __arg0 = message is null ? global::System.IntPtr.Zero : message.__Instance;
                var __ret = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr>(0, 21, 0)(__Instance, __arg0);
                return __ret;
            }

            /// <summary>
            /// Converting a menu creates a brand-new native item with that menu and no message, not
            /// a lookup of an existing item.
            /// </summary>
            public static implicit operator BMenuItem(global::Fentato.Interface.BMenu menu)
            {
                return new BMenuItem(menu, (global::Fentato.App.BMessage) null);
            }

            /// <summary>
            /// Converting a message likewise constructs a new native item from it.
            /// </summary>
            public static implicit operator BMenuItem(global::Fentato.App.BMessage data)
            {
                return new BMenuItem(data);
            }

            /// <summary>
            /// Discards the modifier bits; use the ref overload to receive them.
            /// </summary>
            public char Shortcut()
            {
                uint _modifiers = 0;
                return Shortcut(ref _modifiers);
            }

            /// <summary>
            /// The caller's variable is pinned and native code writes the modifiers into it; a
            /// negative shortcut byte makes Convert.ToChar throw.
            /// </summary>
            public char Shortcut(ref uint _modifiers)
            {
                fixed (uint* __modifiers = &_modifiers)
                {
                    var __ret = __Internal.Shortcut((__Instance), __modifiers);
                    return global::System.Convert.ToChar(__ret);
                }
            }

            public virtual int SetMessage(global::Fentato.App.BMessage message)
            {
                var __arg0 = message is null ? global::System.IntPtr.Zero : message.__Instance;
                // Reads the BInvoker vtable pointer stored at __Instance + 16 and calls its slot 2
                // with the subobject address as this; that pointer is never replaced by the
                // loader, so this always dispatches to native code.
                var __ret = Marshal.GetDelegateForFunctionPointer<global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr>((*(global::System.IntPtr**) (__Instance + 16))[2])((__Instance + 16), __arg0);
                return __ret;
            }

            public global::Fentato.App.BMessage Message()
            {
                // The message wrapper is registered so repeated calls return the same managed
                // object; zero gives null.
                var __ret = global::Fentato.App.BMessage.__GetOrCreateInstance(__Internal.Message((__Instance + 16)), true, false);
                return __ret;
            }

            public uint Command()
            {
                var __ret = __Internal.Command((__Instance + 16));
                return __ret;
            }

            public virtual int SetTarget(global::Fentato.App.BHandler handler, global::Fentato.App.BLooper looper = default(global::Fentato.App.BLooper))
            {
                var __arg0 = handler is null ? global::System.IntPtr.Zero : handler.__Instance;
                var __arg1 = looper is null ? global::System.IntPtr.Zero : looper.__Instance;
                // Slot 3 of the BInvoker vtable at offset 16; null handler or looper become zero
                // pointers.
                var __ret = Marshal.GetDelegateForFunctionPointer<global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr___IntPtr>((*(global::System.IntPtr**) (__Instance + 16))[3])((__Instance + 16), __arg0, __arg1);
                return __ret;
            }

            public virtual int SetTarget(global::Fentato.App.BMessenger messenger)
            {
                // The native method takes the messenger by value, so a null reference has no
                // native object to copy from and is rejected before any native call.
                if (ReferenceEquals(messenger, null))
                    throw new global::System.ArgumentNullException("messenger", "Cannot be null because it is passed by value.");
                var __arg0 = messenger.__Instance;
                // Slot 4 of the BInvoker vtable, with the messenger passed as its native address.
                var __ret = Marshal.GetDelegateForFunctionPointer<global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr>((*(global::System.IntPtr**) (__Instance + 16))[4])((__Instance + 16), __arg0);
                return __ret;
            }

            public bool IsTargetLocal()
            {
                var __ret = __Internal.IsTargetLocal((__Instance + 16));
                return __ret;
            }

            public global::Fentato.App.BHandler Target(global::Fentato.App.BLooper _looper = default(global::Fentato.App.BLooper))
            {
                var __arg0 = _looper is null ? global::System.IntPtr.Zero : _looper.__Instance;
                // The address of the local __arg0 is passed as the looper out pointer, so native
                // code receives the caller's looper as the starting value; whatever it writes
                // there is not read back into _looper.
                var __ret = global::Fentato.App.BHandler.__GetOrCreateInstance(__Internal.Target((__Instance + 16), new IntPtr(&__arg0)), true, false);
                return __ret;
            }

            public global::Fentato.App.BMessenger Messenger()
            {
                var __ret = new global::Fentato.App.BMessenger.__Internal();
                // Native code fills the stack struct, which is then wrapped through BMessenger's
                // value factory.
                __Internal.Messenger(new IntPtr(&__ret), (__Instance + 16));
                var __retMarshalling = global::Fentato.App.BMessenger.__CreateInstance(__ret, false);
                // The stack struct's native destructor runs before the method returns, because
                // that storage ends with this call.
                global::Fentato.App.BMessenger.__Internal.dtor(new IntPtr(&__ret));
                return __retMarshalling;
            }

            public virtual int SetHandlerForReply(global::Fentato.App.BHandler handler)
            {
                var __arg0 = handler is null ? global::System.IntPtr.Zero : handler.__Instance;
                // Slot 5 of the BInvoker vtable at offset 16.
                var __ret = Marshal.GetDelegateForFunctionPointer<global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr>((*(global::System.IntPtr**) (__Instance + 16))[5])((__Instance + 16), __arg0);
                return __ret;
            }

            public global::Fentato.App.BHandler HandlerForReply()
            {
                var __ret = global::Fentato.App.BHandler.__GetOrCreateInstance(__Internal.HandlerForReply((__Instance + 16)), true, false);
                return __ret;
            }

            /// <summary>
            /// The default kind value is passed to native code unchanged; a null message becomes a
            /// zero pointer.
            /// </summary>
            public int InvokeNotify(global::Fentato.App.BMessage message, uint kind = 1128879691)
            {
                var __arg0 = message is null ? global::System.IntPtr.Zero : message.__Instance;
                var __ret = __Internal.InvokeNotify((__Instance + 16), __arg0, kind);
                return __ret;
            }

            /// <summary>
            /// Returns the native status code unchanged; no exception is raised for a failing code.
            /// </summary>
            public int SetTimeout(long timeout)
            {
                var __ret = __Internal.SetTimeout((__Instance + 16), timeout);
                return __ret;
            }

            public long Timeout()
            {
                var __ret = __Internal.Timeout((__Instance + 16));
                return __ret;
            }

            protected void BeginInvokeNotify(uint kind = 1128879691)
            {
                __Internal.BeginInvokeNotify((__Instance + 16), kind);
            }

            protected void EndInvokeNotify()
            {
                __Internal.EndInvokeNotify((__Instance + 16));
            }

            /// <summary>
            /// Discards the notify flag; use the ref overload to read it.
            /// </summary>
            protected uint InvokeKind()
            {
                bool _notify = default(bool);
                return InvokeKind(ref _notify);
            }

            /// <summary>
            /// The local flag is pinned while native code writes through its pointer.
            /// </summary>
            protected uint InvokeKind(ref bool _notify)
            {
                fixed (bool* __notify = &_notify)
                {
                    return __Internal.InvokeKind((__Instance + 16), __notify);
                }
            }

            public static global::Fentato.Support.BArchivable Instantiate(global::Fentato.App.BMessage archive)
            {
                // The archive may be null and is then passed as zero; the result is wrapped as the
                // base type and registered, so callers cast to the type they expect.
                var __ret = global::Fentato.Support.BArchivable.__GetOrCreateInstance(__Internal.Instantiate(ReferenceEquals(archive, null) ? global::System.IntPtr.Zero : archive.__Instance), true, false);
                return __ret;
            }

            /// <summary>
            /// Address of the BInvoker subobject, 16 bytes into the native object; native APIs that
            /// expect a BInvoker pointer need this value rather than __Instance.
            /// </summary>
            public global::System.IntPtr __PointerToBInvoker
            {
                get
                {
                    return __Instance + 16;
                }
            }

            #region Virtual table interop

            /// <summary>
            /// Runs when native code destroys a patched object through its destructor slot; the
            /// wrapper is disposed as if by Dispose, which also runs the native destructor through
            /// the saved table.
            /// </summary>
            private static unsafe void _dtorDelegateHook(global::System.IntPtr __instance)
            {
                var __target = __GetInstance(__instance);
                __target.Dispose(true, true);
            }

            /// <summary>
            /// Each delegate in a static field stays reachable for the life of the process, so the
            /// garbage collector cannot free a delegate whose function pointer native vtables still
            /// hold.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr _dtorDelegateInstance;

            private static unsafe int _ArchiveDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive, bool deep)
            {
                var __target = __GetInstance(__instance);
                // The native archive is wrapped without registering it, so each hook call may
                // build a fresh short-lived wrapper for the same message.
                var __marshalarchive = Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
                return __target.Archive(__marshalarchive, deep);
            }

            private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr_bool _ArchiveDelegateInstance;

            /// <summary>
            /// Forwards to the managed Perform inherited from the base class; the arguments are
            /// passed through without conversion.
            /// </summary>
            private static unsafe int _PerformDelegateHook(global::System.IntPtr __instance, uint d, global::System.IntPtr arg)
            {
                var __target = __GetInstance(__instance);
                return __target.Perform(d, arg);
            }

            private static global::Fentato.Support.Delegates.Func_int___IntPtr_uint___IntPtr _PerformDelegateInstance;

            private static unsafe int _AllUnarchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
            {
                var __target = __GetInstance(__instance);
                var __marshalarchive = Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
                return __target.AllUnarchived(__marshalarchive);
            }

            private static global::Fentato.Support.Delegates.Func_int___IntPtr___IntPtr _AllUnarchivedDelegateInstance;

            private static unsafe int _AllArchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
            {
                var __target = __GetInstance(__instance);
                var __marshalarchive = Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
                return __target.AllArchived(__marshalarchive);
            }

            private static global::Fentato.Support.Delegates.Func_int___IntPtr___IntPtr _AllArchivedDelegateInstance;

            /// <summary>
            /// The incoming label is decoded from UTF-8 by the custom marshaller before the virtual
            /// SetLabel is called.
            /// </summary>
            private static unsafe void _SetLabelDelegateHook(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string name)
            {
                var __target = __GetInstance(__instance);
                __target.SetLabel(name);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_string8 _SetLabelDelegateInstance;

            private static unsafe void _SetEnabledDelegateHook(global::System.IntPtr __instance, bool enable)
            {
                var __target = __GetInstance(__instance);
                __target.SetEnabled(enable);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _SetEnabledDelegateInstance;

            private static unsafe void _SetMarkedDelegateHook(global::System.IntPtr __instance, bool mark)
            {
                var __target = __GetInstance(__instance);
                __target.SetMarked(mark);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _SetMarkedDelegateInstance;

            /// <summary>
            /// A negative native byte makes Convert.ToChar throw inside this hook, before
            /// SetTrigger runs.
            /// </summary>
            private static unsafe void _SetTriggerDelegateHook(global::System.IntPtr __instance, sbyte trigger)
            {
                var __target = __GetInstance(__instance);
                __target.SetTrigger(global::System.Convert.ToChar(trigger));
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_sbyte _SetTriggerDelegateInstance;

            private static unsafe void _SetShortcutDelegateHook(global::System.IntPtr __instance, sbyte shortcut, uint modifiers)
            {
                var __target = __GetInstance(__instance);
                __target.SetShortcut(global::System.Convert.ToChar(shortcut), modifiers);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_sbyte_uint _SetShortcutDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr_floatPtr_floatPtr _GetContentSizeDelegateInstance;

            /// <summary>
            /// Dereferencing the native pointers as ref lets an override write the size straight
            /// back into native memory.
            /// </summary>
            private static unsafe void _GetContentSizeDelegateHook(global::System.IntPtr __instance, float* _width, float* _height)
            {
                var __target = __GetInstance(__instance);
                __target.GetContentSize(ref *_width, ref *_height);
            }

            /// <summary>
            /// The byte pointer is passed on as a char pointer with no conversion, so an override
            /// sees the same bytes native code does.
            /// </summary>
            private static unsafe void _TruncateLabelDelegateHook(global::System.IntPtr __instance, float maxWidth, sbyte* newLabel)
            {
                var __target = __GetInstance(__instance);
                __target.TruncateLabel(maxWidth, (char*) newLabel);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_float_sbytePtr _TruncateLabelDelegateInstance;

            private static unsafe void _DrawContentDelegateHook(global::System.IntPtr __instance)
            {
                var __target = __GetInstance(__instance);
                __target.DrawContent();
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr _DrawContentDelegateInstance;

            private static unsafe void _DrawDelegateHook(global::System.IntPtr __instance)
            {
                var __target = __GetInstance(__instance);
                __target.Draw();
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr _DrawDelegateInstance;

            private static unsafe void _HighlightDelegateHook(global::System.IntPtr __instance, bool highlight)
            {
                var __target = __GetInstance(__instance);
                __target.Highlight(highlight);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _HighlightDelegateInstance;

            /// <summary>
            /// Called for both Invoke slots of the patched table; a zero message arrives as a null
            /// wrapper.
            /// </summary>
            private static unsafe int _InvokeDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
            {
                var __target = __GetInstance(__instance);
                var __marshalmessage = Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
                return __target.Invoke(__marshalmessage);
            }

            private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _InvokeDelegateInstance;

            private static unsafe int _SetMessageDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
            {
                var __target = __GetInstance(__instance);
                var __marshalmessage = Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
                return __target.SetMessage(__marshalmessage);
            }

            private static global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr _SetMessageDelegateInstance;

            /// <summary>
            /// Handler and looper are wrapped without registration, and zero pointers arrive as
            /// null.
            /// </summary>
            private static unsafe int _SetTargetDelegateHook(global::System.IntPtr __instance, global::System.IntPtr handler, global::System.IntPtr looper)
            {
                var __target = __GetInstance(__instance);
                var __marshalhandler = Fentato.App.BHandler.__GetOrCreateInstance(handler, false, true);
                var __marshallooper = Fentato.App.BLooper.__GetOrCreateInstance(looper, false, true);
                return __target.SetTarget(__marshalhandler, __marshallooper);
            }

            private static global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr___IntPtr _SetTargetDelegateInstance;

            private static unsafe int _SetTarget_1DelegateHook(global::System.IntPtr __instance, global::System.IntPtr messenger)
            {
                var __target = __GetInstance(__instance);
                // Unlike the other hooks, the vtables of the messenger wrapper are not skipped
                // here.
                var __marshalmessenger = Fentato.App.BMessenger.__GetOrCreateInstance(messenger, false, false);
                return __target.SetTarget(__marshalmessenger);
            }

            private static global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr _SetTarget_1DelegateInstance;

            private static unsafe int _SetHandlerForReplyDelegateHook(global::System.IntPtr __instance, global::System.IntPtr handler)
            {
                var __target = __GetInstance(__instance);
                var __marshalhandler = Fentato.App.BHandler.__GetOrCreateInstance(handler, false, true);
                return __target.SetHandlerForReply(__marshalhandler);
            }

            private static global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr _SetHandlerForReplyDelegateInstance;


            /// <summary>
            /// Builds the patched vtables once per process and shares them among every instance,
            /// taking the first instance's native vtable as the template for all of them.
            /// </summary>
            internal static class VTableLoader
            {
                /// <summary>
                /// Volatile so the check outside the lock sees the write made at the end of the
                /// locked block on another thread.
                /// </summary>
                private static volatile bool initialized;

                /// <summary>
                /// One entry per patched vtable; only the primary table at offset 0 is patched.
                /// </summary>
                private static readonly IntPtr*[] ManagedVTables = new IntPtr*[1];

                private static readonly IntPtr*[] ManagedVTablesDtorOnly = new IntPtr*[1];

                /// <summary>
                /// Function pointers for the 20 hooks, in the order set in the static constructor;
                /// the slot numbers in SetupVTables refer to these indices.
                /// </summary>
                private static readonly IntPtr[] Thunks = new IntPtr[20];

                private static VTables VTables;

                private static readonly List<SafeUnmanagedMemoryHandle> SafeHandles = new List<SafeUnmanagedMemoryHandle>();

                /// <summary>
                /// Runs before the first SetupVTables call and converts every hook delegate into an
                /// unmanaged function pointer.
                /// </summary>
                static VTableLoader()
                {
                    _dtorDelegateInstance += _dtorDelegateHook;
                    _ArchiveDelegateInstance += _ArchiveDelegateHook;
                    _PerformDelegateInstance += _PerformDelegateHook;
                    _AllUnarchivedDelegateInstance += _AllUnarchivedDelegateHook;
                    _AllArchivedDelegateInstance += _AllArchivedDelegateHook;
                    _SetLabelDelegateInstance += _SetLabelDelegateHook;
                    _SetEnabledDelegateInstance += _SetEnabledDelegateHook;
                    _SetMarkedDelegateInstance += _SetMarkedDelegateHook;
                    _SetTriggerDelegateInstance += _SetTriggerDelegateHook;
                    _SetShortcutDelegateInstance += _SetShortcutDelegateHook;
                    _GetContentSizeDelegateInstance += _GetContentSizeDelegateHook;
                    _TruncateLabelDelegateInstance += _TruncateLabelDelegateHook;
                    _DrawContentDelegateInstance += _DrawContentDelegateHook;
                    _DrawDelegateInstance += _DrawDelegateHook;
                    _HighlightDelegateInstance += _HighlightDelegateHook;
                    _InvokeDelegateInstance += _InvokeDelegateHook;
                    _SetMessageDelegateInstance += _SetMessageDelegateHook;
                    _SetTargetDelegateInstance += _SetTargetDelegateHook;
                    _SetTarget_1DelegateInstance += _SetTarget_1DelegateHook;
                    _SetHandlerForReplyDelegateInstance += _SetHandlerForReplyDelegateHook;
                    // Thunks index to hook: 0 destructor, 1 Archive, 2 Perform, 3 AllUnarchived, 4
                    // AllArchived, 5 to 9 the setters, 10 GetContentSize, 11 TruncateLabel, 12
                    // DrawContent, 13 Draw, 14 Highlight, 15 Invoke, 16 SetMessage, 17 and 18 the
                    // two SetTarget overloads, 19 SetHandlerForReply.
                    Thunks[0] = Marshal.GetFunctionPointerForDelegate(_dtorDelegateInstance);
                    Thunks[1] = Marshal.GetFunctionPointerForDelegate(_ArchiveDelegateInstance);
                    Thunks[2] = Marshal.GetFunctionPointerForDelegate(_PerformDelegateInstance);
                    Thunks[3] = Marshal.GetFunctionPointerForDelegate(_AllUnarchivedDelegateInstance);
                    Thunks[4] = Marshal.GetFunctionPointerForDelegate(_AllArchivedDelegateInstance);
                    Thunks[5] = Marshal.GetFunctionPointerForDelegate(_SetLabelDelegateInstance);
                    Thunks[6] = Marshal.GetFunctionPointerForDelegate(_SetEnabledDelegateInstance);
                    Thunks[7] = Marshal.GetFunctionPointerForDelegate(_SetMarkedDelegateInstance);
                    Thunks[8] = Marshal.GetFunctionPointerForDelegate(_SetTriggerDelegateInstance);
                    Thunks[9] = Marshal.GetFunctionPointerForDelegate(_SetShortcutDelegateInstance);
                    Thunks[10] = Marshal.GetFunctionPointerForDelegate(_GetContentSizeDelegateInstance);
                    Thunks[11] = Marshal.GetFunctionPointerForDelegate(_TruncateLabelDelegateInstance);
                    Thunks[12] = Marshal.GetFunctionPointerForDelegate(_DrawContentDelegateInstance);
                    Thunks[13] = Marshal.GetFunctionPointerForDelegate(_DrawDelegateInstance);
                    Thunks[14] = Marshal.GetFunctionPointerForDelegate(_HighlightDelegateInstance);
                    Thunks[15] = Marshal.GetFunctionPointerForDelegate(_InvokeDelegateInstance);
                    Thunks[16] = Marshal.GetFunctionPointerForDelegate(_SetMessageDelegateInstance);
                    Thunks[17] = Marshal.GetFunctionPointerForDelegate(_SetTargetDelegateInstance);
                    Thunks[18] = Marshal.GetFunctionPointerForDelegate(_SetTarget_1DelegateInstance);
                    Thunks[19] = Marshal.GetFunctionPointerForDelegate(_SetHandlerForReplyDelegateInstance);
                }

                /// <summary>
                /// Installs the patched table into the object at instance and returns the tables
                /// recorded on the first call; destructorOnly chooses the table that hooks nothing
                /// but destruction.
                /// </summary>
                public static VTables SetupVTables(global::System.IntPtr instance, bool destructorOnly = false)
                {
                    // Double-checked locking: the unlocked check keeps later calls cheap, and the
                    // second check inside the lock stops two threads from both building the
                    // tables.
                    if (!initialized)
                    {
                        lock (ManagedVTables)
                        {
                            if (!initialized)
                            {
                                // The object's current vtable pointer is saved before any table is
                                // installed, and this saved table is what the managed virtual
                                // methods and Dispose call into.
                                VTables.Tables = new IntPtr[] { *((IntPtr*) instance) };

                                VTables.Methods = new Delegate[1][];

                                // 36 entries are cloned from the instance's table; in this copy
                                // only slots 1 and 25 are redirected, both to the destructor hook,
                                // so a non-subclassed wrapper still learns when native code
                                // destroys its object.
                                ManagedVTablesDtorOnly[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 36, 2);
                                ManagedVTablesDtorOnly[0][1] = Thunks[0];
                                ManagedVTablesDtorOnly[0][25] = Thunks[0];
                                // The full table clones the same 36 entries and redirects every
                                // slot that has a managed counterpart, leaving the others pointing
                                // at native code.
                                ManagedVTables[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 36, 2);
                                ManagedVTables[0][1] = Thunks[0];
                                ManagedVTables[0][2] = Thunks[1];
                                ManagedVTables[0][3] = Thunks[2];
                                ManagedVTables[0][4] = Thunks[3];
                                ManagedVTables[0][5] = Thunks[4];
                                ManagedVTables[0][7] = Thunks[5];
                                ManagedVTables[0][8] = Thunks[6];
                                ManagedVTables[0][9] = Thunks[7];
                                ManagedVTables[0][10] = Thunks[8];
                                ManagedVTables[0][11] = Thunks[9];
                                ManagedVTables[0][12] = Thunks[10];
                                ManagedVTables[0][13] = Thunks[11];
                                ManagedVTables[0][14] = Thunks[12];
                                ManagedVTables[0][15] = Thunks[13];
                                ManagedVTables[0][16] = Thunks[14];
                                // Slots 21 and 30 both go to the Invoke hook, and slots 1 and 25
                                // both go to the destructor hook.
                                ManagedVTables[0][21] = Thunks[15];
                                ManagedVTables[0][25] = Thunks[0];
                                ManagedVTables[0][26] = Thunks[16];
                                ManagedVTables[0][27] = Thunks[17];
                                ManagedVTables[0][28] = Thunks[18];
                                ManagedVTables[0][29] = Thunks[19];
                                ManagedVTables[0][30] = Thunks[15];
                                // Room for 36 cached delegates, one per cloned slot, used by
                                // GetMethodDelegate.
                                VTables.Methods[0] = new Delegate[36];
                                // Set last, so a thread that sees true also sees the finished
                                // tables.
                                initialized = true;
                            }
                        }
                    }
                    // Every call overwrites the object's first pointer, so an object already
                    // patched is switched to whichever table this call asks for.
                    if (destructorOnly)
                    {
                        *((IntPtr*) instance) = (IntPtr) ManagedVTablesDtorOnly[0];
                    }
                    else
                    {
                        *((IntPtr*) instance) = (IntPtr) ManagedVTables[0];
                    }
                    // Every caller gets the same VTables value, holding the saved table and the
                    // shared delegate cache.
                    return VTables;
                }
            }

            internal override VTables __VTables
            {
                get
                {
                    // Lazily records whatever table the object holds at first access; read before
                    // SetupVTables patches the object, this is the native table, while read
                    // afterwards it would be the patched one.
                    if (__vtables.IsEmpty)
                        __vtables.Tables = new IntPtr[] { *((IntPtr*) __Instance) };
                    return __vtables;
                }
                set
                {
                    __vtables = value;
                }
            }

            /// <summary>
            /// Patches only while the tables are transient; the returned tables replace the
            /// per-instance ones so later virtual calls use the shared saved table.
            /// </summary>
            internal override void SetupVTables(bool destructorOnly = false)
            {
                if (__VTables.IsTransient)
                    __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
            }
            #endregion
        }
    }
}
