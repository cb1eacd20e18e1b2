/*
 * Lets a managed BView stand in for its native counterpart by redirecting the native object's
 * virtual calls to managed code. Each hook method receives the native instance pointer, finds the
 * managed wrapper for it and calls the matching virtual method on that wrapper. VTableLoader turns
 * the hooks into native function pointers once, when the class is first used. On the first
 * SetupVTables call it copies the native table from that instance and patches the copy with those
 * pointers. Every call then writes one of the two shared patched tables into the given instance's
 * vtable slot, so all instances share the same redirected entries.
 */
using System;
using Fentato.App;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Interface
{
    public unsafe partial class BView : BHandler, IDisposable
    {
        /// <summary>
        /// Called from native code through the pointer in Thunks[41], which SetupVTables writes
        /// into slot 46 of the patched table.
        /// </summary>
        private static unsafe void _GetPreferredSizeDelegateHook(global::System.IntPtr __instance, float* _width, float* _height)
        {
            // Maps the raw native address back to the managed BView, so a C# override of
            // GetPreferredSize runs instead of the native one.
            var __target = BView.__GetInstance(__instance);
            // Dereferencing the native float pointers and passing them by ref lets the managed
            // method write straight into the caller's storage: if an override sets width to 120,
            // the native caller reads 120 after the call returns, with no copy back.
            __target.GetPreferredSize(ref *_width, ref *_height);
        }

        /// <summary>
        /// Reached through Thunks[49], which is placed in slot 54; width arrives by value, while
        /// min, max and preferred are outputs owned by the native caller.
        /// </summary>
        private static unsafe void _GetHeightForWidthDelegateHook(global::System.IntPtr __instance, float width, float* min, float* max, float* preferred)
        {
            var __target = BView.__GetInstance(__instance);
            // The three outputs are passed by ref to the native memory, so values the managed
            // method assigns become the native call's results directly.
            __target.GetHeightForWidth(width, ref *min, ref *max, ref *preferred);
        }

        /// <summary>
        /// Builds the patched virtual tables, once per process, that every native BView created
        /// through this wrapper is pointed at.
        /// </summary>
        internal static class VTableLoader
        {
            /// <summary>
            /// Volatile so that a thread checking it outside the lock sees true only after the
            /// tables it guards have been written.
            /// </summary>
            private static volatile bool initialized;
            /// <summary>
            /// Holds one patched table per native vtable; this class patches a single table, so
            /// index 0 is the only entry.
            /// </summary>
            private static readonly System.IntPtr*[] ManagedVTables = new System.IntPtr*[1];
            /// <summary>
            /// Second copy of the table in which only the destructor entry is redirected; instances
            /// set up with destructorOnly get this one.
            /// </summary>
            private static readonly System.IntPtr*[] ManagedVTablesDtorOnly = new System.IntPtr*[1];
            /// <summary>
            /// One native-callable pointer per hook, 55 in all, ordered exactly as the static
            /// constructor fills them; SetupVTables relies on this order when patching slots.
            /// </summary>
            private static readonly System.IntPtr[] Thunks = new System.IntPtr[55];
            /// <summary>
            /// Records the original native table pointer and a per-slot delegate array;
            /// SetupVTables hands it back to every caller.
            /// </summary>
            private static CppSharp.Runtime.VTables VTables;
            /// <summary>
            /// Collects the memory handles for the copied tables that CloneTable makes, so that
            /// memory stays owned for as long as this list holds them.
            /// </summary>
            private static readonly System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

            /// <summary>
            /// Runs before the first SetupVTables call, so Thunks is fully populated before any
            /// table is patched.
            /// </summary>
            static VTableLoader()
            {
                // Each hook method is attached to its delegate instance field; these fields are
                // the objects from which the function pointers below are made.
                _dtorDelegateInstance += _dtorDelegateHook;
                _ArchiveDelegateInstance += _ArchiveDelegateHook;
                _PerformDelegateInstance += _PerformDelegateHook;
                _AllUnarchivedDelegateInstance += _AllUnarchivedDelegateHook;
                _AllArchivedDelegateInstance += _AllArchivedDelegateHook;
                _MessageReceivedDelegateInstance += _MessageReceivedDelegateHook;
                _SetNextHandlerDelegateInstance += _SetNextHandlerDelegateHook;
                _AddFilterDelegateInstance += _AddFilterDelegateHook;
                _RemoveFilterDelegateInstance += _RemoveFilterDelegateHook;
                _SetFilterListDelegateInstance += _SetFilterListDelegateHook;
                _ResolveSpecifierDelegateInstance += _ResolveSpecifierDelegateHook;
                _GetSupportedSuitesDelegateInstance += _GetSupportedSuitesDelegateHook;
                _SendNoticesDelegateInstance += _SendNoticesDelegateHook;
                _AttachedToWindowDelegateInstance += _AttachedToWindowDelegateHook;
                _AllAttachedDelegateInstance += _AllAttachedDelegateHook;
                _DetachedFromWindowDelegateInstance += _DetachedFromWindowDelegateHook;
                _AllDetachedDelegateInstance += _AllDetachedDelegateHook;
                _DrawDelegateInstance += _DrawDelegateHook;
                _MouseDownDelegateInstance += _MouseDownDelegateHook;
                _MouseUpDelegateInstance += _MouseUpDelegateHook;
                _MouseMovedDelegateInstance += _MouseMovedDelegateHook;
                _WindowActivatedDelegateInstance += _WindowActivatedDelegateHook;
                _KeyDownDelegateInstance += _KeyDownDelegateHook;
                _KeyUpDelegateInstance += _KeyUpDelegateHook;
                _PulseDelegateInstance += _PulseDelegateHook;
                _FrameMovedDelegateInstance += _FrameMovedDelegateHook;
                _FrameResizedDelegateInstance += _FrameResizedDelegateHook;
                _TargetedByScrollViewDelegateInstance += _TargetedByScrollViewDelegateHook;
                _ConstrainClippingRegionDelegateInstance += _ConstrainClippingRegionDelegateHook;
                _SetDrawingModeDelegateInstance += _SetDrawingModeDelegateHook;
                _SetPenSizeDelegateInstance += _SetPenSizeDelegateHook;
                _SetViewColorDelegateInstance += _SetViewColorDelegateHook;
                _SetHighColorDelegateInstance += _SetHighColorDelegateHook;
                _SetLowColorDelegateInstance += _SetLowColorDelegateHook;
                _SetFontDelegateInstance += _SetFontDelegateHook;
                _SetFlagsDelegateInstance += _SetFlagsDelegateHook;
                _SetResizingModeDelegateInstance += _SetResizingModeDelegateHook;
                _ScrollTo_1DelegateInstance += _ScrollTo_1DelegateHook;
                _MakeFocusDelegateInstance += _MakeFocusDelegateHook;
                _ShowDelegateInstance += _ShowDelegateHook;
                _HideDelegateInstance += _HideDelegateHook;
                _GetPreferredSizeDelegateInstance += _GetPreferredSizeDelegateHook;
                _ResizeToPreferredDelegateInstance += _ResizeToPreferredDelegateHook;
                _DrawAfterChildrenDelegateInstance += _DrawAfterChildrenDelegateHook;
                _MinSizeDelegateInstance += _MinSizeDelegateHook;
                _MaxSizeDelegateInstance += _MaxSizeDelegateHook;
                _PreferredSizeDelegateInstance += _PreferredSizeDelegateHook;
                _LayoutAlignmentDelegateInstance += _LayoutAlignmentDelegateHook;
                _HasHeightForWidthDelegateInstance += _HasHeightForWidthDelegateHook;
                _GetHeightForWidthDelegateInstance += _GetHeightForWidthDelegateHook;
                _SetLayoutDelegateInstance += _SetLayoutDelegateHook;
                _LayoutInvalidatedDelegateInstance += _LayoutInvalidatedDelegateHook;
                _DoLayoutDelegateInstance += _DoLayoutDelegateHook;
                _GetToolTipAtDelegateInstance += _GetToolTipAtDelegateHook;
                _LayoutChangedDelegateInstance += _LayoutChangedDelegateHook;

                // A pointer from GetFunctionPointerForDelegate is only valid while its source
                // delegate is still reachable, so the delegate fields must not be cleared or
                // replaced once native tables point at these thunks.
                Thunks[0] = Marshal.GetFunctionPointerForDelegate(_dtorDelegateInstance);
                Thunks[1] = Marshal.GetFunctionPointerForDelegate(_ArchiveDelegateInstance);
                Thunks[2] = Marshal.GetFunctionPointerForDelegate(_PerformDelegateInstance);
                Thunks[3] = Marshal.GetFunctionPointerForDelegate(_AllUnarchivedDelegateInstance);
                Thunks[4] = Marshal.GetFunctionPointerForDelegate(_AllArchivedDelegateInstance);
                Thunks[5] = Marshal.GetFunctionPointerForDelegate(_MessageReceivedDelegateInstance);
                Thunks[6] = Marshal.GetFunctionPointerForDelegate(_SetNextHandlerDelegateInstance);
                Thunks[7] = Marshal.GetFunctionPointerForDelegate(_AddFilterDelegateInstance);
                Thunks[8] = Marshal.GetFunctionPointerForDelegate(_RemoveFilterDelegateInstance);
                Thunks[9] = Marshal.GetFunctionPointerForDelegate(_SetFilterListDelegateInstance);
                Thunks[10] = Marshal.GetFunctionPointerForDelegate(_ResolveSpecifierDelegateInstance);
                Thunks[11] = Marshal.GetFunctionPointerForDelegate(_GetSupportedSuitesDelegateInstance);
                Thunks[12] = Marshal.GetFunctionPointerForDelegate(_SendNoticesDelegateInstance);
                Thunks[13] = Marshal.GetFunctionPointerForDelegate(_AttachedToWindowDelegateInstance);
                Thunks[14] = Marshal.GetFunctionPointerForDelegate(_AllAttachedDelegateInstance);
                Thunks[15] = Marshal.GetFunctionPointerForDelegate(_DetachedFromWindowDelegateInstance);
                Thunks[16] = Marshal.GetFunctionPointerForDelegate(_AllDetachedDelegateInstance);
                Thunks[17] = Marshal.GetFunctionPointerForDelegate(_DrawDelegateInstance);
                Thunks[18] = Marshal.GetFunctionPointerForDelegate(_MouseDownDelegateInstance);
                Thunks[19] = Marshal.GetFunctionPointerForDelegate(_MouseUpDelegateInstance);
                Thunks[20] = Marshal.GetFunctionPointerForDelegate(_MouseMovedDelegateInstance);
                Thunks[21] = Marshal.GetFunctionPointerForDelegate(_WindowActivatedDelegateInstance);
                Thunks[22] = Marshal.GetFunctionPointerForDelegate(_KeyDownDelegateInstance);
                Thunks[23] = Marshal.GetFunctionPointerForDelegate(_KeyUpDelegateInstance);
                Thunks[24] = Marshal.GetFunctionPointerForDelegate(_PulseDelegateInstance);
                Thunks[25] = Marshal.GetFunctionPointerForDelegate(_FrameMovedDelegateInstance);
                Thunks[26] = Marshal.GetFunctionPointerForDelegate(_FrameResizedDelegateInstance);
                Thunks[27] = Marshal.GetFunctionPointerForDelegate(_TargetedByScrollViewDelegateInstance);
                Thunks[28] = Marshal.GetFunctionPointerForDelegate(_ConstrainClippingRegionDelegateInstance);
                Thunks[29] = Marshal.GetFunctionPointerForDelegate(_SetDrawingModeDelegateInstance);
                Thunks[30] = Marshal.GetFunctionPointerForDelegate(_SetPenSizeDelegateInstance);
                Thunks[31] = Marshal.GetFunctionPointerForDelegate(_SetViewColorDelegateInstance);
                Thunks[32] = Marshal.GetFunctionPointerForDelegate(_SetHighColorDelegateInstance);
                Thunks[33] = Marshal.GetFunctionPointerForDelegate(_SetLowColorDelegateInstance);
                Thunks[34] = Marshal.GetFunctionPointerForDelegate(_SetFontDelegateInstance);
                Thunks[35] = Marshal.GetFunctionPointerForDelegate(_SetFlagsDelegateInstance);
                Thunks[36] = Marshal.GetFunctionPointerForDelegate(_SetResizingModeDelegateInstance);
                Thunks[37] = Marshal.GetFunctionPointerForDelegate(_ScrollTo_1DelegateInstance);
                Thunks[38] = Marshal.GetFunctionPointerForDelegate(_MakeFocusDelegateInstance);
                Thunks[39] = Marshal.GetFunctionPointerForDelegate(_ShowDelegateInstance);
                Thunks[40] = Marshal.GetFunctionPointerForDelegate(_HideDelegateInstance);
                Thunks[41] = Marshal.GetFunctionPointerForDelegate(_GetPreferredSizeDelegateInstance);
                Thunks[42] = Marshal.GetFunctionPointerForDelegate(_ResizeToPreferredDelegateInstance);
                Thunks[43] = Marshal.GetFunctionPointerForDelegate(_DrawAfterChildrenDelegateInstance);
                Thunks[44] = Marshal.GetFunctionPointerForDelegate(_MinSizeDelegateInstance);
                Thunks[45] = Marshal.GetFunctionPointerForDelegate(_MaxSizeDelegateInstance);
                Thunks[46] = Marshal.GetFunctionPointerForDelegate(_PreferredSizeDelegateInstance);
                Thunks[47] = Marshal.GetFunctionPointerForDelegate(_LayoutAlignmentDelegateInstance);
                Thunks[48] = Marshal.GetFunctionPointerForDelegate(_HasHeightForWidthDelegateInstance);
                Thunks[49] = Marshal.GetFunctionPointerForDelegate(_GetHeightForWidthDelegateInstance);
                Thunks[50] = Marshal.GetFunctionPointerForDelegate(_SetLayoutDelegateInstance);
                Thunks[51] = Marshal.GetFunctionPointerForDelegate(_LayoutInvalidatedDelegateInstance);
                Thunks[52] = Marshal.GetFunctionPointerForDelegate(_DoLayoutDelegateInstance);
                Thunks[53] = Marshal.GetFunctionPointerForDelegate(_GetToolTipAtDelegateInstance);
                Thunks[54] = Marshal.GetFunctionPointerForDelegate(_LayoutChangedDelegateInstance);
            }

            /// <summary>
            /// The first call builds both patched tables from the given instance's current table;
            /// every call then installs one of them into that instance. The instance must point at
            /// a live native object whose first word is its vtable pointer.
            /// </summary>
            public static CppSharp.Runtime.VTables SetupVTables(System.IntPtr instance, bool destructorOnly = false)
            {
                // Double-checked locking: most calls skip the lock once set up, and the second
                // check inside stops two racing threads from both building tables.
                if (!initialized)
                {
                    // The readonly ManagedVTables array serves only as the lock object here.
                    lock (ManagedVTables)
                    {
                        if (!initialized)
                        {
                            // Keeps the instance's unpatched table pointer, read before anything
                            // is overwritten, so original entries stay reachable through VTables.
                            VTables.Tables = new System.IntPtr[] { *(System.IntPtr*)(instance) };
                            VTables.Methods = new System.Delegate[1][];

                            // CloneTable copies the first instance's native table into new memory,
                            // with the counts 66 and 2 passed through; slots not overwritten below
                            // keep the native entries, so later instances inherit entries copied
                            // from this first one.
                            ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 66, 2);
                            // Only slot 1 is redirected in this copy, to the destructor hook,
                            // leaving every other virtual call on the native code.
                            ManagedVTablesDtorOnly[0][1] = Thunks[0];

                            // The full table starts as a separate identical copy so that patching
                            // it does not affect the destructor-only table.
                            ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 66, 2);
                            // Slots 1 to 5 take Thunks 0 to 4; slot 6 is skipped and keeps its
                            // native entry, so the thunk index stops tracking the slot number from
                            // here on.
                            ManagedVTables[0][1] = Thunks[0];
                            ManagedVTables[0][2] = Thunks[1];
                            ManagedVTables[0][3] = Thunks[2];
                            ManagedVTables[0][4] = Thunks[3];
                            ManagedVTables[0][5] = Thunks[4];
                            // After the gap at slot 6 the mapping shifts: slot n takes Thunks[n -
                            // 2] for slots 7 to 14.
                            ManagedVTables[0][7] = Thunks[5];
                            ManagedVTables[0][8] = Thunks[6];
                            ManagedVTables[0][9] = Thunks[7];
                            ManagedVTables[0][10] = Thunks[8];
                            ManagedVTables[0][11] = Thunks[9];
                            ManagedVTables[0][12] = Thunks[10];
                            ManagedVTables[0][13] = Thunks[11];
                            ManagedVTables[0][14] = Thunks[12];
                            // Slots 15 to 17 are left native; from here slot n takes Thunks[n -
                            // 5], e.g. slot 46 gets Thunks[41], the GetPreferredSize hook.
                            ManagedVTables[0][18] = Thunks[13];
                            ManagedVTables[0][19] = Thunks[14];
                            ManagedVTables[0][20] = Thunks[15];
                            ManagedVTables[0][21] = Thunks[16];
                            ManagedVTables[0][22] = Thunks[17];
                            ManagedVTables[0][23] = Thunks[18];
                            ManagedVTables[0][24] = Thunks[19];
                            ManagedVTables[0][25] = Thunks[20];
                            ManagedVTables[0][26] = Thunks[21];
                            ManagedVTables[0][27] = Thunks[22];
                            ManagedVTables[0][28] = Thunks[23];
                            ManagedVTables[0][29] = Thunks[24];
                            ManagedVTables[0][30] = Thunks[25];
                            ManagedVTables[0][31] = Thunks[26];
                            ManagedVTables[0][32] = Thunks[27];
                            ManagedVTables[0][33] = Thunks[28];
                            ManagedVTables[0][34] = Thunks[29];
                            ManagedVTables[0][35] = Thunks[30];
                            ManagedVTables[0][36] = Thunks[31];
                            ManagedVTables[0][37] = Thunks[32];
                            ManagedVTables[0][38] = Thunks[33];
                            ManagedVTables[0][39] = Thunks[34];
                            ManagedVTables[0][40] = Thunks[35];
                            ManagedVTables[0][41] = Thunks[36];
                            ManagedVTables[0][42] = Thunks[37];
                            ManagedVTables[0][43] = Thunks[38];
                            ManagedVTables[0][44] = Thunks[39];
                            ManagedVTables[0][45] = Thunks[40];
                            ManagedVTables[0][46] = Thunks[41];
                            ManagedVTables[0][47] = Thunks[42];
                            ManagedVTables[0][48] = Thunks[43];
                            ManagedVTables[0][49] = Thunks[44];
                            ManagedVTables[0][50] = Thunks[45];
                            ManagedVTables[0][51] = Thunks[46];
                            ManagedVTables[0][52] = Thunks[47];
                            ManagedVTables[0][53] = Thunks[48];
                            ManagedVTables[0][54] = Thunks[49];
                            ManagedVTables[0][55] = Thunks[50];
                            ManagedVTables[0][56] = Thunks[51];
                            ManagedVTables[0][57] = Thunks[52];
                            ManagedVTables[0][58] = Thunks[53];
                            // Slot 59 is the last one patched; slot 0 and slots 60 to 65 keep the
                            // entries copied from the native table.
                            ManagedVTables[0][59] = Thunks[54];
                            // Sized to the same 66 slots as the copied tables, with one array for
                            // the single table at index 0.
                            VTables.Methods[0] = new System.Delegate[66];
                            // Set last, after both tables are complete, so the volatile write
                            // publishes the finished tables to threads that test it without taking
                            // the lock.
                            initialized = true;
                        }
                    }
                }

                // Overwrites the instance's first word, its vtable pointer, with the shared table;
                // the choice between the two tables is made on every call, not only on the first.
                if (destructorOnly)
                {
                    *(void**)(instance) = ManagedVTablesDtorOnly[0];
                }
                else
                {
                    *(void**)(instance) = ManagedVTables[0];
                }

                // Each caller gets the same tables data, including Tables[0], the native table
                // pointer from the first instance set up.
                return VTables;
            }
        }
    }
}
