/*
 * Exposes the native scroll bar's value, proportion, range, steps, target and orientation to C#,
 * each member passing the wrapper's native pointer __Instance to the matching import in
 * __Internal. ValueChanged instead calls through the native vtable held in __VTables, and the
 * remaining overrides forward to BView. The native object has to be alive whenever any of these
 * members runs, because each one dereferences __Instance.
 */
namespace Fentato.Interface
{
    using System;
    using System.Security;

    public unsafe partial class BScrollBar
    {
        public void   SetValue(float value) => __Internal.SetValue(__Instance, value);
        
        public float   Value()
        {
            return __Internal.Value(__Instance);
        }
        
        public void   SetProportion(float _0) => __Internal.SetProportion(__Instance, _0);
        
        public float   Proportion()
        {
            return __Internal.Proportion(__Instance);
        }
        
        public virtual void   ValueChanged(float newValue)
        {
            // Takes the function pointer from the vtable data held in __VTables and calls it with
            // the native pointer and the new value, so this goes through native virtual dispatch
            // rather than a direct import.
            var __slot = __VTables.GetMethodDelegate<Fentato.Interface.Delegates.Action___IntPtr_float>(0, 64, 0);
            __slot(__Instance, newValue);
        }
        
        public void   SetRange(float min, float max) => __Internal.SetRange(__Instance, min, max);
        
        public void   SetSteps(float smallStep, float largeStep) => __Internal.SetSteps(__Instance, smallStep, largeStep);
        
        /// <summary>
        /// A null target is sent to the native call as a null pointer; otherwise the target's own
        /// native pointer is sent.
        /// </summary>
        public void   SetTarget(BView target) => __Internal.SetTarget(__Instance, ReferenceEquals(target, null) ? global::System.IntPtr.Zero : target.__Instance);
        
        public void   SetTarget(string targetName) => __Internal.SetTarget(__Instance, targetName);
        
        public Fentato.Interface.BView   Target()
        {
            var __ret = __Internal.Target(__Instance);
            // The native call returns only a raw pointer, which __GetOrCreateInstance turns into a
            // BView wrapper for the caller.
            return Fentato.Interface.BView.__GetOrCreateInstance(__ret, true);
        }
        
        public void   SetOrientation(Orientation direction) => __Internal.SetOrientation(__Instance, direction);
        
        public Fentato.Interface.Orientation   Orientation()
        {
            return __Internal.Orientation(__Instance);
        }
        
        /// <summary>
        /// The native int result is returned as is; it is not turned into an exception here.
        /// </summary>
        public int   SetBorderHighlighted(bool highlight)
        {
            return __Internal.SetBorderHighlighted(__Instance, highlight);
        }
        
        /// <summary>
        /// This override and the ones after it only call BView's version, redeclaring the inherited
        /// behaviour on BScrollBar without adding to it.
        /// </summary>
        public override void GetPreferredSize(ref float _width, ref float _height)
        {
            base.GetPreferredSize(ref _width, ref _height);
        }
        
        public override void ResizeToPreferred()
        {
            base.ResizeToPreferred();
        }
        
        public override void MakeFocus(bool focus = true)
        {
            base.MakeFocus(focus);
        }
        
        public override Fentato.Interface.BSize MinSize()
        {
            return base.MinSize();
        }
        
        public override Fentato.Interface.BSize MaxSize()
        {
            return base.MaxSize();
        }
        
        public override Fentato.Interface.BSize PreferredSize()
        {
            return base.PreferredSize();
        }
        
        public override int GetSupportedSuites(Fentato.App.BMessage message)
        {
            return base.GetSupportedSuites(message);
        }
        
        public override Fentato.App.BHandler ResolveSpecifier(Fentato.App.BMessage message, int index, Fentato.App.BMessage specifier, int what, string property)
        {
            return base.ResolveSpecifier(message, index, specifier, what, property);
        }
        
        public override int Perform(uint d, global::System.IntPtr arg)
        {
            return base.Perform(d, arg);
        }
    }
}
