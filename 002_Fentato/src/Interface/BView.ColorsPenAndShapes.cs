namespace Fentato.Interface
{
    using global::System;
    using global::System.Runtime.InteropServices;
    using __IntPtr = global::System.IntPtr;
    
    public unsafe partial class BView : global::Fentato.App.BHandler, global::System.IDisposable
    {
        /// <summary>
        /// Can only take a bitmap in the B_RGB32 colorspace
        ///      In this version of Fentato, ColorKey is unused and should
        ///      be passed to B_TRANSPARENT_MAGIC_RGBA32.
        /// </summary>
        /// <param name="overlay">
        /// Type is <see cref="BBitmap"/>
        /// </param>
        /// <param name="colorKey">
        /// Type is <see cref="RgbColor"/>
        /// </param>
        /// <param name="followFlags">
        /// Type is uint32
        /// </param>
        /// <param name="options">
        /// Type is uint32
        /// </param>
        public int SetViewOverlay(BBitmap overlay, RgbColor colorKey, uint followFlags, uint options = 0)
        {
            // A null overlay is passed on as a zero pointer instead of throwing. What the native
            // side does with it decides the returned status.
            var __arg0 = overlay == null ? __IntPtr.Zero : overlay.__Instance;
            // colorKey is passed by pointer, so null becomes a zero pointer rather than an
            // exception. This differs from SetHighColor, which takes the colour by value.
            var __arg1 = ReferenceEquals(colorKey, null) ? __IntPtr.Zero : colorKey.__Instance;
            var __ret = __Internal.SetViewOverlay((__Instance), __arg0, __arg1, followFlags, options);
            // The native int result is returned unchanged. Callers must check it themselves,
            // because no exception is raised on failure.
            return __ret;
        }
        public void ClearViewOverlay()
        {
            // This takes no arguments beyond the view, so it can be called whether or not an
            // overlay was set.
            __Internal.ClearViewOverlay((__Instance));
        }
        
        /// <summary>
        /// Specify High and Low Colors individually
        /// 
        ///  The High Color is used for drawing; the Low Color is (among other things) the
        ///  view color used when clearing the background.
        /// </summary>
        /// <param name="color">
        /// Type is <see cref="RgbColor"/>
        /// </param>
        public virtual void SetHighColor(RgbColor color)
        {
            // The call goes through the vtable delegate instead of __Internal, so a native or
            // managed override of SetHighColor is reached. The slot is looked up before the null
            // check, so a null color still costs that lookup.
            var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal>(0, 37, 0);
            if (ReferenceEquals(color, null))
            {
                throw new global::System.ArgumentNullException("color", "Cannot be null because it is passed by value.");
            }
            var __arg1 = color.__Instance;
            // Dereferencing the native pointer passes the colour struct by value, as the native
            // signature takes it. This is why a null color cannot be turned into a zero pointer
            // and is rejected above.
            __slot((__Instance), *(RgbColor.__Internal*) __arg1);;
        }
        
        /// <summary>
        /// Specify High and Low Colors individually
        /// 
        ///  The High Color is used for drawing; the Low Color is (among other things) the
        ///  view color used when clearing the background.
        /// </summary>
        /// <param name="red">
        /// Type is uint8
        /// </param>
        /// <param name="green">
        /// Type is uint8
        /// </param>
        /// <param name="blue">
        /// Type is uint8
        /// </param>
        /// <param name="alpha">
        /// Type is uint8
        /// </param>
        public void SetHighColor(byte red, byte green, byte blue, byte alpha = byte.MaxValue)
        {
            // alpha defaults to 255, so the three-argument form gives an opaque colour.
            __Internal.SetHighColor((__Instance), red, green, blue, alpha);
        }
        public RgbColor HighColor()
        {
            var __ret = __Internal.HighColor((__Instance));
            // The native call returns the colour by value. __CreateInstance wraps that value, and
            // no view state is shared with the result.
            return RgbColor.__CreateInstance(__ret);
        }
        
        /// <summary>
        /// Specify High and Low UI Colors (which may not be RBG colors)
        /// 
        ///  The which parameter specifies the ColorWhich to modify.
        ///  The tint parameter specifis the desired change in lightness.
        ///  A tint of 1.0 leaves the color unchanged, larger values makes
        ///  the color lighter, and values smaller than 1.0 make the color
        ///  correspondingly darker.
        /// </summary>
        /// <param name="which">
        /// Type is <see cref="ColorWhich"/>
        /// </param>
        /// <param name="tint">
        /// Type is float
        /// </param>
        public void SetHighUIColor(ColorWhich which, float tint = 1.0f)
        {
            // tint defaults to 1.0, which per the summary leaves the UI colour unchanged. Values
            // below 1.0 darken it and values above lighten it.
            __Internal.SetHighUIColor((__Instance), which, tint);
        }
        
        /// <summary>
        /// See <see cref="SetHighColor(Fentato.Interface.RgbColor)"/>.
        /// </summary>
        public virtual void SetLowColor(RgbColor color)
        {
            // SetLowColor also dispatches through the vtable, using a slot next to SetHighColor's.
            // A mismatched slot index would silently call a different virtual method.
            var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal>(0, 38, 0);
            if (ReferenceEquals(color, null))
            {
                throw new global::System.ArgumentNullException("color", "Cannot be null because it is passed by value.");
            }
            var __arg1 = color.__Instance;
            // The colour is passed by value, so the native side receives the struct's current
            // contents. It holds no reference to the managed object.
            __slot((__Instance), *(RgbColor.__Internal*) __arg1);;
        }
        
        /// <summary>
        /// See <see cref="SetHighColor(System.Byte,System.Byte,System.Byte,System.Byte)"/>.
        /// </summary>
        /// <param name="red">
        /// Type is uint8
        /// </param>
        /// <param name="green">
        /// Type is uint8
        /// </param>
        /// <param name="blue">
        /// Type is uint8
        /// </param>
        /// <param name="alpha">
        /// Type is uint8
        /// </param>
        public void SetLowColor(byte red, byte green, byte blue, byte alpha = byte.MaxValue)
        {
            // The default alpha of 255 matches SetHighColor, so the byte overloads give opaque
            // colours unless told otherwise.
            __Internal.SetLowColor((__Instance), red, green, blue, alpha);
        }
        public RgbColor LowColor()
        {
            var __ret = __Internal.LowColor((__Instance));
            // The colour comes back by value, as in HighColor().
            return RgbColor.__CreateInstance(__ret);
        }
        
        /// <summary>
        /// See <see cref="SetHighUIColor(Fentato.Interface.ColorWhich,System.Single)"/>.
        /// </summary>
        /// <param name="which">
        /// Type is <see cref="ColorWhich"/>
        /// </param>
        /// <param name="tint">
        /// Type is float
        /// </param>
        public void SetLowUIColor(ColorWhich which, float tint = 1.0f)
        {
            // The default tint of 1.0 keeps the UI colour as it is.
            __Internal.SetLowUIColor((__Instance), which, tint);
        }
        
        /// <summary>
        /// Specify how lines are drawn
        /// 
        ///  See B_BUTT_CAP, B_MITER_JOIN, etc. defined in GraphicsDefs.h
        /// </summary>
        /// <param name="lineCap">
        /// Type is <see cref="CapMode"/>
        /// </param>
        /// <param name="lineJoin">
        /// Type is <see cref="JoinMode"/>
        /// </param>
        /// <param name="miterLimit">
        /// Type is float
        /// </param>
        public void SetLineMode(CapMode lineCap, JoinMode lineJoin, float miterLimit = 10.0f)
        {
            // miterLimit defaults to 10.0 when only the cap and join modes are given.
            __Internal.SetLineMode((__Instance), lineCap, lineJoin, miterLimit);
        }
        public JoinMode LineJoinMode()
        {
            var __ret = __Internal.LineJoinMode((__Instance));
            return __ret;
        }
        public CapMode LineCapMode()
        {
            var __ret = __Internal.LineCapMode((__Instance));
            return __ret;
        }
        public float LineMiterLimit()
        {
            var __ret = __Internal.LineMiterLimit((__Instance));
            return __ret;
        }
        
        /// <summary>
        /// Specify the fill rules (used when drawing shapes)
        /// 
        ///  See B_NON_ZERO and B_EVEN_ODD, defined in GraphicsDefs.h
        /// </summary>
        /// <param name="rule">
        /// Type is int32
        /// </param>
        public void SetFillRule(int rule)
        {
            // rule is a plain int, so any value reaches the native side unchecked. The summary
            // names B_NON_ZERO and B_EVEN_ODD as the meaningful ones.
            __Internal.SetFillRule((__Instance), rule);
        }
        public int FillRule()
        {
            var __ret = __Internal.FillRule((__Instance));
            // The rule comes back as a raw int, with no mapping to an enum.
            return __ret;
        }
        
        /// <summary>
        /// Apply a translation of the view's origin (scrolling)
        /// 
        ///  The point "where" or the numbers x and y are taken to be the new "scroll"
        ///  position of the view, specifically the point in the view that will be mapped
        ///  to the top left corner of the view.  A point with both x and y set to 0 is the
        ///  initial state of the view.  So, a point {x = 10, y = 10} will cause the view
        ///  to scroll down and to the right (since the point in the view at {10, 10} will be
        ///  drawn at coordinate {0, 0} as a result).
        ///  The origin can be used to overcome the addressing limitations of BATMAP style
        ///  graphics modes by applying large offsets.
        /// </summary>
        /// <param name="where">
        /// Type is <see cref="BPoint"/>
        /// </param>
        public void SetOrigin(BPoint where)
        {
            if (ReferenceEquals(where, null))
            {
                // The parameter name reported is "@where", the escaped C# spelling, rather than
                // "where".
                throw new global::System.ArgumentNullException("@where", "Cannot be null because it is passed by value.");
            }
            var __arg0 = where.__Instance;
            // The point is passed through its native pointer. The managed BPoint is not retained
            // by the view after the call.
            __Internal.SetOrigin((__Instance), __arg0);;
        }
        
        /// <summary>
        /// Apply a translation of the view's origin (scrolling)
        /// 
        ///  The point "where" or the numbers x and y are taken to be the new "scroll"
        ///  position of the view, specifically the point in the view that will be mapped
        ///  to the top left corner of the view.  A point with both x and y set to 0 is the
        ///  initial state of the view.  So, a point {x = 10, y = 10} will cause the view
        ///  to scroll down and to the right (since the point in the view at {10, 10} will be
        ///  drawn at coordinate {0, 0} as a result).
        ///  The origin can be used to overcome the addressing limitations of BATMAP style
        ///  graphics modes by applying large offsets.
        /// </summary>
        public void SetOrigin(float x, float y)
        {
            // Per the summary, (0, 0) is the initial origin. Setting (10, 10) draws view point
            // (10, 10) at the top-left corner.
            __Internal.SetOrigin((__Instance), x, y);
        }
        public BPoint Origin()
        {
            // This is the hidden return buffer for the native Origin. It lives on this method's
            // stack only.
            var __ret = new BPoint.__Internal();
            __Internal.Origin(new __IntPtr(&__ret), (__Instance));
            // The result is built from the stack value, so it stays valid after the buffer goes
            // away.
            return BPoint.__CreateInstance(__ret);
        }
        
        /// <summary>
        /// Apply a two dimensional transform to all view drawing
        /// 
        ///  The supplied transform will be used to map all subsequent view space coordinates
        ///  and vectors.
        /// </summary>
        /// <param name="transform">
        /// Type is <see cref="BAffineTransform"/>
        /// </param>
        public void SetTransform(BAffineTransform transform)
        {
            if (ReferenceEquals(transform, null))
            {
                throw new global::System.ArgumentNullException("transform", "Cannot be null because it is passed by value.");
            }
            var __arg0 = transform.__Instance;
            // The transform is read through its pointer during the call. The per-summary effect
            // applies to all drawing that follows.
            __Internal.SetTransform((__Instance), __arg0);;
        }
        public BAffineTransform Transform()
        {
            // The native call fills this stack buffer through the hidden return pointer. The
            // buffer lives only until this method returns, so it must not be handed out by
            // address.
            var __ret = new BAffineTransform.__Internal();
            // The return buffer comes before the view pointer here, which differs from the other
            // calls. Swapping the two arguments would make the native side write through the view
            // pointer.
            __Internal.Transform(new __IntPtr(&__ret), (__Instance));
            var __retObj = BAffineTransform.__CreateInstance(__ret);
            // The returned transform struct carries a table pointer in its first word. This line
            // calls entry 6 of that table on the stack copy. It must come after __retObj is built
            // from __ret, because it runs on the very bytes __CreateInstance was given.
            Marshal.GetDelegateForFunctionPointer<Delegates.Action___IntPtr>(new __IntPtr(((void***) &__ret)[0][6]))(new __IntPtr(&__ret));
            return __retObj;
        }
        
        /// <summary>
        /// Compose translate, scale and rotate to the view transform
        /// 
        ///  Applies the view transform with incremental methods.
        ///  ("BView::SetScale" sets an absolute view transform.)
        ///  Angles are in radians.
        /// </summary>
        /// <param name="x">
        /// Type is double
        /// </param>
        /// <param name="y">
        /// Type is double
        /// </param>
        public void TranslateBy(double x, double y)
        {
            // These calls compose onto the current transform instead of replacing it. Calling
            // TranslateBy twice with (5, 0) gives a total shift of 10.
            __Internal.TranslateBy((__Instance), x, y);
        }
        public void ScaleBy(double x, double y)
        {
            // Scaling also composes. ScaleBy(2, 2) followed by ScaleBy(0.5, 0.5) returns to the
            // prior scale.
            __Internal.ScaleBy((__Instance), x, y);
        }
        
        /// <summary>
        /// See <see cref="TranslateBy(System.Double,System.Double)"/>.
        /// </summary>
        /// <param name="angleRadians">
        /// Type is double
        /// </param>
        public void RotateBy(double angleRadians)
        {
            // The angle is in radians, so a quarter turn is about 1.5708.
            __Internal.RotateBy((__Instance), angleRadians);
        }
        
        /// <summary>
        /// Get a view transform with coordinates and vectors
        /// converted with regard to a given basis space.
        /// </summary>
        public BAffineTransform TransformTo(CoordinateSpace basis)
        {
            // This is the hidden return buffer for the native TransformTo. It is valid only inside
            // this method.
            var __ret = new BAffineTransform.__Internal();
            __Internal.TransformTo(new __IntPtr(&__ret), (__Instance), basis);
            var __retObj = BAffineTransform.__CreateInstance(__ret);
            // This runs the same table entry 6 as in Transform(), on this method's own stack copy.
            // Keep it after __CreateInstance and before the return.
            Marshal.GetDelegateForFunctionPointer<Delegates.Action___IntPtr>(new __IntPtr(((void***) &__ret)[0][6]))(new __IntPtr(&__ret));
            return __retObj;
        }
        
        /// <summary>
        /// Push the current state of many drawing settings onto a state stack.
        /// 
        ///  The view maintains a stack of 'drawing states' which can be manipulated with
        ///  these two functions.  Push will record and save the following:
        ///  Pen Position; Drawing Mode; Pen Size; View Transform; Origin; Scale;
        ///  (Drawing Font; High Color; Low Color; Pattern)
        /// </summary>
        public void PushState()
        {
            // Every PushState needs a later matching PopState, so the saved settings are restored
            // in reverse order.
            __Internal.PushState((__Instance));
        }
        
        /// <summary>
        /// See <see cref="PushState"/>.
        /// </summary>
        public void PopState()
        {
            // This restores the settings saved by the most recent PushState that has not yet been
            // popped.
            __Internal.PopState((__Instance));
        }
        public void MovePenTo(BPoint pt)
        {
            if (ReferenceEquals(pt, null))
            {
                throw new global::System.ArgumentNullException("pt", "Cannot be null because it is passed by value.");
            }
            var __arg0 = pt.__Instance;
            // Passing the point by pointer means a null point is rejected above instead of
            // reaching the native side.
            __Internal.MovePenTo((__Instance), __arg0);;
        }
        public void MovePenTo(float x, float y)
        {
            __Internal.MovePenTo((__Instance), x, y);
        }
        public void MovePenBy(float x, float y)
        {
            // This moves the pen relative to its current location. MovePenTo(3, 4) followed by
            // MovePenBy(1, 1) leaves the pen at (4, 5).
            __Internal.MovePenBy((__Instance), x, y);
        }
        public BPoint PenLocation()
        {
            var __ret = new BPoint.__Internal();
            // This is the hidden return buffer for the pen location. It is copied out through
            // __CreateInstance before the method returns.
            __Internal.PenLocation(new __IntPtr(&__ret), (__Instance));
            return BPoint.__CreateInstance(__ret);
        }
        public void StrokeLine(BPoint toPoint, Pattern pattern)
        {
            if (ReferenceEquals(toPoint, null))
            {
                throw new global::System.ArgumentNullException("toPoint", "Cannot be null because it is passed by value.");
            }
            var __arg0 = toPoint.__Instance;
            if (ReferenceEquals(pattern, null))
            {
                throw new global::System.ArgumentNullException("pattern", "Cannot be null because it is passed by value.");
            }
            var __arg1 = pattern.__Instance;
            // This overload draws to toPoint from the current pen location, as it takes no start
            // point. The pattern is passed by value.
            __Internal.StrokeLine((__Instance), __arg0, *(Pattern.__Internal*) __arg1);;
        }
        public void StrokeLine(BPoint start, BPoint end, Pattern pattern)
        {
            if (ReferenceEquals(start, null))
            {
                throw new global::System.ArgumentNullException("start", "Cannot be null because it is passed by value.");
            }
            var __arg0 = start.__Instance;
            if (ReferenceEquals(end, null))
            {
                throw new global::System.ArgumentNullException("end", "Cannot be null because it is passed by value.");
            }
            var __arg1 = end.__Instance;
            if (ReferenceEquals(pattern, null))
            {
                throw new global::System.ArgumentNullException("pattern", "Cannot be null because it is passed by value.");
            }
            var __arg2 = pattern.__Instance;
            // Both ends are given here, so the stroke does not depend on the current pen location.
            __Internal.StrokeLine((__Instance), __arg0, __arg1, *(Pattern.__Internal*) __arg2);;
        }
        public void BeginLineArray(int count)
        {
            // count is handed to the native side unchecked. AddLine calls are meant to come
            // between this call and EndLineArray.
            __Internal.BeginLineArray((__Instance), count);
        }
        public void AddLine(BPoint start, BPoint end, RgbColor color)
        {
            if (ReferenceEquals(start, null))
            {
                throw new global::System.ArgumentNullException("start", "Cannot be null because it is passed by value.");
            }
            var __arg0 = start.__Instance;
            if (ReferenceEquals(end, null))
            {
                throw new global::System.ArgumentNullException("end", "Cannot be null because it is passed by value.");
            }
            var __arg1 = end.__Instance;
            if (ReferenceEquals(color, null))
            {
                throw new global::System.ArgumentNullException("color", "Cannot be null because it is passed by value.");
            }
            var __arg2 = color.__Instance;
            // The colour is passed by value for each line, so changing the RgbColor afterwards
            // does not affect lines already added.
            __Internal.AddLine((__Instance), __arg0, __arg1, *(RgbColor.__Internal*) __arg2);;
        }
        public void EndLineArray()
        {
            // This closes the batch opened by BeginLineArray.
            __Internal.EndLineArray((__Instance));
        }
        
        /// <summary>
        /// Draw a Fentato polygon.
        /// </summary>
        /// <param name="polygon">
        /// Type is <see cref="BPolygon"/>
        /// </param>
        /// <param name="closed">
        /// Type is bool
        /// </param>
        /// <param name="pattern">
        /// Type is <see cref="Pattern"/>
        /// </param>
        public void StrokePolygon(BPolygon polygon, bool closed, Pattern pattern)
        {
            // A null polygon becomes a zero pointer, while a null pattern throws. Only the pattern
            // is required on the managed side.
            var __arg0 = polygon == null ? __IntPtr.Zero : polygon.__Instance;
            if (ReferenceEquals(pattern, null))
            {
                throw new global::System.ArgumentNullException("pattern", "Cannot be null because it is passed by value.");
            }
            var __arg1 = pattern.__Instance;
            __Internal.StrokePolygon((__Instance), __arg0, closed, *(Pattern.__Internal*) __arg1);;
        }
        
        /// <summary>
        /// Draw a view space polygon.
        /// </summary>
        /// <param name="pointArray">
        /// Type is <see cref="BPoint"/>
        /// </param>
        /// <param name="numPoints">
        /// Type is int32
        /// </param>
        /// <param name="closed">
        /// Type is bool
        /// </param>
        /// <param name="pattern">
        /// Type is <see cref="Pattern"/>
        /// </param>
        public void StrokePolygon(BPoint pointArray, int numPoints, bool closed, Pattern pattern)
        {
            // pointArray is the first element of a native array. numPoints tells the native side
            // how many points to read from there, and nothing here checks that count against the
            // array.
            var __arg0 = ReferenceEquals(pointArray, null) ? __IntPtr.Zero : pointArray.__Instance;
            if (ReferenceEquals(pattern, null))
            {
                throw new global::System.ArgumentNullException("pattern", "Cannot be null because it is passed by value.");
            }
            var __arg1 = pattern.__Instance;
            __Internal.StrokePolygon((__Instance), __arg0, numPoints, closed, *(Pattern.__Internal*) __arg1);;
        }
        
        /// <summary>
        /// Draw a view space polygon.
        /// </summary>
        /// <param name="pointArray">
        /// Type is <see cref="BPoint"/>
        /// </param>
        /// <param name="numPoints">
        /// Type is int32
        /// </param>
        /// <param name="bounds">
        /// Type is <see cref="BRect"/>
        /// </param>
        /// <param name="closed">
        /// Type is bool
        /// </param>
        /// <param name="pattern">
        /// Type is <see cref="Pattern"/>
        /// </param>
        public void StrokePolygon(BPoint pointArray, int numPoints, BRect bounds, bool closed, Pattern pattern)
        {
            // The bounds rectangle is required, while the point array may be null.
            var __arg0 = ReferenceEquals(pointArray, null) ? __IntPtr.Zero : pointArray.__Instance;
            if (ReferenceEquals(bounds, null))
            {
                throw new global::System.ArgumentNullException("bounds", "Cannot be null because it is passed by value.");
            }
            var __arg2 = bounds.__Instance;
            if (ReferenceEquals(pattern, null))
            {
                throw new global::System.ArgumentNullException("pattern", "Cannot be null because it is passed by value.");
            }
            var __arg3 = pattern.__Instance;
            __Internal.StrokePolygon((__Instance), __arg0, numPoints, __arg2, closed, *(Pattern.__Internal*) __arg3);;
        }
        
        /// <summary>
        /// Fill a Fentato polygon.
        /// </summary>
        /// <param name="polygon">
        /// Type is <see cref="BPolygon"/>
        /// </param>
        /// <param name="pattern">
        /// Type is <see cref="Pattern"/>
        /// </param>
        public void FillPolygon(BPolygon polygon, Pattern pattern)
        {
            var __arg0 = polygon == null ? __IntPtr.Zero : polygon.__Instance;
            if (ReferenceEquals(pattern, null))
            {
                throw new global::System.ArgumentNullException("pattern", "Cannot be null because it is passed by value.");
            }
            var __arg1 = pattern.__Instance;
            __Internal.FillPolygon((__Instance), __arg0, *(Pattern.__Internal*) __arg1);;
        }
        
        /// <summary>
        /// Fill a view space polygon.
        /// </summary>
        /// <param name="pointArray">
        /// Type is <see cref="BPoint"/>
        /// </param>
        /// <param name="numPoints">
        /// Type is int32
        /// </param>
        /// <param name="pattern">
        /// Type is <see cref="Pattern"/>
        /// </param>
        public void FillPolygon(BPoint pointArray, int numPoints, Pattern pattern)
        {
            // The same rule as for stroking applies: numPoints elements are read starting at
            // pointArray.
            var __arg0 = ReferenceEquals(pointArray, null) ? __IntPtr.Zero : pointArray.__Instance;
            if (ReferenceEquals(pattern, null))
            {
                throw new global::System.ArgumentNullException("pattern", "Cannot be null because it is passed by value.");
            }
            var __arg1 = pattern.__Instance;
            __Internal.FillPolygon((__Instance), __arg0, numPoints, *(Pattern.__Internal*) __arg1);;
        }
        
        /// <summary>
        /// Fill a view space polygon.
        /// </summary>
        /// <param name="pointArray">
        /// Type is <see cref="BPoint"/>
        /// </param>
        /// <param name="numPoints">
        /// Type is int32
        /// </param>
        /// <param name="bounds">
        /// Type is <see cref="BRect"/>
        /// </param>
        /// <param name="pattern">
        /// Type is <see cref="Pattern"/>
        /// </param>
        public void FillPolygon(BPoint pointArray, int numPoints, BRect bounds, Pattern pattern)
        {
            var __arg0 = ReferenceEquals(pointArray, null) ? __IntPtr.Zero : pointArray.__Instance;
            if (ReferenceEquals(bounds, null))
            {
                throw new global::System.ArgumentNullException("bounds", "Cannot be null because it is passed by value.");
            }
            var __arg2 = bounds.__Instance;
            if (ReferenceEquals(pattern, null))
            {
                throw new global::System.ArgumentNullException("pattern", "Cannot be null because it is passed by value.");
            }
            var __arg3 = pattern.__Instance;
            __Internal.FillPolygon((__Instance), __arg0, numPoints, __arg2, *(Pattern.__Internal*) __arg3);;
        }
        
        /// <summary>
        /// Fill a view space polygon.
        /// </summary>
        /// <param name="polygon">
        /// Type is <see cref="BPolygon"/>
        /// </param>
        /// <param name="gradient">
        /// Type is <see cref="BGradient"/>
        /// </param>
        public void FillPolygon(BPolygon polygon, BGradient gradient)
        {
            var __arg0 = polygon == null ? __IntPtr.Zero : polygon.__Instance;
            if (ReferenceEquals(gradient, null))
            {
                // The gradient is a C++ reference, so null is refused here. A zero pointer would
                // be dereferenced on the native side.
                throw new global::System.ArgumentNullException("gradient", "Cannot be null because it is a C++ reference (&).");
            }
            var __arg1 = gradient.__Instance;
            __Internal.FillPolygon((__Instance), __arg0, __arg1);;
        }
        public void FillPolygon(BPoint pointArray, int numPoints, BGradient gradient)
        {
            // Only the point pointer may be zero. The gradient must be supplied.
            var __arg0 = ReferenceEquals(pointArray, null) ? __IntPtr.Zero : pointArray.__Instance;
            if (ReferenceEquals(gradient, null))
            {
                throw new global::System.ArgumentNullException("gradient", "Cannot be null because it is a C++ reference (&).");
            }
            var __arg1 = gradient.__Instance;
            __Internal.FillPolygon((__Instance), __arg0, numPoints, __arg1);;
        }
        public void FillPolygon(BPoint pointArray, int numPoints, BRect bounds, BGradient gradient)
        {
            var __arg0 = ReferenceEquals(pointArray, null) ? __IntPtr.Zero : pointArray.__Instance;
            if (ReferenceEquals(bounds, null))
            {
                throw new global::System.ArgumentNullException("bounds", "Cannot be null because it is passed by value.");
            }
            var __arg2 = bounds.__Instance;
            if (ReferenceEquals(gradient, null))
            {
                throw new global::System.ArgumentNullException("gradient", "Cannot be null because it is a C++ reference (&).");
            }
            var __arg3 = gradient.__Instance;
            __Internal.FillPolygon((__Instance), __arg0, numPoints, __arg2, __arg3);;
        }
        
        /// <summary>
        /// Draw a triangle.
        /// </summary>
        /// <param name="point1">
        /// Type is <see cref="BPoint"/>
        /// </param>
        /// <param name="point2">
        /// Type is <see cref="BPoint"/>
        /// </param>
        /// <param name="point3">
        /// Type is <see cref="BPoint"/>
        /// </param>
        /// <param name="bounds">
        /// Type is <see cref="BRect"/>
        /// </param>
        /// <param name="pattern">
        /// Type is <see cref="Pattern"/>
        /// </param>
        public void StrokeTriangle(BPoint point1, BPoint point2, BPoint point3, BRect bounds, Pattern pattern)
        {
            if (ReferenceEquals(point1, null))
            {
                throw new global::System.ArgumentNullException("point1", "Cannot be null because it is passed by value.");
            }
            var __arg0 = point1.__Instance;
            if (ReferenceEquals(point2, null))
            {
                throw new global::System.ArgumentNullException("point2", "Cannot be null because it is passed by value.");
            }
            var __arg1 = point2.__Instance;
            if (ReferenceEquals(point3, null))
            {
                throw new global::System.ArgumentNullException("point3", "Cannot be null because it is passed by value.");
            }
            var __arg2 = point3.__Instance;
            if (ReferenceEquals(bounds, null))
            {
                throw new global::System.ArgumentNullException("bounds", "Cannot be null because it is passed by value.");
            }
            var __arg3 = bounds.__Instance;
            if (ReferenceEquals(pattern, null))
            {
                throw new global::System.ArgumentNullException("pattern", "Cannot be null because it is passed by value.");
            }
            var __arg4 = pattern.__Instance;
            // The bounds are passed as a pointer along with the three points. All five arguments
            // must be non-null before the call.
            __Internal.StrokeTriangle((__Instance), __arg0, __arg1, __arg2, __arg3, *(Pattern.__Internal*) __arg4);;
        }
        public void StrokeTriangle(BPoint point1, BPoint point2, BPoint point3, Pattern pattern)
        {
            if (ReferenceEquals(point1, null))
            {
                throw new global::System.ArgumentNullException("point1", "Cannot be null because it is passed by value.");
            }
            var __arg0 = point1.__Instance;
            if (ReferenceEquals(point2, null))
            {
                throw new global::System.ArgumentNullException("point2", "Cannot be null because it is passed by value.");
            }
            var __arg1 = point2.__Instance;
            if (ReferenceEquals(point3, null))
            {
                throw new global::System.ArgumentNullException("point3", "Cannot be null because it is passed by value.");
            }
            var __arg2 = point3.__Instance;
            if (ReferenceEquals(pattern, null))
            {
                throw new global::System.ArgumentNullException("pattern", "Cannot be null because it is passed by value.");
            }
            var __arg3 = pattern.__Instance;
            __Internal.StrokeTriangle((__Instance), __arg0, __arg1, __arg2, *(Pattern.__Internal*) __arg3);;
        }
        
        /// <summary>
        /// Fill a triangle
        /// </summary>
        /// <param name="point1">
        /// Type is <see cref="BPoint"/>
        /// </param>
        /// <param name="point2">
        /// Type is <see cref="BPoint"/>
        /// </param>
        /// <param name="point3">
        /// Type is <see cref="BPoint"/>
        /// </param>
        /// <param name="pattern">
        /// Type is <see cref="Pattern"/>
        /// </param>
        public void FillTriangle(BPoint point1, BPoint point2, BPoint point3, Pattern pattern)
        {
            if (ReferenceEquals(point1, null))
            {
                throw new global::System.ArgumentNullException("point1", "Cannot be null because it is passed by value.");
            }
            var __arg0 = point1.__Instance;
            if (ReferenceEquals(point2, null))
            {
                throw new global::System.ArgumentNullException("point2", "Cannot be null because it is passed by value.");
            }
            var __arg1 = point2.__Instance;
            if (ReferenceEquals(point3, null))
            {
                throw new global::System.ArgumentNullException("point3", "Cannot be null because it is passed by value.");
            }
            var __arg2 = point3.__Instance;
            if (ReferenceEquals(pattern, null))
            {
                throw new global::System.ArgumentNullException("pattern", "Cannot be null because it is passed by value.");
            }
            var __arg3 = pattern.__Instance;
            __Internal.FillTriangle((__Instance), __arg0, __arg1, __arg2, *(Pattern.__Internal*) __arg3);;
        }
        public void FillTriangle(BPoint point1, BPoint point2, BPoint point3, BRect bounds, Pattern pattern)
        {
            if (ReferenceEquals(point1, null))
            {
                throw new global::System.ArgumentNullException("point1", "Cannot be null because it is passed by value.");
            }
            var __arg0 = point1.__Instance;
            if (ReferenceEquals(point2, null))
            {
                throw new global::System.ArgumentNullException("point2", "Cannot be null because it is passed by value.");
            }
            var __arg1 = point2.__Instance;
            if (ReferenceEquals(point3, null))
            {
                throw new global::System.ArgumentNullException("point3", "Cannot be null because it is passed by value.");
            }
            var __arg2 = point3.__Instance;
            if (ReferenceEquals(bounds, null))
            {
                throw new global::System.ArgumentNullException("bounds", "Cannot be null because it is passed by value.");
            }
            var __arg3 = bounds.__Instance;
            if (ReferenceEquals(pattern, null))
            {
                throw new global::System.ArgumentNullException("pattern", "Cannot be null because it is passed by value.");
            }
            var __arg4 = pattern.__Instance;
            __Internal.FillTriangle((__Instance), __arg0, __arg1, __arg2, __arg3, *(Pattern.__Internal*) __arg4);;
        }
        
        /// <summary>
        /// Fill a triangle with a gradient.
        /// </summary>
        /// <param name="point1">
        /// Type is <see cref="BPoint"/>
        /// </param>
        /// <param name="point2">
        /// Type is <see cref="BPoint"/>
        /// </param>
        /// <param name="point3">
        /// Type is <see cref="BPoint"/>
        /// </param>
        /// <param name="gradient">
        /// Type is <see cref="BGradient"/>
        /// </param>
        public void FillTriangle(BPoint point1, BPoint point2, BPoint point3, BGradient gradient)
        {
            if (ReferenceEquals(point1, null))
            {
                throw new global::System.ArgumentNullException("point1", "Cannot be null because it is passed by value.");
            }
            var __arg0 = point1.__Instance;
            if (ReferenceEquals(point2, null))
            {
                throw new global::System.ArgumentNullException("point2", "Cannot be null because it is passed by value.");
            }
            var __arg1 = point2.__Instance;
            if (ReferenceEquals(point3, null))
            {
                throw new global::System.ArgumentNullException("point3", "Cannot be null because it is passed by value.");
            }
            var __arg2 = point3.__Instance;
            if (ReferenceEquals(gradient, null))
            {
                throw new global::System.ArgumentNullException("gradient", "Cannot be null because it is a C++ reference (&).");
            }
            var __arg3 = gradient.__Instance;
            __Internal.FillTriangle((__Instance), __arg0, __arg1, __arg2, __arg3);;
        }
        public void FillTriangle(BPoint point1, BPoint point2, BPoint point3, BRect bounds, BGradient gradient)
        {
            if (ReferenceEquals(point1, null))
            {
                throw new global::System.ArgumentNullException("point1", "Cannot be null because it is passed by value.");
            }
            var __arg0 = point1.__Instance;
            if (ReferenceEquals(point2, null))
            {
                throw new global::System.ArgumentNullException("point2", "Cannot be null because it is passed by value.");
            }
            var __arg1 = point2.__Instance;
            if (ReferenceEquals(point3, null))
            {
                throw new global::System.ArgumentNullException("point3", "Cannot be null because it is passed by value.");
            }
            var __arg2 = point3.__Instance;
            if (ReferenceEquals(bounds, null))
            {
                throw new global::System.ArgumentNullException("bounds", "Cannot be null because it is passed by value.");
            }
            var __arg3 = bounds.__Instance;
            if (ReferenceEquals(gradient, null))
            {
                throw new global::System.ArgumentNullException("gradient", "Cannot be null because it is a C++ reference (&).");
            }
            var __arg4 = gradient.__Instance;
            __Internal.FillTriangle((__Instance), __arg0, __arg1, __arg2, __arg3, __arg4);;
        }
        
        /// <summary>
        /// Draw a rectangle.
        /// </summary>
        /// <param name="rect">
        /// Type is <see cref="BRect"/>
        /// </param>
        /// <param name="pattern">
        /// Type is <see cref="Pattern"/>
        /// </param>
        public void StrokeRect(BRect rect, Pattern pattern)
        {
            if (ReferenceEquals(rect, null))
            {
                throw new global::System.ArgumentNullException("rect", "Cannot be null because it is passed by value.");
            }
            var __arg0 = rect.__Instance;
            if (ReferenceEquals(pattern, null))
            {
                throw new global::System.ArgumentNullException("pattern", "Cannot be null because it is passed by value.");
            }
            var __arg1 = pattern.__Instance;
            __Internal.StrokeRect((__Instance), __arg0, *(Pattern.__Internal*) __arg1);;
        }
        
        /// <summary>
        /// Fill a rectangle with a pattern.
        /// </summary>
        /// <param name="rect">
        /// Type is <see cref="BRect"/>
        /// </param>
        /// <param name="pattern">
        /// Type is <see cref="Pattern"/>
        /// </param>
        public void FillRect(BRect rect, Pattern pattern)
        {
            if (ReferenceEquals(rect, null))
            {
                throw new global::System.ArgumentNullException("rect", "Cannot be null because it is passed by value.");
            }
            var __arg0 = rect.__Instance;
            if (ReferenceEquals(pattern, null))
            {
                throw new global::System.ArgumentNullException("pattern", "Cannot be null because it is passed by value.");
            }
            var __arg1 = pattern.__Instance;
            __Internal.FillRect((__Instance), __arg0, *(Pattern.__Internal*) __arg1);;
        }
        
        /// <summary>
        /// Fill a rectangle with a gradient.
        /// </summary>
        /// <param name="rect">
        /// Type is <see cref="BRect"/>
        /// </param>
        /// <param name="gradient">
        /// Type is <see cref="BGradient"/>
        /// </param>
        public void FillRect(BRect rect, BGradient gradient)
        {
            if (ReferenceEquals(rect, null))
            {
                throw new global::System.ArgumentNullException("rect", "Cannot be null because it is passed by value.");
            }
            var __arg0 = rect.__Instance;
            if (ReferenceEquals(gradient, null))
            {
                throw new global::System.ArgumentNullException("gradient", "Cannot be null because it is a C++ reference (&).");
            }
            var __arg1 = gradient.__Instance;
            __Internal.FillRect((__Instance), __arg0, __arg1);;
        }
        
        /// <summary>
        /// Stroke or fill a region.
        /// </summary>
        /// <param name="rectegion">
        /// Type is <see cref="BRegion"/>
        /// </param>
        /// <param name="pattern">
        /// Type is <see cref="Pattern"/>
        /// </param>
        public void FillRegion(BRegion rectegion, Pattern pattern)
        {
            // A null region becomes a zero pointer. The pattern is still required.
            var __arg0 = ReferenceEquals(rectegion, null) ? __IntPtr.Zero : rectegion.__Instance;
            if (ReferenceEquals(pattern, null))
            {
                throw new global::System.ArgumentNullException("pattern", "Cannot be null because it is passed by value.");
            }
            var __arg1 = pattern.__Instance;
            __Internal.FillRegion((__Instance), __arg0, *(Pattern.__Internal*) __arg1);;
        }
        public void FillRegion(BRegion rectegion, BGradient gradient)
        {
            // The region may be null, but the gradient reference must not be.
            var __arg0 = ReferenceEquals(rectegion, null) ? __IntPtr.Zero : rectegion.__Instance;
            if (ReferenceEquals(gradient, null))
            {
                throw new global::System.ArgumentNullException("gradient", "Cannot be null because it is a C++ reference (&).");
            }
            var __arg1 = gradient.__Instance;
            __Internal.FillRegion((__Instance), __arg0, __arg1);;
        }
        
        /// <summary>
        /// Invert a rectangle.
        /// </summary>
        /// <param name="rect">
        /// Type is <see cref="BRect"/>
        /// </param>
        public void InvertRect(BRect rect)
        {
            if (ReferenceEquals(rect, null))
            {
                throw new global::System.ArgumentNullException("rect", "Cannot be null because it is passed by value.");
            }
            var __arg0 = rect.__Instance;
            // This takes no pattern or colour, so the result depends only on what is already drawn
            // in rect.
            __Internal.InvertRect((__Instance), __arg0);;
        }
        
        /// <summary>
        /// Draw a rectangle with rounded corners.
        /// </summary>
        /// <param name="rect">
        /// Type is <see cref="BRect"/>
        /// </param>
        /// <param name="xRadius">
        /// Type is float
        /// </param>
        /// <param name="yRadius">
        /// Type is float
        /// </param>
        /// <param name="pattern">
        /// Type is <see cref="Pattern"/>
        /// </param>
        public void StrokeRoundRect(BRect rect, float xRadius, float yRadius, Pattern pattern)
        {
            if (ReferenceEquals(rect, null))
            {
                throw new global::System.ArgumentNullException("rect", "Cannot be null because it is passed by value.");
            }
            var __arg0 = rect.__Instance;
            if (ReferenceEquals(pattern, null))
            {
                throw new global::System.ArgumentNullException("pattern", "Cannot be null because it is passed by value.");
            }
            var __arg3 = pattern.__Instance;
            // The radii pass straight through with no range check.
            __Internal.StrokeRoundRect((__Instance), __arg0, xRadius, yRadius, *(Pattern.__Internal*) __arg3);;
        }
        public void FillRoundRect(BRect rect, float xRadius, float yRadius, Pattern pattern)
        {
            if (ReferenceEquals(rect, null))
            {
                throw new global::System.ArgumentNullException("rect", "Cannot be null because it is passed by value.");
            }
            var __arg0 = rect.__Instance;
            if (ReferenceEquals(pattern, null))
            {
                throw new global::System.ArgumentNullException("pattern", "Cannot be null because it is passed by value.");
            }
            var __arg3 = pattern.__Instance;
            __Internal.FillRoundRect((__Instance), __arg0, xRadius, yRadius, *(Pattern.__Internal*) __arg3);;
        }
        
        /// <summary>
        /// Fill a rectangle with rounded corners with a gradient.
        /// </summary>
        /// <param name="rect">
        /// Type is <see cref="BRect"/>
        /// </param>
        /// <param name="xRadius">
        /// Type is float
        /// </param>
        /// <param name="yRadius">
        /// Type is float
        /// </param>
        /// <param name="gradient">
        /// Type is <see cref="BGradient"/>
        /// </param>
        public void FillRoundRect(BRect rect, float xRadius, float yRadius, BGradient gradient)
        {
            if (ReferenceEquals(rect, null))
            {
                throw new global::System.ArgumentNullException("rect", "Cannot be null because it is passed by value.");
            }
            var __arg0 = rect.__Instance;
            if (ReferenceEquals(gradient, null))
            {
                throw new global::System.ArgumentNullException("gradient", "Cannot be null because it is a C++ reference (&).");
            }
            var __arg3 = gradient.__Instance;
            __Internal.FillRoundRect((__Instance), __arg0, xRadius, yRadius, __arg3);;
        }
        
        /// <summary>
        /// Draw an ellipse.
        /// </summary>
        /// <param name="center">
        /// Type is <see cref="BPoint"/>
        /// </param>
        /// <param name="xRadius">
        /// Type is float
        /// </param>
        /// <param name="yRadius">
        /// Type is float
        /// </param>
        /// <param name="pattern">
        /// Type is <see cref="Pattern"/>
        /// </param>
        public void StrokeEllipse(BPoint center, float xRadius, float yRadius, Pattern pattern)
        {
            if (ReferenceEquals(center, null))
            {
                throw new global::System.ArgumentNullException("center", "Cannot be null because it is passed by value.");
            }
            var __arg0 = center.__Instance;
            if (ReferenceEquals(pattern, null))
            {
                throw new global::System.ArgumentNullException("pattern", "Cannot be null because it is passed by value.");
            }
            var __arg3 = pattern.__Instance;
            // The centre and the two radii describe the ellipse. The BRect overload below
            // describes it by its bounding rectangle instead.
            __Internal.StrokeEllipse((__Instance), __arg0, xRadius, yRadius, *(Pattern.__Internal*) __arg3);;
        }
        public void StrokeEllipse(BRect rect, Pattern pattern)
        {
            if (ReferenceEquals(rect, null))
            {
                throw new global::System.ArgumentNullException("rect", "Cannot be null because it is passed by value.");
            }
            var __arg0 = rect.__Instance;
            if (ReferenceEquals(pattern, null))
            {
                throw new global::System.ArgumentNullException("pattern", "Cannot be null because it is passed by value.");
            }
            var __arg1 = pattern.__Instance;
            __Internal.StrokeEllipse((__Instance), __arg0, *(Pattern.__Internal*) __arg1);;
        }
        
        /// <summary>
        /// Fill an ellipse with a pattern.
        /// </summary>
        /// <param name="center">
        /// Type is <see cref="BPoint"/>
        /// </param>
        /// <param name="xRadius">
        /// Type is float
        /// </param>
        /// <param name="yRadius">
        /// Type is float
        /// </param>
        /// <param name="pattern">
        /// Type is <see cref="Pattern"/>
        /// </param>
        public void FillEllipse(BPoint center, float xRadius, float yRadius, Pattern pattern)
        {
            if (ReferenceEquals(center, null))
            {
                throw new global::System.ArgumentNullException("center", "Cannot be null because it is passed by value.");
            }
            var __arg0 = center.__Instance;
            if (ReferenceEquals(pattern, null))
            {
                throw new global::System.ArgumentNullException("pattern", "Cannot be null because it is passed by value.");
            }
            var __arg3 = pattern.__Instance;
            __Internal.FillEllipse((__Instance), __arg0, xRadius, yRadius, *(Pattern.__Internal*) __arg3);;
        }
        public void FillEllipse(BRect rect, Pattern pattern)
        {
            if (ReferenceEquals(rect, null))
            {
                throw new global::System.ArgumentNullException("rect", "Cannot be null because it is passed by value.");
            }
            var __arg0 = rect.__Instance;
            if (ReferenceEquals(pattern, null))
            {
                throw new global::System.ArgumentNullException("pattern", "Cannot be null because it is passed by value.");
            }
            var __arg1 = pattern.__Instance;
            __Internal.FillEllipse((__Instance), __arg0, *(Pattern.__Internal*) __arg1);;
        }
        
        /// <summary>
        /// Fill an ellipse with a gradient.
        /// </summary>
        /// <param name="center">
        /// Type is <see cref="BPoint"/>
        /// </param>
        /// <param name="xRadius">
        /// Type is float
        /// </param>
        /// <param name="yRadius">
        /// Type is float
        /// </param>
        /// <param name="gradient">
        /// Type is <see cref="BGradient"/>
        /// </param>
        public void FillEllipse(BPoint center, float xRadius, float yRadius, BGradient gradient)
        {
            if (ReferenceEquals(center, null))
            {
                throw new global::System.ArgumentNullException("center", "Cannot be null because it is passed by value.");
            }
            var __arg0 = center.__Instance;
            if (ReferenceEquals(gradient, null))
            {
                throw new global::System.ArgumentNullException("gradient", "Cannot be null because it is a C++ reference (&).");
            }
            var __arg3 = gradient.__Instance;
            __Internal.FillEllipse((__Instance), __arg0, xRadius, yRadius, __arg3);;
        }
        public void FillEllipse(BRect rect, BGradient gradient)
        {
            if (ReferenceEquals(rect, null))
            {
                throw new global::System.ArgumentNullException("rect", "Cannot be null because it is passed by value.");
            }
            var __arg0 = rect.__Instance;
            if (ReferenceEquals(gradient, null))
            {
                throw new global::System.ArgumentNullException("gradient", "Cannot be null because it is a C++ reference (&).");
            }
            var __arg1 = gradient.__Instance;
            __Internal.FillEllipse((__Instance), __arg0, __arg1);;
        }
        
        /// <summary>
        /// Draw an arc.
        /// </summary>
        /// <param name="center">
        /// Type is <see cref="BPoint"/>
        /// </param>
        /// <param name="xRadius">
        /// Type is float
        /// </param>
        /// <param name="yRadius">
        /// Type is float
        /// </param>
        /// <param name="startAngle">
        /// Type is float
        /// </param>
        /// <param name="arcAngle">
        /// Type is float
        /// </param>
        /// <param name="pattern">
        /// Type is <see cref="Pattern"/>
        /// </param>
        public void StrokeArc(BPoint center, float xRadius, float yRadius, float startAngle, float arcAngle, Pattern pattern)
        {
            if (ReferenceEquals(center, null))
            {
                throw new global::System.ArgumentNullException("center", "Cannot be null because it is passed by value.");
            }
            var __arg0 = center.__Instance;
            if (ReferenceEquals(pattern, null))
            {
                throw new global::System.ArgumentNullException("pattern", "Cannot be null because it is passed by value.");
            }
            var __arg5 = pattern.__Instance;
            // startAngle and arcAngle are passed unchecked as floats. Units and sign are whatever
            // the native side takes.
            __Internal.StrokeArc((__Instance), __arg0, xRadius, yRadius, startAngle, arcAngle, *(Pattern.__Internal*) __arg5);;
        }
        public void StrokeArc(BRect rect, float startAngle, float arcAngle, Pattern pattern)
        {
            if (ReferenceEquals(rect, null))
            {
                throw new global::System.ArgumentNullException("rect", "Cannot be null because it is passed by value.");
            }
            var __arg0 = rect.__Instance;
            if (ReferenceEquals(pattern, null))
            {
                throw new global::System.ArgumentNullException("pattern", "Cannot be null because it is passed by value.");
            }
            var __arg3 = pattern.__Instance;
            __Internal.StrokeArc((__Instance), __arg0, startAngle, arcAngle, *(Pattern.__Internal*) __arg3);;
        }
        
        /// <summary>
        /// Fill an arc with a pattern.
        /// </summary>
        /// <param name="center">
        /// Type is <see cref="BPoint"/>
        /// </param>
        /// <param name="xRadius">
        /// Type is float
        /// </param>
        /// <param name="yRadius">
        /// Type is float
        /// </param>
        /// <param name="startAngle">
        /// Type is float
        /// </param>
        /// <param name="arcAngle">
        /// Type is float
        /// </param>
        /// <param name="pattern">
        /// Type is <see cref="Pattern"/>
        /// </param>
        public void FillArc(BPoint center, float xRadius, float yRadius, float startAngle, float arcAngle, Pattern pattern)
        {
            if (ReferenceEquals(center, null))
            {
                throw new global::System.ArgumentNullException("center", "Cannot be null because it is passed by value.");
            }
            var __arg0 = center.__Instance;
            if (ReferenceEquals(pattern, null))
            {
                throw new global::System.ArgumentNullException("pattern", "Cannot be null because it is passed by value.");
            }
            var __arg5 = pattern.__Instance;
            __Internal.FillArc((__Instance), __arg0, xRadius, yRadius, startAngle, arcAngle, *(Pattern.__Internal*) __arg5);;
        }
        public void FillArc(BRect rect, float startAngle, float arcAngle, Pattern pattern)
        {
            if (ReferenceEquals(rect, null))
            {
                throw new global::System.ArgumentNullException("rect", "Cannot be null because it is passed by value.");
            }
            var __arg0 = rect.__Instance;
            if (ReferenceEquals(pattern, null))
            {
                throw new global::System.ArgumentNullException("pattern", "Cannot be null because it is passed by value.");
            }
            var __arg3 = pattern.__Instance;
            __Internal.FillArc((__Instance), __arg0, startAngle, arcAngle, *(Pattern.__Internal*) __arg3);;
        }
        
        /// <summary>
        /// Fill an arc with a gradient.
        /// </summary>
        /// <param name="center">
        /// Type is <see cref="BPoint"/>
        /// </param>
        /// <param name="xRadius">
        /// Type is float
        /// </param>
        /// <param name="yRadius">
        /// Type is float
        /// </param>
        /// <param name="startAngle">
        /// Type is float
        /// </param>
        /// <param name="arcAngle">
        /// Type is float
        /// </param>
        /// <param name="gradient">
        /// Type is <see cref="BGradient"/>
        /// </param>
        public void FillArc(BPoint center, float xRadius, float yRadius, float startAngle, float arcAngle, BGradient gradient)
        {
            if (ReferenceEquals(center, null))
            {
                throw new global::System.ArgumentNullException("center", "Cannot be null because it is passed by value.");
            }
            var __arg0 = center.__Instance;
            if (ReferenceEquals(gradient, null))
            {
                throw new global::System.ArgumentNullException("gradient", "Cannot be null because it is a C++ reference (&).");
            }
            var __arg5 = gradient.__Instance;
            __Internal.FillArc((__Instance), __arg0, xRadius, yRadius, startAngle, arcAngle, __arg5);;
        }
        public void FillArc(BRect rect, float startAngle, float arcAngle, BGradient gradient)
        {
            if (ReferenceEquals(rect, null))
            {
                throw new global::System.ArgumentNullException("rect", "Cannot be null because it is passed by value.");
            }
            var __arg0 = rect.__Instance;
            if (ReferenceEquals(gradient, null))
            {
                throw new global::System.ArgumentNullException("gradient", "Cannot be null because it is a C++ reference (&).");
            }
            var __arg3 = gradient.__Instance;
            __Internal.FillArc((__Instance), __arg0, startAngle, arcAngle, __arg3);;
        }
        
        /// <summary>
        /// Draw a Bezier curve.
        /// </summary>
        /// <param name="controlPoints">
        /// Type is <see cref="BPoint"/>
        /// </param>
        /// <param name="pattern">
        /// Type is <see cref="Pattern"/>
        /// </param>
        public void StrokeBezier(BPoint controlPoints, Pattern pattern)
        {
            // controlPoints is a pointer to the first of several points. No count is passed, so
            // the native side reads a fixed number of points from there.
            var __arg0 = ReferenceEquals(controlPoints, null) ? __IntPtr.Zero : controlPoints.__Instance;
            if (ReferenceEquals(pattern, null))
            {
                throw new global::System.ArgumentNullException("pattern", "Cannot be null because it is passed by value.");
            }
            var __arg1 = pattern.__Instance;
            __Internal.StrokeBezier((__Instance), __arg0, *(Pattern.__Internal*) __arg1);;
        }
        
        /// <summary>
        /// Fill a Bezier curve with a pattern.
        /// </summary>
        /// <param name="controlPoints">
        /// Type is <see cref="BPoint"/>
        /// </param>
        /// <param name="pattern">
        /// Type is <see cref="Pattern"/>
        /// </param>
        public void FillBezier(BPoint controlPoints, Pattern pattern)
        {
            // As with StrokeBezier, a fixed number of points is read from controlPoints, and a
            // null becomes a zero pointer.
            var __arg0 = ReferenceEquals(controlPoints, null) ? __IntPtr.Zero : controlPoints.__Instance;
            if (ReferenceEquals(pattern, null))
            {
                throw new global::System.ArgumentNullException("pattern", "Cannot be null because it is passed by value.");
            }
            var __arg1 = pattern.__Instance;
            __Internal.FillBezier((__Instance), __arg0, *(Pattern.__Internal*) __arg1);;
        }
        
        /// <summary>
        /// Fill a Bezier curve with a gradient.
        /// </summary>
        /// <param name="controlPoints">
        /// Type is <see cref="BPoint"/>
        /// </param>
        /// <param name="gradient">
        /// Type is <see cref="BGradient"/>
        /// </param>
        public void FillBezier(BPoint controlPoints, BGradient gradient)
        {
            var __arg0 = ReferenceEquals(controlPoints, null) ? __IntPtr.Zero : controlPoints.__Instance;
            if (ReferenceEquals(gradient, null))
            {
                throw new global::System.ArgumentNullException("gradient", "Cannot be null because it is a C++ reference (&).");
            }
            var __arg1 = gradient.__Instance;
            __Internal.FillBezier((__Instance), __arg0, __arg1);;
        }
        
        /// <summary>
        /// Draw a shape (not a shape object).
        /// </summary>
        /// <param name="shape">
        /// Type is <see cref="BShape"/>
        /// </param>
        /// <param name="pattern">
        /// Type is <see cref="Pattern"/>
        /// </param>
        public void StrokeShape(BShape shape, Pattern pattern)
        {
            // A null shape is passed on as a zero pointer, while a null pattern throws.
            var __arg0 = ReferenceEquals(shape, null) ? __IntPtr.Zero : shape.__Instance;
            if (ReferenceEquals(pattern, null))
            {
                throw new global::System.ArgumentNullException("pattern", "Cannot be null because it is passed by value.");
            }
            var __arg1 = pattern.__Instance;
            __Internal.StrokeShape((__Instance), __arg0, *(Pattern.__Internal*) __arg1);;
        }
        
        /// <summary>
        /// Fill a shape with a pattern.
        /// </summary>
        /// <param name="shape">
        /// Type is <see cref="BShape"/>
        /// </param>
        /// <param name="pattern">
        /// Type is <see cref="Pattern"/>
        /// </param>
        public void FillShape(BShape shape, Pattern pattern)
        {
            var __arg0 = ReferenceEquals(shape, null) ? __IntPtr.Zero : shape.__Instance;
            if (ReferenceEquals(pattern, null))
            {
                throw new global::System.ArgumentNullException("pattern", "Cannot be null because it is passed by value.");
            }
            var __arg1 = pattern.__Instance;
            __Internal.FillShape((__Instance), __arg0, *(Pattern.__Internal*) __arg1);;
        }
        public void FillShape(BShape shape, BGradient gradient)
        {
            // A null shape is allowed here, but the gradient reference is required.
            var __arg0 = ReferenceEquals(shape, null) ? __IntPtr.Zero : shape.__Instance;
            if (ReferenceEquals(gradient, null))
            {
                throw new global::System.ArgumentNullException("gradient", "Cannot be null because it is a C++ reference (&).");
            }
            var __arg1 = gradient.__Instance;
            __Internal.FillShape((__Instance), __arg0, __arg1);;
        }
    }
}
