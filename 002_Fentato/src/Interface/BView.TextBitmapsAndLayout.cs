using Fentato.App;
using Fentato.Support;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Delegates = Fentato.Interface.Delegates;

namespace Fentato.Interface
{
    /// <summary>
    /// <para>This class draws on the screen. But first and foremost it is a BHandler
    /// that receives messages.  Both are possible because BView inherits from
    /// both BHandler and BArchivable.  BViews are scriptable as well.</para>
    ///
    /// <para>A BWindow can hold any number of nested BViews, which are are inserted
    /// into the BWindow's view hierarchy with BView::AddChild().</para>
    /// </summary>
    /// <remarks>
    /// Inherits from <see cref="BHandler"/> and <see
    /// cref="Fentato::App.BArchivable"/>.
    /// </remarks>
    public partial class BView : BHandler, IDisposable
    {
        /// <summary>
        /// Copies the rectangle, 'src' in the view, to 'dst', under the effect
        /// of the current view transform.
        /// </summary>
        public void CopyBits(BRect src, BRect dst)
        {
            // A BRect passed by value to native code has no null form, so a missing rectangle is
            // rejected here instead of being sent as a zero pointer.
            if (ReferenceEquals(src, null))
                throw new global::System.ArgumentNullException("src", "Cannot be null because it is passed by value.");
            var __arg1 = src.__Instance;
            if (ReferenceEquals(dst, null))
                throw new global::System.ArgumentNullException("dst", "Cannot be null because it is passed by value.");
            var __arg2 = dst.__Instance;
            __Internal.CopyBits(__Instance, __arg1, __arg2);
        }

        public unsafe void DrawBitmapAsync(BBitmap aBitmap, BRect bitmapRect, BRect viewRect, uint options)
        {
            // The bitmap is passed as a pointer, so null is sent as a zero pointer rather than
            // rejected. The rectangles below cannot be null.
            var __arg0 = ReferenceEquals(aBitmap, null) ? global::System.IntPtr.Zero : aBitmap.__Instance;
            if (ReferenceEquals(bitmapRect, null))
                throw new global::System.ArgumentNullException("bitmapRect", "Cannot be null because it is passed by value.");
            var __arg1 = bitmapRect.__Instance;
            if (ReferenceEquals(viewRect, null))
                throw new global::System.ArgumentNullException("viewRect", "Cannot be null because it is passed by value.");
            var __arg2 = viewRect.__Instance;
            // The rectangles are dereferenced into their native structs and copied onto the call,
            // so later changes to the managed objects do not affect this draw.
            __Internal.DrawBitmapAsync(__Instance, __arg0, __arg1, __arg2, options);
        }

        public unsafe void DrawBitmapAsync(BBitmap aBitmap, BRect bitmapRect, BRect viewRect)
        {
            var __arg0 = ReferenceEquals(aBitmap, null) ? global::System.IntPtr.Zero : aBitmap.__Instance;
            if (ReferenceEquals(bitmapRect, null))
                throw new global::System.ArgumentNullException("bitmapRect", "Cannot be null because it is passed by value.");
            var __arg1 = bitmapRect.__Instance;
            if (ReferenceEquals(viewRect, null))
                throw new global::System.ArgumentNullException("viewRect", "Cannot be null because it is passed by value.");
            var __arg2 = viewRect.__Instance;
            __Internal.DrawBitmapAsync(__Instance, __arg0, __arg1, __arg2);
        }

        public unsafe void DrawBitmapAsync(BBitmap aBitmap, BRect viewRect)
        {
            var __arg0 = ReferenceEquals(aBitmap, null) ? global::System.IntPtr.Zero : aBitmap.__Instance;
            if (ReferenceEquals(viewRect, null))
                throw new global::System.ArgumentNullException("viewRect", "Cannot be null because it is passed by value.");
            var __arg1 = viewRect.__Instance;
            __Internal.DrawBitmapAsync(__Instance, __arg0, __arg1);
        }

        public unsafe void DrawBitmapAsync(BBitmap aBitmap, BPoint where)
        {
            var __arg0 = ReferenceEquals(aBitmap, null) ? global::System.IntPtr.Zero : aBitmap.__Instance;
            if (ReferenceEquals(where, null))
                throw new global::System.ArgumentNullException("@where", "Cannot be null because it is passed by value.");
            var __arg1 = where.__Instance;
            // This overload uses the point-taking native entry, which is why it differs from the
            // rectangle forms.
            __Internal.DrawBitmapAsync_1(__Instance, __arg0, __arg1);
        }

        public void DrawBitmapAsync(BBitmap aBitmap)
        {
            var __arg0 = ReferenceEquals(aBitmap, null) ? global::System.IntPtr.Zero : aBitmap.__Instance;
            __Internal.DrawBitmapAsync(__Instance, __arg0);
        }

        public unsafe void DrawBitmap(BBitmap aBitmap, BRect bitmapRect, BRect viewRect, uint options)
        {
            // This has the same null rules as the asynchronous variant: a null bitmap becomes a
            // zero pointer, and the rectangles are required.
            var __arg0 = ReferenceEquals(aBitmap, null) ? global::System.IntPtr.Zero : aBitmap.__Instance;
            if (ReferenceEquals(bitmapRect, null))
                throw new global::System.ArgumentNullException("bitmapRect", "Cannot be null because it is passed by value.");
            var __arg1 = bitmapRect.__Instance;
            if (ReferenceEquals(viewRect, null))
                throw new global::System.ArgumentNullException("viewRect", "Cannot be null because it is passed by value.");
            var __arg2 = viewRect.__Instance;
            __Internal.DrawBitmap(__Instance, __arg0, __arg1, __arg2, options);
        }

        public unsafe void DrawBitmap(BBitmap aBitmap, BRect bitmapRect, BRect viewRect)
        {
            var __arg0 = ReferenceEquals(aBitmap, null) ? global::System.IntPtr.Zero : aBitmap.__Instance;
            if (ReferenceEquals(bitmapRect, null))
                throw new global::System.ArgumentNullException("bitmapRect", "Cannot be null because it is passed by value.");
            var __arg1 = bitmapRect.__Instance;
            if (ReferenceEquals(viewRect, null))
                throw new global::System.ArgumentNullException("viewRect", "Cannot be null because it is passed by value.");
            var __arg2 = viewRect.__Instance;
            __Internal.DrawBitmap(__Instance, __arg0, __arg1, __arg2);
        }

        public unsafe void DrawBitmap(BBitmap aBitmap, BRect viewRect)
        {
            var __arg0 = ReferenceEquals(aBitmap, null) ? global::System.IntPtr.Zero : aBitmap.__Instance;
            if (ReferenceEquals(viewRect, null))
                throw new global::System.ArgumentNullException("viewRect", "Cannot be null because it is passed by value.");
            var __arg1 = viewRect.__Instance;
            __Internal.DrawBitmap(__Instance, __arg0, __arg1);
        }

        public unsafe void DrawBitmap(BBitmap aBitmap, BPoint where)
        {
            var __arg0 = ReferenceEquals(aBitmap, null) ? global::System.IntPtr.Zero : aBitmap.__Instance;
            if (ReferenceEquals(where, null))
                throw new global::System.ArgumentNullException("@where", "Cannot be null because it is passed by value.");
            var __arg1 = where.__Instance;
            // This is the point-taking native entry, as in DrawBitmapAsync.
            __Internal.DrawBitmap_1(__Instance, __arg0, __arg1);
        }

        public void DrawBitmap(BBitmap aBitmap)
        {
            var __arg0 = ReferenceEquals(aBitmap, null) ? global::System.IntPtr.Zero : aBitmap.__Instance;
            __Internal.DrawBitmap(__Instance, __arg0);
        }

        public unsafe void DrawTiledBitmapAsync(BBitmap aBitmap, BRect viewRect, BPoint phase)
        {
            // The phase is required because it is copied by value. The bitmap may be null.
            var __arg0 = ReferenceEquals(aBitmap, null) ? global::System.IntPtr.Zero : aBitmap.__Instance;
            if (ReferenceEquals(viewRect, null))
                throw new global::System.ArgumentNullException("viewRect", "Cannot be null because it is passed by value.");
            var __arg1 = viewRect.__Instance;
            if (ReferenceEquals(phase, null))
                throw new global::System.ArgumentNullException("phase", "Cannot be null because it is passed by value.");
            var __arg2 = phase.__Instance;
            __Internal.DrawTiledBitmapAsync(__Instance, __arg0, __arg1, __arg2);
        }

        public unsafe void DrawTiledBitmap(BBitmap aBitmap, BRect viewRect, BPoint phase)
        {
            // The phase is required because it is copied by value. The bitmap may be null.
            var __arg0 = ReferenceEquals(aBitmap, null) ? global::System.IntPtr.Zero : aBitmap.__Instance;
            if (ReferenceEquals(viewRect, null))
                throw new global::System.ArgumentNullException("viewRect", "Cannot be null because it is passed by value.");
            var __arg1 = viewRect.__Instance;
            if (ReferenceEquals(phase, null))
                throw new global::System.ArgumentNullException("phase", "Cannot be null because it is passed by value.");
            var __arg2 = phase.__Instance;
            __Internal.DrawTiledBitmap(__Instance, __arg0, __arg1, __arg2);
        }

        /// <summary>
        /// <para>Renders a char at the pen location. This char is assumed to be
        /// from a single-byte encoded UTF-8 (ASCII). There is no variant for
        /// multi-byte char rendering, DrawString() is a better option for that.</para>
        /// </summary>
        /// <param name="aChar">The char to be rendered on screen.</param>
        public void DrawChar(char aChar)
        {
            // Convert.ToSByte accepts only characters from 0 to 127. For example, 'A' (65) passes,
            // while 'é' (233) throws OverflowException before anything is drawn.
            var __arg0 = global::System.Convert.ToSByte(aChar);
            __Internal.DrawChar(__Instance, __arg0);
        }

        /// <summary>
        /// <para>Renders a char at the pen location. This char is assumed to be
        /// from a single-byte encoded UTF-8 (ASCII). There is no variant for
        /// multi-byte char rendering, DrawString() is a better option for that.
        /// The BPoint is the lower-left corner of the character, not the pen
        /// location.</para>
        /// </summary>
        /// <param name="aChar">The char to be rendered on screen.</param>
        /// <param name="location">
        /// The point on the screen where the char will be drawn.
        /// </param>
        public void DrawChar(char aChar, BPoint location)
        {
            // The same range rule applies here: characters above 127 throw before the location is
            // checked.
            var __arg0 = global::System.Convert.ToSByte(aChar);
            if (ReferenceEquals(location, null))
                throw new global::System.ArgumentNullException("location", "Cannot be null because it is passed by value.");
            var __arg1 = location.__Instance;
            __Internal.DrawChar(__Instance, __arg0, __arg1);
        }

        /// <summary>
        /// <para>Renders the string at the pen location, using the mechanisms
        /// provided by the current font.</para>
        /// <para>The first variant uses the character escapement (which is normally
        /// the width of a character), but which may be modified with the
        /// delta point, which applies additional displacement to each
        /// character (on top of the escapement). On output, the delta is
        /// modified so that the next call to DrawString() would have the pen
        /// in the same location it is at the of this call (so if UTF-8 is the
        /// encoding, a closed loop of 256 calls using the output delta would
        /// have the pen around the same position it was when the loop
        /// started), therefore the code below draws a double-struck "A":</para>
        /// <code>
        /// EscapementDelta delta = { 0.0, 0.0 };
        /// view->DrawString("A", &delta);
        /// view->DrawString("A", &delta);
        /// </code>
        /// <para>The third variant hook below allows you to do the equivalent:</para>
        /// <code>
        /// for (int i = 0; i &lt; numStrings; i++) 
        /// view->DrawString(operatorString[i], offsetArray[i]);
        /// </code>
        ///
        /// <para>Note that the advantage to using these methods is that kerning is
        /// performed properly by the font system. If pen locations are
        /// explicitly set (see StrokeLine()) for each character, the advanced
        /// text rendering options of the font system are not available. What
        /// this means is that the following three snippets will look
        /// different.</para>
        /// </summary>
        /// <param name="string">NULL terminated string to draw.</param>
        /// <param name="delta">
        /// Additional character escapement displacement, which after call,
        /// represents the resulting pen displacement capable of closing a
        /// loop. See BFont::GetEscapements() for more information.
        /// </param>
        public unsafe void DrawString(string @string, EscapementDelta delta = null)
        {
            // A null delta is sent as a zero pointer, so no escapement adjustment is read or
            // written back.
            var __arg1 = ReferenceEquals(delta, null) ? global::System.IntPtr.Zero : delta.__Instance;
            __Internal.DrawString(__Instance, @string, __arg1);
        }

        /// <summary>
        /// <para>Renders the string at the pen location, using the mechanisms
        /// provided by the current font.</para>
        /// <para>The first variant uses the character escapement (which is normally
        /// the width of a character), but which may be modified with the
        /// delta point, which applies additional displacement to each
        /// character (on top of the escapement). On output, the delta is
        /// modified so that the next call to DrawString() would have the pen
        /// in the same location it is at the of this call (so if UTF-8 is the
        /// encoding, a closed loop of 256 calls using the output delta would
        /// have the pen around the same position it was when the loop
        /// started), therefore the code below draws a double-struck "A":</para>
        /// <code>
        /// EscapementDelta delta = { 0.0, 0.0 };
        /// view->DrawString("A", &amp;delta);
        /// view->DrawString("A", &amp;delta);
        /// </code>
        /// <para>The third variant hook below allows you to do the equivalent:</para>
        /// <code>
        /// for (int i = 0; i &lt; numStrings; i++) 
        /// view->DrawString(operatorString[i], offsetArray[i]);
        /// </code>
        ///
        /// <para>Note that the advantage to using these methods is that kerning is
        /// performed properly by the font system. If pen locations are
        /// explicitly set (see StrokeLine()) for each character, the advanced
        /// text rendering options of the font system are not available. What
        /// this means is that the following three snippets will look
        /// different.</para>
        /// </summary>
        /// <param name="string">NULL terminated string to draw.</param>
        /// <param name="location">Drawing location.</param>
        /// <param name="delta">
        /// Additional character escapement displacement, which after call,
        /// represents the resulting pen displacement capable of closing a
        /// loop. See BFont::GetEscapements() for more information.
        /// </param>
        public unsafe void DrawString(string @string, BPoint location, EscapementDelta delta = null)
        {
            if (ReferenceEquals(location, null))
                throw new global::System.ArgumentNullException("location", "Cannot be null because it is passed by value.");
            var __arg1 = location.__Instance;
            // The location is required because it is copied by value. The delta stays optional.
            var __arg2 = ReferenceEquals(delta, null) ? global::System.IntPtr.Zero : delta.__Instance;
            __Internal.DrawString(__Instance, @string, __arg1, __arg2);
        }

        /// <summary>
        /// <para>Renders the string at the pen location, using the mechanisms
        /// provided by the current font.</para>
        /// <para>The first variant uses the character escapement (which is normally
        /// the width of a character), but which may be modified with the
        /// delta point, which applies additional displacement to each
        /// character (on top of the escapement). On output, the delta is
        /// modified so that the next call to DrawString() would have the pen
        /// in the same location it is at the of this call (so if UTF-8 is the
        /// encoding, a closed loop of 256 calls using the output delta would
        /// have the pen around the same position it was when the loop
        /// started), therefore the code below draws a double-struck "A":</para>
        /// <code>
        /// EscapementDelta delta = { 0.0, 0.0 };
        /// view->DrawString("A", &amp;delta);
        /// view->DrawString("A", &amp;delta);
        /// </code>
        /// <para>The third variant hook below allows you to do the equivalent:</para>
        /// <code>
        /// for (int i = 0; i &lt; numStrings; i++) 
        /// view->DrawString(operatorString[i], offsetArray[i]);
        /// </code>
        ///
        /// <para>Note that the advantage to using these methods is that kerning is
        /// performed properly by the font system. If pen locations are
        /// explicitly set (see StrokeLine()) for each character, the advanced
        /// text rendering options of the font system are not available. What
        /// this means is that the following three snippets will look
        /// different.</para>
        /// </summary>
        /// <param name="string">
        /// String to draw, not necessarily terminated (see NOTE below).
        /// </param>
        /// <param name="length">
        /// Number of characters to process, which may not be all the
        /// characters contained in `string`. Note that this is not an upper
        /// bound on the number of characters processed by the rendering
        /// engine, there may be internal processing beyond the value of
        /// `length` (see NOTE below).
        /// </param>
        /// <param name="delta">
        /// Additional character escapement displacement, which after call,
        /// represents the resulting pen displacement capable of closing a
        /// loop. See BFont::GetEscapements() for more information.
        /// </param>
        public unsafe void DrawString(string @string, int length, EscapementDelta delta = null)
        {
            var __arg1 = ReferenceEquals(delta, null) ? global::System.IntPtr.Zero : delta.__Instance;
            // The length is forwarded as given; no bound against the string's length is applied
            // here.
            __Internal.DrawString(__Instance, @string, length, __arg1);
        }

        /// <summary>
        /// <para>Renders the first length characters of the string at the given
        /// location, using the mechanisms provided by the current font.</para>
        /// </summary>
        /// <param name="string">String to draw.</param>
        /// <param name="length">Number of characters to process.</param>
        /// <param name="location">Drawing location.</param>
        /// <param name="delta">
        /// Additional character escapement displacement, which after call,
        /// represents the resulting pen displacement capable of closing a
        /// loop. See BFont::GetEscapements() for more information.
        /// </param>
        public void DrawString(string @string, int length, BPoint location, EscapementDelta delta = null)
        {
            if (ReferenceEquals(location, null))
                throw new global::System.ArgumentNullException("location", "Cannot be null because it is passed by value.");
            var __arg2 = location.__Instance;
            var __arg3 = ReferenceEquals(delta, null) ? global::System.IntPtr.Zero : delta.__Instance;
            __Internal.DrawString(__Instance, @string, length, __arg2, __arg3);
        }

        /// <summary>
        /// <para>Renders the string at the pen location, using the mechanisms
        /// provided by the current font.</para>
        /// <para>The first variant uses the character escapement (which is normally
        /// the width of a character), but which may be modified with the
        /// delta point, which applies additional displacement to each
        /// character (on top of the escapement). On output, the delta is
        /// modified so that the next call to DrawString() would have the pen
        /// in the same location it is at the of this call (so if UTF-8 is the
        /// encoding, a closed loop of 256 calls using the output delta would
        /// have the pen around the same position it was when the loop
        /// started), therefore the code below draws a double-struck "A":</para>
        /// <code>
        /// EscapementDelta delta = { 0.0, 0.0 };
        /// view->DrawString("A", &amp;delta);
        /// view->DrawString("A", &amp;delta);
        /// </code>
        /// <para>The third variant hook below allows you to do the equivalent:</para>
        /// <code>
        /// for (int i = 0; i &lt; numStrings; i++) 
        /// view->DrawString(operatorString[i], offsetArray[i]);
        /// </code>
        ///
        /// <para>Note that the advantage to using these methods is that kerning is
        /// performed properly by the font system. If pen locations are
        /// explicitly set (see StrokeLine()) for each character, the advanced
        /// text rendering options of the font system are not available. What
        /// this means is that the following three snippets will look
        /// different.</para>
        /// </summary>
        /// <param name="string">
        /// String to draw, not necessarily terminated (see NOTE below).
        /// </param>
        /// <param name="locations">
        /// Pointer to array of positions having (at a minimum)
        /// `numBytes` elements. See NOTE below.
        /// </param>
        /// <param name="locationCount">
        /// Size of the locations array. See NOTE below.
        /// </param>
        public unsafe void DrawString(string @string, BPoint locations, int locationCount)
        {
            // Only the first point's pointer is passed. Native code reads locationCount
            // consecutive points starting from it.
            var __arg1 = ReferenceEquals(locations, null) ? global::System.IntPtr.Zero : locations.__Instance;
            __Internal.DrawString(__Instance, @string, __arg1, locationCount);
        }

        /// <summary>
        /// <para>Renders the string at the pen location, using the mechanisms
        /// provided by the current font.</para>
        /// <para>The first variant uses the character escapement (which is normally
        /// the width of a character), but which may be modified with the
        /// delta point, which applies additional displacement to each
        /// character (on top of the escapement). On output, the delta is
        /// modified so that the next call to DrawString() would have the pen
        /// in the same location it is at the of this call (so if UTF-8 is the
        /// encoding, a closed loop of 256 calls using the output delta would
        /// have the pen around the same position it was when the loop
        /// started), therefore the code below draws a double-struck "A":</para>
        /// <code>
        /// EscapementDelta delta = { 0.0, 0.0 };
        /// view->DrawString("A", &amp;delta);
        /// view->DrawString("A", &amp;delta);
        /// </code>
        /// <para>The third variant hook below allows you to do the equivalent:</para>
        /// <code>
        /// for (int i = 0; i &lt; numStrings; i++) 
        /// view->DrawString(operatorString[i], offsetArray[i]);
        /// </code>
        ///
        /// <para>Note that the advantage to using these methods is that kerning is
        /// performed properly by the font system. If pen locations are
        /// explicitly set (see StrokeLine()) for each character, the advanced
        /// text rendering options of the font system are not available. What
        /// this means is that the following three snippets will look
        /// different.</para>
        /// </summary>
        /// <param name="string">
        /// String to draw, not necessarily terminated (see NOTE below).
        /// </param>
        /// <param name="length">
        /// Number of characters to process, which may not be all the
        /// characters contained in `string`. Note that this is not an upper
        /// bound on the number of characters processed by the rendering
        /// engine, there may be internal processing beyond the value of
        /// `length` (see NOTE below).
        /// </param>
        /// <param name="locations">
        /// Pointer to array of positions having (at a minimum)
        /// `numBytes` elements. See NOTE below.
        /// </param>
        /// <param name="locationCount">
        /// Size of the locations array. See NOTE below.
        /// </param>
        public unsafe void DrawString(string @string, int length, BPoint locations, int locationCount)
        {
            // As in the overload without length, the pointer to one BPoint stands for the start of
            // an array of locationCount points.
            var __arg2 = ReferenceEquals(locations, null) ? global::System.IntPtr.Zero : locations.__Instance;
            __Internal.DrawString(__Instance, @string, length, __arg2, locationCount);
        }

        /// <summary>
        /// <para>Changes the font used when writing to the BView. The third OPTIONAL
        /// mask argument tells which aspects of the font have to be changed,
        /// and which ones are to be used from the specified instance. It
        /// defaults to taking all aspects from the BFont instance (B_FONT_ALL).</para>
        /// </summary>
        /// <param name="font">
        /// Pointer to an instance of a BFont, which aspects to use and which to
        /// ignore can be configured with the mask argument.
        /// </param>
        /// <param name="mask">
        /// Which aspects to take from the specified instance. Use the enumerated
        /// ones in <see cref="Enum::font_mask"/>.
        /// </param>
        public virtual unsafe void SetFont(BFont font, uint mask = 511)
        {
            // Virtual methods are called through the native virtual method table rather than a
            // direct export, so a native subclass's override is the one that runs. The slot number
            // must match this method's position in the native table. Any other number silently
            // calls a different native method with these arguments.
            var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr___IntPtr_uint>(0, 39, 0);
            var __arg0 = ReferenceEquals(font, null) ? global::System.IntPtr.Zero : font.__Instance;
            __slot(__Instance, __arg0, mask);
        }

        /// <summary>
        /// <para>Copies the current font into the specified instance of BFont.</para>
        /// </summary>
        /// <param name="font">
        /// Pointer to an instance of a BFont that is to receive the current font.
        /// </param>
        public unsafe void GetFont(BFont font)
        {
            // The current font is written into the given object. A null object is passed as a zero
            // pointer.
            var __arg0 = ReferenceEquals(font, null) ? global::System.IntPtr.Zero : font.__Instance;
            __Internal.GetFont(__Instance, __arg0);
        }

        /// <summary>
        /// <para>Truncate the string according to the specified mode to fit the
        /// passed width. The result is written to '*string'. This assumes
        /// that the string is the terminating string. If there are multiple
        /// strings which would be written sequentially, the string
        /// pre-truncated in this way may have additional fixing before it will
        /// actually look truncated in the desired mode.</para>
        /// </summary>
        public unsafe void TruncateString(BString in_out, uint mode, float width)
        {
            // The string is modified in place through its native pointer, so the caller's BString
            // holds the truncated text afterwards.
            var __arg0 = ReferenceEquals(in_out, null) ? global::System.IntPtr.Zero : in_out.__Instance;
            __Internal.TruncateString(__Instance, __arg0, mode, width);
        }

        /// <summary>
        /// <para>Check how long the given string would have with the current font
        /// if rendered.</para>
        /// </summary>
        /// <returns>
        /// <para>The horizontal escapement that a string drawn in a view would
        /// have, or '0' if the string argument is NULL.</para>
        /// </returns>
        public unsafe float StringWidth(string @string)
        {
            return __Internal.StringWidth(__Instance, @string);
        }

        /// <summary>
        /// <para>Check how long the first length characters of the given string
        /// would have with the current font if rendered.</para>
        /// </summary>
        /// <returns>
        /// <para>The horizontal escapement that the first length bytes of a string
        /// drawn in a view would have.</para>
        /// </returns>
        public unsafe float StringWidth(string @string, int length)
        {
            return __Internal.StringWidth(__Instance, @string, length);
        }

        /// <summary>
        /// <para>This API is provided for efficiency only. Internally, it is
        /// identical to calling StringWidth() numStrings times in a
        /// row.</para>
        /// </summary>
        public unsafe void GetStringWidths(string[] stringArray, int[] lengthArray, int numStrings, float[] widthArray)
        {
            // This call fills widthArray with one entry per string. All three arrays must hold at
            // least numStrings elements, because native code indexes them up to that count.
            __Internal.GetStringWidths(__Instance, stringArray, lengthArray, numStrings, widthArray);
        }

        /// <summary>
        /// <para>Changes the size of the current font in the view.</para>
        /// </summary>
        /// <param name="size">
        /// The size to be set, in pts., between 1.0 and 32768.0.
        /// </param>
        public void SetFontSize(float size)
        {
            __Internal.SetFontSize(__Instance, size);
        }

        public void ForceFontAliasing(bool enable)
        {
            __Internal.ForceFontAliasing(__Instance, enable);
        }

        /// <summary>
        /// <para>Gets the current values for some font measurements. It gives the
        /// ascent, descent, and leading for the current font.</para>
        /// </summary>
        /// <param name="height">height is a pointer to the struct font_height .</param>
        public unsafe void GetFontHeight(FontHeight height)
        {
            // The ascent, descent and leading are written into the given struct.
            var __arg0 = ReferenceEquals(height, null) ? global::System.IntPtr.Zero : height.__Instance;
            __Internal.GetFontHeight(__Instance, __arg0);
        }

        /// <summary>
        /// <para>Inavalidates view to be drawn again, results in Draw, DrawAfterChildren
        /// being called from the draw thread. Not safe to be called from the draw thread.</para>
        /// </summary>
        /// <param name="invalRect">The region that needs to be updated.</param>
        public void Invalidate(BRect invalRect)
        {
            if (ReferenceEquals(invalRect, null))
                throw new global::System.ArgumentNullException("invalRect", "Cannot be null because it is passed by value.");
            var __arg0 = invalRect.__Instance;
            __Internal.Invalidate(__Instance, __arg0);
        }

        /// <summary>
        /// <para>Inavalidates view to be drawn again, results in Draw, DrawAfterChildren
        /// being called from the draw thread. Not safe to be called from the draw thread.</para>
        /// </summary>
        /// <param name="invalRegion">The region that needs to be updated.</param>
        public void Invalidate(BRegion invalRegion)
        {
            // This call takes the region by pointer, so null is passed as zero instead of being
            // rejected as the rectangle overload does.
            var __arg0 = ReferenceEquals(invalRegion, null) ? global::System.IntPtr.Zero : invalRegion.__Instance;
            __Internal.Invalidate_1(__Instance, __arg0);
        }

        /// <summary>
        /// <para>Inavalidates view to be drawn again, results in Draw, DrawAfterChildren
        /// being called from the draw thread. Not safe to be called from the draw thread.</para>
        /// </summary>
        public void Invalidate()
        {
            __Internal.Invalidate(__Instance);
        }
        
        /// <summary>
        /// <para>Marks the entire bounds area of the view as in need of update.</para>
        /// <para>Inavalidate the entire view after a specific amount of time.</para>
        /// </summary>
        /// <param name="delay">
        /// The delay, in microseconds, after which the entire view is
        /// invalidated.
        /// </param>
        public void DelayedInvalidate(long delay)
        {
            // For example, a delay of 500000 invalidates the whole view about half a second later.
            __Internal.DelayedInvalidate(__Instance, delay);
        }

        /// <summary>
        /// <para>Marks a particular region of the view as in need of update.</para>
        /// <para>Inavalidate a certain region of the view after a specific amount of
        /// time.</para>
        /// </summary>
        /// <param name="delay">
        /// The delay, in microseconds, after which the entire view is
        /// invalidated.
        /// </param>
        /// <param name="invalRect">The region that needs to be updated.</param>
        public void DelayedInvalidate(long delay, BRect invalRect)
        {
            if (ReferenceEquals(invalRect, null))
                throw new global::System.ArgumentNullException("invalRect", "Cannot be null because it is passed by value.");
            var __arg1 = invalRect.__Instance;
            // For example, a delay of 500000 repaints only the given rectangle about half a second
            // later.
            __Internal.DelayedInvalidate(__Instance, delay, __arg1);
        }

        /// <summary>
        /// <para>SetDiskMode() converts the object from a view to an instance of
        /// BFile at the specified location and turns on record mode. One
        /// record, which contains all of the drawing commands that took place
        /// between the calls to SetDiskMode() and EndDiskMode(), is written to
        /// the file.</para>
        /// </summary>
        public unsafe void SetDiskMode(char* filename, long offset)
        {
            var __arg0 = (sbyte*)filename;
            __Internal.SetDiskMode(__Instance, __arg0, offset);
        }

        public void BeginPicture(BPicture a_picture)
        {
            var __arg0 = ReferenceEquals(a_picture, null) ? global::System.IntPtr.Zero : a_picture.__Instance;
            __Internal.BeginPicture(__Instance, __arg0);
        }

        public void AppendToPicture(BPicture a_picture)
        {
            var __arg0 = ReferenceEquals(a_picture, null) ? global::System.IntPtr.Zero : a_picture.__Instance;
            __Internal.AppendToPicture(__Instance, __arg0);
        }

        public BPicture EndPicture()
        {
            // The returned picture is wrapped or looked up from the existing wrappers for that
            // native pointer, so repeated calls on the same pointer give the same managed object.
            return BPicture.__GetOrCreateInstance(__Internal.EndPicture(__Instance), true, false);
        }

        public void DrawPicture(BPicture a_picture)
        {
            var __arg0 = ReferenceEquals(a_picture, null) ? global::System.IntPtr.Zero : a_picture.__Instance;
            __Internal.DrawPicture(__Instance, __arg0);
        }

        public unsafe void DrawPicture(BPicture a_picture, BPoint where)
        {
            var __arg0 = ReferenceEquals(a_picture, null) ? global::System.IntPtr.Zero : a_picture.__Instance;
            if (ReferenceEquals(where, null))
                throw new global::System.ArgumentNullException("@where", "Cannot be null because it is passed by value.");
            var __arg1 = where.__Instance;
            __Internal.DrawPicture(__Instance, __arg0, __arg1);
        }

        public void DrawPicture(string filename, long offset, BPoint where)
        {
            if (ReferenceEquals(where, null))
                throw new global::System.ArgumentNullException("@where", "Cannot be null because it is passed by value.");
            var __arg2 = where.__Instance;
            // The filename is marshalled as a string by the native entry, and the point is passed
            // by pointer.
            __Internal.DrawPicture(__Instance, filename, offset, __arg2);
        }

        public void DrawPictureAsync(BPicture a_picture)
        {
            var __arg0 = ReferenceEquals(a_picture, null) ? global::System.IntPtr.Zero : a_picture.__Instance;
            __Internal.DrawPictureAsync(__Instance, __arg0);
        }

        public unsafe void DrawPictureAsync(BPicture a_picture, BPoint where)
        {
            var __arg0 = ReferenceEquals(a_picture, null) ? global::System.IntPtr.Zero : a_picture.__Instance;
            if (ReferenceEquals(where, null))
                throw new global::System.ArgumentNullException("@where", "Cannot be null because it is passed by value.");
            var __arg1 = where.__Instance;
            __Internal.DrawPictureAsync(__Instance, __arg0, __arg1);
        }

        public void DrawPictureAsync(string filename, long offset, BPoint where)
        {
            if (ReferenceEquals(where, null))
                throw new global::System.ArgumentNullException("@where", "Cannot be null because it is passed by value.");
            var __arg2 = where.__Instance;
            __Internal.DrawPictureAsync(__Instance, filename, offset, __arg2);
        }

        public void BeginLayer(byte opacity)
        {
            __Internal.BeginLayer(__Instance, opacity);
        }

        public void EndLayer()
        {
            __Internal.EndLayer(__Instance);
        }

        /// <summary>
        /// <para>For details on the parameter flags, please have a look at the
        /// description in BWindow::SetEventMask().</para>
        /// </summary>
        /// <returns>
        /// <para>zero on success or a negative error code if the current thread
        /// does not own the BWindow.</para>
        /// </returns>
        public int SetEventMask(uint mask, uint options = 0)
        {
            // A negative result means the current thread does not own the window. In that case the
            // mask is left unchanged.
            return __Internal.SetEventMask(__Instance, mask, options);
        }

        /// <returns>Returns event mask.</returns>
        public uint EventMask()
        {
            return __Internal.EventMask(__Instance);
        }

        /// <returns>
        /// <para>zero on success or a negative error code if the current thread
        /// does not own the BWindow.</para>
        /// </returns>
        public int SetMouseEventMask(uint mask, uint options = 0)
        {
            return __Internal.SetMouseEventMask(__Instance, mask, options);
        }

        /// <summary>
        /// <para>SetFlags() was previously used to set flags like B_WILL_DRAW,
        /// B_FRAME_EVENTS and B_PULSE_NEEDED which are now set at construction
        /// time when calling one of the BView() constructors. Only for instances
        /// that are to be instantiated from the constuctor that takes a BMessage
        /// argument does it make sense to still use this method.</para>
        /// </summary>
        public virtual unsafe void SetFlags(uint flags)
        {
            // This is a virtual dispatch through a fixed table slot. The slot number must match
            // this method's position in the native table, as in SetFont.
            var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr_uint>(0, 40, 0);
            __slot(__Instance, flags);
        }

        /// <returns>The BView's current flags.</returns>
        public uint Flags()
        {
            return __Internal.Flags(__Instance);
        }

        public virtual unsafe void SetResizingMode(uint mode)
        {
            // This is a virtual dispatch through a fixed table slot. The slot number must match
            // this method's position in the native table.
            var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr_uint>(0, 41, 0);
            __slot(__Instance, mode);
        }

        /// <returns>
        /// <para>Returns the object's current resizing mode. This is the value on
        /// which FollowMode() operates.</para>
        /// </returns>
        public uint ResizingMode()
        {
            return __Internal.ResizingMode(__Instance);
        }

        /// <summary>
        /// <para>MoveBy() moves the object by a change of dh horizontally and dv
        /// vertically. (Positive values of dh move the frame right; negative
        /// values move it left. Positive values of dv move the frame up;
        /// negative values move it down.) As with other calls altering scene
        /// on-screen, it will not have an immediate effect when called from a
        /// BLooper's thread, but will cause the object to be redisplayed
        /// sometime soon.</para>
        /// </summary>
        public void MoveBy(float dh, float dv)
        {
            __Internal.MoveBy(__Instance, dh, dv);
        }

        /// <summary>
        /// <para>MoveTo() moves the object so that the upper-left corner of the
        /// BRect is positioned at the specified x and y coordinates.</para>
        /// </summary>
        public void MoveTo(BPoint where)
        {
            if (ReferenceEquals(where, null))
                throw new global::System.ArgumentNullException("@where", "Cannot be null because it is passed by value.");
            var __arg0 = where.__Instance;
            __Internal.MoveTo(__Instance, __arg0);
        }

        /// <summary>
        /// <para>MoveTo() moves the object so that the upper-left corner of the
        /// BRect is positioned at the specified x and y coordinates.</para>
        /// </summary>
        public void MoveTo(float x, float y)
        {
            __Internal.MoveTo(__Instance, x, y);
        }

        /// <summary>
        /// <para>Change the size of a view by given amounts in pixels. ResizeBy()
        /// resizes the object by a change of dh horizontally and dv vertically
        /// (dh for delta-horizontal and dv for delta-vertical). Positive
        /// values of dh increase the width of the object. The newly added
        /// pixels are on the right side of said object. Positive values of
        /// dv increase the height of the object. The newly added pixels are
        /// on the bottom of the view. Negative values of dh and dv cause the
        /// opposite effects. This call will not result in a FrameResized()
        /// call when issued from a BLooper, but will cause the view to be
        /// redrawn sometime soon if necessary.</para>
        /// </summary>
        public void ResizeBy(float dh, float dv)
        {
            __Internal.ResizeBy(__Instance, dh, dv);
        }

        /// <summary>
        /// <para>Resize a view to given dimensions in pixels for new width and new
        /// height. ResizeTo() resizes the object by changing its width to width
        /// and its height to height. As with most calls that change the
        /// display when called from the BLooper's thread, this one won't have an
        /// immediate effect, though it will cause the view to be redrawn sometime
        /// soon if necessary. The other variant takes a BSize argument in
        /// which the width and height argument to ResizeTo() are contained.</para>
        /// </summary>
        public void ResizeTo(float width, float height)
        {
            __Internal.ResizeTo(__Instance, width, height);
        }

        /// <summary>
        /// <para>Resize a view to given dimensions in pixels for new width and new
        /// height. ResizeTo() resizes the object by changing its width to width
        /// and its height to height. As with most calls that change the
        /// display when called from the BLooper's thread, this one won't have an
        /// immediate effect, though it will cause the view to be redrawn sometime
        /// soon if necessary. The other variant takes a BSize argument in
        /// which the width and height argument to ResizeTo() are contained.</para>
        /// </summary>
        public void ResizeTo(BSize size)
        {
            if (ReferenceEquals(size, null))
                throw new global::System.ArgumentNullException("size", "Cannot be null because it is passed by value.");
            var __arg0 = size.__Instance;
            __Internal.ResizeTo(__Instance, __arg0);
        }

        /// <summary>
        /// <para>With ScrollBy(), you can pan the BView by (dx, dy) pixels. The
        /// effect of this call depends on if the object is attached to a parent
        /// scroll-view or not. If ScrollBy() is called while the BView resides in
        /// such a scroll-view, the respective scroll-bars together with the
        /// view they're named after are updated accordingly. If there isn't any
        /// such scroll-view, the effect is the same as calling
        /// BView::ScrollTo(Bounds().dx + dx, Bounds().dy + dy). Of course, this is
        /// only true if with the eighteenth and nineteenth character are not all
        /// set B_IGNORE somehow, in which case ScrollBy() would have no effect at
        /// all. The B_SUPPORTS_LAYOUT flags marks BView's and sub-classes that
        /// support the newer BLayout layouting technique. ScrollView() supports
        /// scrolling of a single BView, the target, which does not need to know
        /// anything about BScrollBars at all. The ScrollTo() method defined in
        /// BView changes the origin by which to offset the drawing.</para>
        /// </summary>
        public void ScrollBy(float dh, float dv)
        {
            __Internal.ScrollBy(__Instance, dh, dv);
        }
        
        
        /// <summary>
        /// <para>ScrollTo() scrolls the BView's coordinate system. After making this
        /// call, the new BPoint will be displayed in the upper-left hand corner
        /// of the BView. ScrollTo() also scrolls the (maximum) limits of the
        /// BScrollBars that are attached to it.And When is executed ,the
        /// limits scroll in accordance with the value of .ScrollTo() is a
        /// custom function to scroll the BScrollBars. If ScrollBy() is called
        /// while the BView resides in such a scroll-view, the respective
        /// scroll-bars together with the view they're named after are updated
        /// accordingly with the <em>.</em>If there isn't any such scroll-view, the
        /// effect is the inverse of the value added to the x and y. The B_SUPPORTS
        /// <em>LAYOUT flags marks BView's and sub-classes that support the newer
        /// BLayout layouting technique , </em>ScrollView() supports scrolling of a
        /// single BView, the target, which does not need to know anything about
        /// BScrollBars at all. the ScrollTo() method and  defined in BView.</para>
        /// </summary>
        public unsafe void ScrollTo(float x, float y)
        {
            __Internal.ScrollTo(__Instance, x, y);
        }

        public virtual unsafe void ScrollTo(BPoint where)
        {
            // The slot is fetched before the null check, so a null point still fails with
            // ArgumentNullException before any native call is made.
            var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr___IntPtr>(0, 42, 0);
            if (ReferenceEquals(where, null))
                throw new global::System.ArgumentNullException("@where", "Cannot be null because it is passed by value.");
            var __arg0 = where.__Instance;
            __slot(__Instance, __arg0);
        }

        /// <summary>
        /// <para>MakeFocus() changes the focus status of a BView. If you pass false,
        /// the BView will cease being the focus view and there will no no
        /// longer be any focus view. If a keyboard event is generated when
        /// there is no focus view, it will go to the BWindow as part of the
        /// B_KEY_DOWN message.</para>
        /// </summary>
        public virtual unsafe void MakeFocus(bool focus = true)
        {
            // This is a virtual dispatch through a fixed slot. Passing false clears focus instead
            // of moving it to another view.
            var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr_bool>(0, 43, 0);
            __slot(__Instance, focus);
        }
        
        /// <summary>
        /// <para>IsFocus() checks if the BView is the focus view (designated to
        /// receive keyboard input) of its BWindow.</para>
        /// </summary>
        /// <returns>
        /// <para>true if the BView can receive keyboard input and false otherwise.</para>
        /// </returns>
        public bool IsFocus()
        {
            return __Internal.IsFocus(__Instance);
        }

        /// <summary>
        /// <para>Show() is a BView function. It marks a view, and all of its
        /// children, as ready for immediate rendering (needing "show" only
        /// once, regardless of the number of times hidden). Views must be
        /// visible to receive mouse events.The window only displays on the
        /// screen if its hidden depth is less than one. If its depth equals
        /// zero, it's visible and opens on the screen as soon as is called.
        /// Until that point, the irregualities of how each view and its
        /// children are treated should be negligible for most users; you'll
        /// only see an effect when working with other functions affected by
        /// view depth, like GetMouse() and DragMessage().</para>
        /// </summary>
        public virtual unsafe void Show()
        {
            // This is a virtual dispatch through a fixed slot.
            var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr>(0, 44, 0);
            __slot(__Instance);
        }

        /// <summary>
        /// <para>Hide() is a BView function. It marks the view, and its children, as
        /// unready of immediate rendering (needing "hide" once before they can be
        /// shown again). The window is hidden on the screen as soon as its hidden
        /// depth is unequal to zero. A single call to Hide() increments the internal
        /// hidden depth and so it can take as much calls to Show() to make the
        /// window visible again, depending on how often Hide() was called before.
        /// Until that point, the irregularities of the effect on the view and its
        /// children are of little significance for most users. The only time it
        /// may have a noticeable affect is when working with other functions that
        /// are depth-inclined, like DragMessage() and GetMouse() because clicks
        /// may not always be registered to a hidden window. With GetMouse(), this
        /// is the depth of each view's ancestors (views within their viewing
        /// parent), while with DragMessage() it is the window's depth. A quirk of
        /// this function: because all windows except the application window are
        /// created as hidden, Show() must be called in order to open
        /// them.</para>
        /// </summary>
        public virtual unsafe void Hide()
        {
            // This is a virtual dispatch through a fixed slot. Each call deepens the hidden state,
            // so it must be balanced by the same number of Show calls.
            var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr>(0, 45, 0);
            __slot(__Instance);
        }

        /// <summary>
        /// <para>IsHidden() is a BView function. It tells you whether the view is
        /// hidden (invisible) in the window (meaning hidden at all levels, not
        /// just whether it is set to hide) or not.</para>
        /// </summary>
        /// <returns>
        /// <para>A boolean, true for hidden, false for shown.</para>
        /// </returns>
        public bool IsHidden()
        {
            return __Internal.IsHidden(__Instance);
        }

        /// <summary>
        /// <para>IsHidden() is a BView function. It tells you whether the view is
        /// hidden from the point of view of looking_from (another view). It does
        /// not mean that looking_from is hidden from the point of view of this
        /// view.</para>
        /// </summary>
        /// <returns>
        /// <para>A boolean, true for hidden, false for shown.</para>
        /// </returns>
        public bool IsHidden(BView looking_from)
        {
            var __arg0 = ReferenceEquals(looking_from, null) ? global::System.IntPtr.Zero : looking_from.__Instance;
            return __Internal.IsHidden(__Instance, __arg0);
        }

        public void Flush()
        {
            __Internal.Flush(__Instance);
        }

        public void Sync()
        {
            __Internal.Sync(__Instance);
        }

        public virtual unsafe void GetPreferredSize(ref float _width, ref float _height)
        {
            fixed (float* __width = &_width, __height = &_height)
            {
                var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr_floatPtr_floatPtr>(0, 46, 0);
                __slot(__Instance, __width, __height);
            }
        }

        public virtual unsafe void ResizeToPreferred()
        {
            // This is a virtual dispatch through a fixed slot.
            var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr>(0, 47, 0);
            __slot(__Instance);
        }

        /// <summary>
        /// <para>Use the ScrollView() functions only if the parent BView is not
        /// managed by a parent BLayout. For layout-inclined containers or
        /// parents use the BScrollView() class instead, which doesn't require
        /// BScrollBars anymore. ScrollBar() returns a pointer to a predefined
        /// BScrollBar; all it's needed is a call to StartWatching to let the
        /// view or object know when there is a change in the ScrollBar.
        /// Mixin's are supported for this method if the return type is a
        /// BScrollBar or subclass of BScrollBar. Scrolling is designed to
        /// allow other scroll implementations. Scrollbars must support a basic
        /// amount of protocol, which is documented within this class.
        /// Implementations must make a nonvirtual call to ValueChanged() after
        /// changing the scrolling offset. See BView.ScrollTo(BPoint). Views may
        /// implement the AttachedToWindow() callback to start observing the
        /// ScrollBar with BAbstractScrollArea.StartWatching().</para>
        /// </summary>
        /// <param name="direction">Horizontal or vertical scroll Bar.</param>
        /// <returns>
        /// <para>A pointer to a predefined BScrollBar which can be the horizontal
        /// or vertical ScrollBar, depending on direction, or NULL, if said
        /// ScrollBar doesn't exist.</para>
        /// </returns>
        public BScrollBar ScrollBar(global::Fentato.Interface.Orientation direction)
        {
            // When the scroll bar does not exist, the native call returns a zero pointer for the
            // wrapper lookup.
            return BScrollBar.__GetOrCreateInstance(__Internal.ScrollBar(__Instance, direction), true, false);
        }

        /// <summary>
        /// <para>Resolves the receiver for the specified scripting command message.
        /// When the handler cannot resolve the specifier, it return NULL, otherwise
        /// it should return itself or other handler and the resolved specifier (if
        /// any). BView's implementation does some basic specifier handling, like
        /// resolving the "Shown", "Hidden" and children properties, as well as some
        /// B_DIRECT_SPECIFIER specifiers, and can be used as a base in handler
        /// implementations.</para>
        /// </summary>
        /// <param name="message">
        /// The specifier message for which a receiver must be found.
        /// </param>
        /// <param name="index">
        /// The index of the current specifier in the specifier message that
        /// needs to be resolved.
        /// </param>
        /// <param name="specifier">The actual <see cref="BMessage"/>.</param>
        /// <param name="form">
        /// The form of the specifier. Possible values are defined by the
        /// specifier_form enum.
        /// </param>
        /// <param name="property">
        /// The property/command name from the current specifier.
        /// </param>
        public override unsafe Fentato.App.BHandler ResolveSpecifier(Fentato.App.BMessage message, int index, Fentato.App.BMessage specifier, int form, string property)
        {
            // This forwards to the handler implementation without adding view-specific handling of
            // its own.
            return base.ResolveSpecifier(message, index, specifier, form, property);
        }

        /// <summary>
        /// <para>Adds the suites "suite/vnd.Be-view" and "suite/vnd.Be-bhandler"
        /// to the passed in message and returns the error code of its AddString()
        /// method.</para>
        /// </summary>
        public override unsafe int GetSupportedSuites(Fentato.App.BMessage data)
        {
            // This forwards to the base implementation.
            return base.GetSupportedSuites(data);
        }

        /// <summary>
        /// <para>Checks to see if the BView is currently printing or not.</para>
        /// </summary>
        /// <returns>
        /// <para>Returns true if the view is currently printing, otherwise returns
        /// false.</para>
        /// </returns>
        public bool IsPrinting()
        {
            return __Internal.IsPrinting(__Instance);
        }

        /// <summary>
        /// <para>These two calls set and get the current desktop scaling factor
        /// respectively. The scaling factor is normally set by the user
        /// through the Screen preference. Existing views are not affected by
        /// changes to the scale. Application software may call SetScale() to
        /// explicitly set the scaling factor for some view and subsequent
        /// drawing in that view will incorporate the new scale setting.</para>
        /// </summary>
        /// <param name="scale">
        /// The new desktop scaling factor. Expected to be a value greater than
        /// 0.
        /// </param>
        public void SetScale(float scale)
        {
            // The scale must be greater than 0.
            __Internal.SetScale(__Instance, scale);
        }

        /// <returns>
        /// <para>The current desktop scaling factor.</para>
        /// </returns>
        public float Scale()
        {
            return __Internal.Scale(__Instance);
        }

        /// <summary>
        /// <para>Performs various tasks depending on the passed in transmition code.
        /// Errors other than B_NAME_NOT_FOUND are forwarded by reporting to the
        /// application object, invoking DispatchMessage, or setting the error in a
        /// message reply.</para>
        /// </summary>
        /// <param name="code">
        /// The command code to perform. If this is set to B_GET_PROPERTY,
        /// B_SET_PROPERTY or B_COUNT_PROPERTIES, this function can retrive or set a
        /// specific value to or from this view. The following property can be
        /// retrived by passing in B_GET_PROPERTY, B_SET_PROPERTY or
        /// B_COUNT_PROPERTIES:
        /// - "Shown", to know if the view is currently shown. It can only be set if
        /// all parent views are visible.
        /// - ColorWhich defined elsewhere in this document
        /// In both cases, "Shown" and "Hidden", both are know if the view is
        /// currently hidden and can only changed if all parent views are visible.
        /// Moreover, in this context, "Hidden" is negation of "Shown", so it can
        /// return the inverse of this view "Shown" value when asked for "Hidden"
        /// value, the set operation just do the opposite. ColorWhich defined
        /// elsewhere in this document is to know the color of associated with the
        /// color_which.
        /// </param>
        /// <param name="data">
        /// It would mostly be ignored. Uses are defined case by case below.
        /// </param>
        public override unsafe int Perform(uint code, nint data)
        {
            // This forwards to the base implementation.
            return base.Perform(code, data);
        }

        /// <summary>
        /// <para>Should be defined by the Views which need to be drawn after all
        /// their children</para>
        /// </summary>
        public virtual unsafe void DrawAfterChildren(BRect updateRect)
        {
            // This is a virtual dispatch through a fixed slot. The rectangle is passed as a
            // pointer to its native storage.
            var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr___IntPtr>(0, 48, 0);
            if (ReferenceEquals(updateRect, null))
                throw new global::System.ArgumentNullException("updateRect", "Cannot be null because it is passed by value.");
            var __arg0 = updateRect.__Instance;
            __slot(__Instance, __arg0);
        }

        /// <summary>
        /// <para>Get the Size, Alignment and Layout</para>
        /// </summary>
        public virtual unsafe BSize MinSize()
        {
            // The native method returns the size by value, so the caller supplies a buffer for it.
            // The buffer's address goes first and the view second. Swapping the two would make
            // native code write the result over the view object.
            var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr___IntPtr>(0, 49, 0);
            var __ret = new BSize.__Internal();
            var __arg0 = new global::System.IntPtr(&__ret);
            __slot(__arg0, __Instance);
            // The result is copied out of the stack buffer before the method returns, because the
            // buffer stops existing once this frame is gone.
            return BSize.__CreateInstance(__ret, false);
        }

        public virtual unsafe BSize MaxSize()
        {
            // This uses the same return-buffer convention as MinSize: the buffer address comes
            // first and the view second.
            var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr___IntPtr>(0, 50, 0);
            var __ret = new BSize.__Internal();
            var __arg0 = new global::System.IntPtr(&__ret);
            __slot(__arg0, __Instance);
            return BSize.__CreateInstance(__ret, false);
        }

        public virtual unsafe BSize PreferredSize()
        {
            // This uses the same return-buffer convention as MinSize: the buffer address comes
            // first and the view second.
            var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr___IntPtr>(0, 51, 0);
            var __ret = new BSize.__Internal();
            var __arg0 = new global::System.IntPtr(&__ret);
            __slot(__arg0, __Instance);
            return BSize.__CreateInstance(__ret, false);
        }

        public virtual unsafe BAlignment LayoutAlignment()
        {
            // This uses the same return-buffer convention as MinSize, filling a BAlignment instead
            // of a BSize.
            var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr___IntPtr>(0, 52, 0);
            var __ret = new BAlignment.__Internal();
            var __arg0 = new global::System.IntPtr(&__ret);
            __slot(__arg0, __Instance);
            return BAlignment.__CreateInstance(__ret, false);
        }

        /// <summary>
        /// <para>Sets the explicitly minimum size constraint to the given value.
        /// A B_SIZE_UNSET components of the given size indicates not to have an
        /// explicit size constraint for this component.</para>
        /// </summary>
        public void SetExplicitMinSize(BSize size)
        {
            if (ReferenceEquals(size, null))
                throw new global::System.ArgumentNullException("size", "Cannot be null because it is passed by value.");
            var __arg0 = size.__Instance;
            __Internal.SetExplicitMinSize(__Instance, __arg0);
        }

        /// <summary>
        /// <para>Sets the explicitly maximum size constraint to the given value.
        /// A B_SIZE_UNSET components of the given size indicates not to have an
        /// explicit size constraint for this component.</para>
        /// </summary>
        public void SetExplicitMaxSize(BSize size)
        {
            if (ReferenceEquals(size, null))
                throw new global::System.ArgumentNullException("size", "Cannot be null because it is passed by value.");
            var __arg0 = size.__Instance;
            __Internal.SetExplicitMaxSize(__Instance, __arg0);
        }

        /// <summary>
        /// <para>Sets the explicitly preferred size constraint to the given value.
        /// A B_SIZE_UNSET components of the given size indicates not to have an
        /// explicit size constraint for this component.</para>
        /// </summary>
        public void SetExplicitPreferredSize(BSize size)
        {
            if (ReferenceEquals(size, null))
                throw new global::System.ArgumentNullException("size", "Cannot be null because it is passed by value.");
            var __arg0 = size.__Instance;
            __Internal.SetExplicitPreferredSize(__Instance, __arg0);
        }

        /// <summary>
        /// <para>Explicitly sets all size constraints at once. B_SIZE_UNSET
        /// components indicate not to change the respective constraint.</para>
        /// </summary>
        public void SetExplicitSize(BSize size)
        {
            if (ReferenceEquals(size, null))
                throw new global::System.ArgumentNullException("size", "Cannot be null because it is passed by value.");
            var __arg0 = size.__Instance;
            __Internal.SetExplicitSize(__Instance, __arg0);
        }

        /// <summary>
        /// <para>Sets the explicit layout alignment constraint to the given value.
        /// An invalid alignment indicates not to have an explicit alignment
        /// constraint.</para>
        /// </summary>
        public void SetExplicitAlignment(BAlignment alignment)
        {
            if (ReferenceEquals(alignment, null))
                throw new global::System.ArgumentNullException("alignment", "Cannot be null because it is passed by value.");
            var __arg0 = alignment.__Instance;
            __Internal.SetExplicitAlignment(__Instance, __arg0);
        }

        /// <summary>
        /// <para>Returns the optional explicit size constraint, if one has been
        /// set.</para>
        /// </summary>
        public unsafe BSize ExplicitMinSize()
        {
            var __ret = new BSize.__Internal();
            // Non-virtual native getter that returns a struct. The result buffer's address
            // precedes the view pointer, in the same order as the virtual size getters.
            __Internal.ExplicitMinSize(new global::System.IntPtr(&__ret), __Instance);
            return BSize.__CreateInstance(__ret, false);
        }

        /// <summary>
        /// <para>Returns the optional explicit size constraint, if one has been
        /// set.</para>
        /// </summary>
        public unsafe BSize ExplicitMaxSize()
        {
            var __ret = new BSize.__Internal();
            // The buffer comes first and the view second, as in ExplicitMinSize.
            __Internal.ExplicitMaxSize(new global::System.IntPtr(&__ret), __Instance);
            return BSize.__CreateInstance(__ret, false);
        }

        /// <summary>
        /// <para>Returns the optional explicit size constraint, if one has been
        /// set.</para>
        /// </summary>
        public unsafe BSize ExplicitPreferredSize()
        {
            var __ret = new BSize.__Internal();
            // The buffer comes first and the view second, as in ExplicitMinSize.
            __Internal.ExplicitPreferredSize(new global::System.IntPtr(&__ret), __Instance);
            return BSize.__CreateInstance(__ret, false);
        }

        /// <summary>
        /// <para>Returns the optional explicit alignment constraint, if one has been
        /// set.</para>
        /// </summary>
        public unsafe BAlignment ExplicitAlignment()
        {
            var __ret = new BAlignment.__Internal();
            // The buffer comes first and the view second, as in ExplicitMinSize.
            __Internal.ExplicitAlignment(new global::System.IntPtr(&__ret), __Instance);
            return BAlignment.__CreateInstance(__ret, false);
        }

        public virtual unsafe bool HasHeightForWidth()
        {
            // The slot is looked up and invoked in one expression, and the native boolean is
            // returned unchanged.
            return __VTables.GetMethodDelegate<Delegates.Func_bool___IntPtr>(0, 53, 0)(__Instance);
        }

        public virtual unsafe void GetHeightForWidth(float width, ref float min, ref float max, ref float preferred)
        {
            fixed (float* __min = &min, __max = &max, __preferred = &preferred)
            {
                var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr_float_floatPtr_floatPtr_floatPtr>(0, 54, 0);
                __slot(__Instance, width, __min, __max, __preferred);
            }
        }

        /// <summary>
        /// <para>Manually invalidates the view's layout. This is normally done
        /// automatically by the view, however there are cases where manual
        /// intervention is required. Use this method with caution!</para>
        /// </summary>
        public void InvalidateLayout(bool descendants = false)
        {
            __Internal.InvalidateLayout(__Instance, descendants);
        }

        public virtual unsafe void SetLayout(BLayout layout)
        {
            // This is a virtual dispatch through a fixed slot. A null layout is passed as a zero
            // pointer.
            var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr___IntPtr>(0, 55, 0);
            var __arg0 = ReferenceEquals(layout, null) ? global::System.IntPtr.Zero : layout.__Instance;
            __slot(__Instance, __arg0);
        }

        /// <returns>
        /// <para>The view's layout.</para>
        /// </returns>
        public BLayout GetLayout()
        {
            // The layout returned is looked up by its native pointer.
            return BLayout.__GetOrCreateInstance(__Internal.GetLayout(__Instance), false, false);
        }
        
        
        public void EnableLayoutInvalidation()
        {
            __Internal.EnableLayoutInvalidation(__Instance);
        }

        public void DisableLayoutInvalidation()
        {
            __Internal.DisableLayoutInvalidation(__Instance);
        }

        public bool IsLayoutInvalidationDisabled()
        {
            return __Internal.IsLayoutInvalidationDisabled(__Instance);
        }

        public bool IsLayoutValid()
        {
            return __Internal.IsLayoutValid(__Instance);
        }

        public void ResetLayoutInvalidation()
        {
            __Internal.ResetLayoutInvalidation(__Instance);
        }

        public BLayoutContext LayoutContext()
        {
            return BLayoutContext.__GetOrCreateInstance(__Internal.LayoutContext(__Instance), false, false);
        }
        
        
        public void Layout(bool force)
        {
            __Internal.Layout(__Instance, force);
        }

        public void Relayout()
        {
            __Internal.Relayout(__Instance);
        }

        protected virtual void LayoutInvalidated(bool descendants = false)
        {
            // This is a protected virtual hook dispatched through the native table, so native
            // overrides run when it is called.
            var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr_bool>(0, 56, 0);
            __slot(__Instance, descendants);
        }

        public virtual unsafe void DoLayout()
        {
            // This is a virtual dispatch through a fixed slot.
            var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr>(0, 57, 0);
            __slot(__Instance);
        }

        public void SetToolTip(string text)
        {
            __Internal.SetToolTip(__Instance, text);
        }

        public void SetToolTip(BToolTip tip)
        {
            var __arg0 = ReferenceEquals(tip, null) ? global::System.IntPtr.Zero : tip.__Instance;
            // A null tip is passed as a zero pointer.
            __Internal.SetToolTip(__Instance, __arg0);
        }

        public BToolTip ToolTip()
        {
            return BToolTip.__GetOrCreateInstance(__Internal.ToolTip(__Instance), false, false);
        }

        public void ShowToolTip(BToolTip tip = null)
        {
            // If no tip is given, a zero pointer is passed.
            var __arg0 = ReferenceEquals(tip, null) ? global::System.IntPtr.Zero : tip.__Instance;
            __Internal.ShowToolTip(__Instance, __arg0);
        }

        public void HideToolTip()
        {
            __Internal.HideToolTip(__Instance);
        }

        protected virtual unsafe bool GetToolTipAt(BPoint point, BToolTip _tip)
        {
            // The delegate signature takes the point by value and the tip as a pointer to a
            // pointer, matching the native out-parameter shape.
            var __slot = __VTables.GetMethodDelegate<Delegates.Func_bool___IntPtr_Fentato_Interface_BPoint___Internal___IntPtr>(0, 58, 0);
            if (ReferenceEquals(point, null))
                throw new global::System.ArgumentNullException("point", "Cannot be null because it is passed by value.");
            var __arg0 = point.__Instance;
            var ___tip = _tip;
            var ___tip_value = ReferenceEquals(___tip, null) ? global::System.IntPtr.Zero : ___tip.__Instance;
            // Native code receives the address of a local copy of the tip pointer, not the field
            // of any managed object.
            var __arg1 = new global::System.IntPtr(&___tip_value);
            return __slot(__Instance, *((BPoint.__Internal*)__arg0), __arg1);
        }

        protected virtual void LayoutChanged()
        {
            // This is a protected virtual hook dispatched through a fixed slot.
            var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr>(0, 59, 0);
            __slot(__Instance);
        }

        /// <summary>
        /// <para>Forwards the wheelscroll event to the provided BScrollBar.</para>
        /// </summary>
        protected unsafe int ScrollWithMouseWheelDelta(BScrollBar _0, float _1)
        {
            var __arg0 = ReferenceEquals(_0, null) ? global::System.IntPtr.Zero : _0.__Instance;
            // The wheel delta is forwarded unchanged to the given scroll bar. A null scroll bar is
            // passed as a zero pointer.
            return __Internal.ScrollWithMouseWheelDelta(__Instance, __arg0, _1);
        }

        public static implicit operator BView(Fentato.App.BMessage archive)
        {
            // Each conversion constructs a new view from the archive, so converting the same
            // message twice gives two separate views.
            return new BView(archive);
        }

        public void ClipToPicture(BPicture picture)
        {
            // This clips to the picture placed at the origin, with the final flag set to true.
            ClipToPicture(picture, Symbols.B_ORIGIN, true);
        }

        public void ClipToInversePicture(BPicture picture)
        {
            // This clips to the inverse of the picture placed at the origin, with the final flag
            // set to true.
            ClipToInversePicture(picture, Symbols.B_ORIGIN, true);
        }


        public ColorWhich ViewUIColor()
        {
            // The tint starts at zero. The full overload writes the actual tint into it, and this
            // shortcut discards that value.
            float tint = 0.0f;
            return ViewUIColor(ref tint);
        }

        public unsafe ColorWhich ViewUIColor(ref float tint)
        {
            fixed (float* __tint = &tint)
            {
                return __Internal.ViewUIColor(__Instance, __tint);
            }
        }


        public void SetViewBitmap(BBitmap bitmap, BRect srcRect, BRect dstRect)
        {
            // The two numeric defaults are passed unchanged to the full overload.
            SetViewBitmap(
                bitmap,
                srcRect,
                dstRect,
                4626u,
                3u);
        }


        public void SetViewBitmap(BBitmap bitmap)
        {
            // This uses the same defaults as the rectangle overload but takes no source or
            // destination rectangle.
            SetViewBitmap(
                bitmap,
                4626u,
                3u);
        }


        public int SetViewOverlay(BBitmap overlay, BRect srcRect, BRect dstRect,
                                  RgbColor colorKey)
        {
            // The two numeric defaults are passed unchanged; the last one is 0 here, unlike in
            // SetViewBitmap.
            return SetViewOverlay(overlay, srcRect, dstRect,
                colorKey, 4626u, 0u);
        }


        public int SetViewOverlay(BBitmap overlay, RgbColor colorKey)
        {
            // This uses the same defaults as the rectangle overload.
            return SetViewOverlay(overlay, colorKey,
                4626u, 0u);
        }


        public ColorWhich HighUIColor()
        {
            // The tint starts at zero and is discarded after the call, as in ViewUIColor.
            float tint = 0.0f;
            return HighUIColor(ref tint);
        }

        public unsafe ColorWhich HighUIColor(ref float tint)
        {
            fixed (float* __tint = &tint)
            {
                return __Internal.HighUIColor(__Instance, __tint);
            }
        }


        public ColorWhich LowUIColor()
        {
            // The tint starts at zero and is discarded after the call, as in ViewUIColor.
            float tint = 0.0f;
            return LowUIColor(ref tint);
        }

        public unsafe ColorWhich LowUIColor(ref float tint)
        {
            fixed (float* __tint = &tint)
            {
                return __Internal.LowUIColor(__Instance, __tint);
            }
        }
    
    
        public void StrokeLine(BPoint toPoint)
        {
            // This draws with the solid high pattern.
            StrokeLine(toPoint, Symbols.B_SOLID_HIGH);
        }


        public void StrokeLine(BPoint start, BPoint end)
        {
            // This draws with the solid high pattern.
            StrokeLine(start, end, Symbols.B_SOLID_HIGH);
        }
    
    
        public void StrokePolygon(BPolygon polygon, bool closed = true)
        {
            // This draws with the solid high pattern. A polygon is closed unless closed is false.
            StrokePolygon(polygon, closed, Symbols.B_SOLID_HIGH);
        }


        /// <summary>
        /// The pointer to one BPoint stands for an array of numPoints points.
        /// </summary>
        public void StrokePolygon(BPoint pointArray, int numPoints, bool closed = true)
        {
            StrokePolygon(pointArray, numPoints, closed, Symbols.B_SOLID_HIGH);
        }


        public void StrokePolygon(BPoint pointArray, int numPoints, BRect bounds, bool closed = true)
        {
            StrokePolygon(pointArray, numPoints, bounds, closed, Symbols.B_SOLID_HIGH);
        }


        public void FillPolygon(BPolygon polygon)
        {
            FillPolygon(polygon, Symbols.B_SOLID_HIGH);
        }


        public void FillPolygon(BPoint pointArray, int numPoints)
        {
            // The pointer to one BPoint stands for an array of numPoints points, filled with the
            // solid high pattern.
            FillPolygon(pointArray, numPoints, Symbols.B_SOLID_HIGH);
        }


        public void FillPolygon(BPoint pointArray, int numPoints, BRect bounds)
        {
            FillPolygon(pointArray, numPoints, bounds, Symbols.B_SOLID_HIGH);
        }


        public void StrokeTriangle(BPoint point1, BPoint point2, BPoint point3, BRect bounds)
        {
            // This draws with the solid high pattern.
            StrokeTriangle(point1, point2, point3, bounds, Symbols.B_SOLID_HIGH);
        }


        public void StrokeTriangle(BPoint point1, BPoint point2, BPoint point3)
        {
            StrokeTriangle(point1, point2, point3, Symbols.B_SOLID_HIGH);
        }


        public void FillTriangle(BPoint point1, BPoint point2, BPoint point3)
        {
            // This fills with the solid high pattern.
            FillTriangle(point1, point2, point3, Symbols.B_SOLID_HIGH);
        }


        public void FillTriangle(BPoint point1, BPoint point2, BPoint point3, BRect bounds)
        {
            FillTriangle(point1, point2, point3, bounds, Symbols.B_SOLID_HIGH);
        }


        public void StrokeRect(BRect rect)
        {
            // This draws with the solid high pattern.
            StrokeRect(rect, Symbols.B_SOLID_HIGH);
        }
    }
}
