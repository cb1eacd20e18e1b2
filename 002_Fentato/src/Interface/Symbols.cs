/*
 * Defines named numeric constants for colour spaces, drawing and compositing modes, keys, layout,
 * fonts, views, windows and controls. It also exposes properties that read, and for fonts write,
 * data exported by native code at addresses held in `__Symbols.be`. The `const` values are folded
 * in at compile time and need nothing at run time. The native-backed properties dereference their
 * address on every access, so they always see what the native side holds at that moment. Pattern,
 * colour, screen, point and transform values come back as wrappers built over the exported
 * address. The transparent magic values are read straight through typed pointers. The three font
 * properties treat their symbol as a slot that holds a pointer, so a setter changes what every
 * later getter returns.
 */
using System;
using Fentato.Interface;
using Fentato.Kernel;
using Fentato.App;

namespace Fentato.Interface
{
    /// <summary>
    /// Marked `unsafe` because the native-backed properties cast raw addresses to typed pointers
    /// and dereference them. Being static, it is only a namespace for values and is never
    /// instantiated.
    /// </summary>
    public static unsafe class Symbols
    {
        //! Color space constants

        public const uint B_NO_COLOR_SPACE = 0x00;
        /// <summary>
        /// `B_RGBA64` is 0x2012, which is not `B_RGB48` (0x11) plus a flag, so the 64/48 pair does
        /// not follow the pattern of the 32 and 15 pairs below.
        /// </summary>
        public const uint B_RGBA64 = 0x2012;
        public const uint B_RGB48 = 0x11;
        public const uint B_RGB32 = 0x08;
        /// <summary>
        /// Each RGBA value here is its RGB counterpart with 0x2000 set, for example 0x08 | 0x2000 =
        /// 0x2008 and 0x10 | 0x2000 = 0x2010.
        /// </summary>
        public const uint B_RGBA32 = 0x2008;
        public const uint B_RGB24 = 0x03;
        public const uint B_RGB16 = 0x05;
        public const uint B_RGB15 = 0x10;
        public const uint B_RGBA15 = 0x2010;
        public const uint B_CMAP8 = 0x04;
        public const uint B_GRAY8 = 0x02;
        public const uint B_GRAY1 = 0x01;

        /// <summary>
        /// Each `_BIG` value is the matching plain constant with 0x1000 set. For example 0x2008 |
        /// 0x1000 = 0x3008 and 0x11 | 0x1000 = 0x1011; all eight pairs hold this.
        /// </summary>
        public const uint B_RGBA64_BIG = 0x3012;
        public const uint B_RGB48_BIG = 0x1011;
        public const uint B_RGB32_BIG = 0x1008;
        public const uint B_RGBA32_BIG = 0x3008;
        public const uint B_RGB24_BIG = 0x1003;
        public const uint B_RGB16_BIG = 0x1005;
        public const uint B_RGB15_BIG = 0x1010;
        public const uint B_RGBA15_BIG = 0x3010;

        /// <summary>
        /// Every `_LITTLE` value equals the unsuffixed constant of the same name, so the two
        /// spellings compare equal everywhere.
        /// </summary>
        public const uint B_RGBA64_LITTLE = 0x2012;
        public const uint B_RGB48_LITTLE = 0x11;
        public const uint B_RGB32_LITTLE = 0x08;
        public const uint B_RGBA32_LITTLE = 0x2008;
        public const uint B_RGB24_LITTLE = 0x03;
        public const uint B_RGB16_LITTLE = 0x05;
        public const uint B_RGB15_LITTLE = 0x10;
        public const uint B_RGBA15_LITTLE = 0x2010;

        /// <summary>
        /// This block starts at 0x4000. The alpha-carrying entries further down repeat the 0x2000
        /// pattern, for example `B_UVL32` 0x4031 | 0x2000 = `B_UVLA32` 0x6031 and `B_CMY32` 0xc002
        /// | 0x2000 = `B_CMYA32` 0xe002.
        /// </summary>
        public const uint B_YCbCr422 = 0x4000;
        public const uint B_YCbCr411 = 0x4001;
        public const uint B_YCbCr444 = 0x4003;
        public const uint B_YCbCr420 = 0x4004;
        public const uint B_YUV422 = 0x4020;
        public const uint B_YUV411 = 0x4021;
        public const uint B_YUV444 = 0x4023;
        public const uint B_YUV420 = 0x4024;
        public const uint B_YUV9 = 0x402c;
        public const uint B_YUV12 = 0x402d;
        public const uint B_UVL24 = 0x4030;
        public const uint B_UVL32 = 0x4031;
        public const uint B_UVLA32 = 0x6031;
        public const uint B_LAB24 = 0x4032;
        public const uint B_LAB32 = 0x4033;
        public const uint B_LABA32 = 0x6033;
        public const uint B_HSI24 = 0x4040;
        public const uint B_HSI32 = 0x4041;
        public const uint B_HSIA32 = 0x6041;
        public const uint B_HSV24 = 0x4042;
        public const uint B_HSV32 = 0x4043;
        public const uint B_HSVA32 = 0x6043;
        public const uint B_HLS24 = 0x4044;
        public const uint B_HLS32 = 0x4045;
        public const uint B_HLSA32 = 0x6045;
        public const uint B_CMY24 = 0xc001;
        public const uint B_CMY32 = 0xc002;
        public const uint B_CMYA32 = 0xe002;
        public const uint B_CMYK32 = 0xc003;

        // old color space constants

        // base types
        public const uint B_MONOCHROME_1_BIT = 1;
        /// <summary>
        /// Together with `B_MONOCHROME_1_BIT`, the old values 1, 2 and 4 equal `B_GRAY1`, `B_GRAY8`
        /// and `B_CMAP8`, so old and new names compare equal for these.
        /// </summary>
        public const uint B_GRAYSCALE_8_BIT = 2;
        public const uint B_COLOR_8_BIT = 4;

        /// <summary>
        /// 8 equals `B_RGB32`, so the old and new names are interchangeable for that format.
        /// </summary>
        public const uint B_RGB_32_BIT = 8;
        public const uint B_RGB_16_BIT = 16;
        /// <summary>
        /// 4104 is 0x1008 and 4112 is 0x1010, the same values as `B_RGB32_BIG` and `B_RGB15_BIG`.
        /// </summary>
        public const uint B_BIG_RGB_32_BIT = 4104;
        public const uint B_BIG_RGB_16_BIT = 4112;

        //! Capabilities flags.
        public const uint B_VIEWS_SUPPORT_DRAW_BITMAP = 1;
        /// <summary>
        /// Capability values are single bits (1, 2, 4), so several can be ORed into one mask and
        /// each tested with `&amp;`.
        /// </summary>
        public const uint B_BITMAPS_SUPPORT_ATTACHED_VIEWS = 2;
        public const uint B_BITMAPS_SUPPORT_OVERLAY = 4;

        // buffer orientation flags
        public const uint B_BUFFER_TOP_TO_BOTTOM = 0;
        public const uint B_BUFFER_BOTTOM_TO_TOP = 1;
        /// <summary>
        /// This value is 1, the same number as `B_BUFFER_BOTTOM_TO_TOP` just above, so which
        /// meaning applies depends on where the value is used.
        /// </summary>
        public const uint B_BUFFER_NONINTERLEAVED = 0x00000001;
        /// <summary>
        /// Drawing modes run 0 to 10 as plain numbers rather than bits, so exactly one is meant at
        /// a time and they must not be ORed.
        /// </summary>
        public const uint B_OP_COPY = 0;
        public const uint B_OP_OVER = 1;
        public const uint B_OP_ERASE = 2;
        public const uint B_OP_INVERT = 3;
        public const uint B_OP_ADD = 4;
        public const uint B_OP_SUBTRACT = 5;
        public const uint B_OP_BLEND = 6;
        public const uint B_OP_MIN = 7;
        public const uint B_OP_MAX = 8;
        public const uint B_OP_SELECT = 9;
        public const uint B_OP_ALPHA = 10;

        public const uint B_PIXEL_ALPHA = 0;
        /// <summary>
        /// Alpha source choices: 0 takes alpha per pixel, 1 uses one value for the whole operation.
        /// </summary>
        public const uint B_CONSTANT_ALPHA = 1;

        public const uint B_ALPHA_OVERLAY = 0;
        /// <summary>
        /// `B_ALPHA_COMPOSITE` and `B_ALPHA_COMPOSITE_SOURCE_OVER` are both 1, so either name
        /// selects the same function. The remaining composite functions follow as sequential
        /// numbers up to 13.
        /// </summary>
        public const uint B_ALPHA_COMPOSITE = 1;
        public const uint B_ALPHA_COMPOSITE_SOURCE_OVER = 1;
        public const uint B_ALPHA_COMPOSITE_SOURCE_IN = 2;
        public const uint B_ALPHA_COMPOSITE_SOURCE_OUT = 3;
        public const uint B_ALPHA_COMPOSITE_SOURCE_ATOP = 4;
        public const uint B_ALPHA_COMPOSITE_DESTINATION_OVER = 5;
        public const uint B_ALPHA_COMPOSITE_DESTINATION_IN = 6;
        public const uint B_ALPHA_COMPOSITE_DESTINATION_OUT = 7;
        public const uint B_ALPHA_COMPOSITE_DESTINATION_ATOP = 8;
        public const uint B_ALPHA_COMPOSITE_XOR = 9;
        public const uint B_ALPHA_COMPOSITE_CLEAR = 10;
        public const uint B_ALPHA_COMPOSITE_DIFFERENCE = 11;
        public const uint B_ALPHA_COMPOSITE_LIGHTEN = 12;
        public const uint B_ALPHA_COMPOSITE_DARKEN = 13;

        // mode specific
        public const uint B_8_BIT_640x480 = 0x00000001;
        /// <summary>
        /// Each display-mode value is a distinct single bit, so a set of supported modes fits in
        /// one `uint` and membership is tested with `&amp;`.
        /// </summary>
        public const uint B_8_BIT_800x600 = 0x00000002;
        public const uint B_8_BIT_1024x768 = 0x00000004;
        public const uint B_8_BIT_1280x1024 = 0x00000008;
        public const uint B_8_BIT_1600x1200 = 0x00000010;
        public const uint B_16_BIT_640x480 = 0x00000020;
        public const uint B_16_BIT_800x600 = 0x00000040;
        public const uint B_16_BIT_1024x768 = 0x00000080;
        public const uint B_16_BIT_1280x1024 = 0x00000100;
        public const uint B_16_BIT_1600x1200 = 0x00000200;
        public const uint B_32_BIT_640x480 = 0x00000400;
        public const uint B_32_BIT_800x600 = 0x00000800;
        public const uint B_32_BIT_1024x768 = 0x00001000;
        public const uint B_32_BIT_1280x1024 = 0x00002000;
        public const uint B_32_BIT_1600x1200 = 0x00004000;
        public const uint B_8_BIT_1152x900 = 0x00008000;
        public const uint B_16_BIT_1152x900 = 0x00010000;
        public const uint B_32_BIT_1152x900 = 0x00020000;
        public const uint B_15_BIT_640x480 = 0x00040000;
        public const uint B_15_BIT_800x600 = 0x00080000;
        public const uint B_15_BIT_1024x768 = 0x00100000;
        public const uint B_15_BIT_1280x1024 = 0x00200000;
        public const uint B_15_BIT_1600x1200 = 0x00400000;
        public const uint B_15_BIT_1152x900 = 0x00800000;
        /// <summary>
        /// 0x80000000 is above `int.MaxValue`, which is one reason this group is typed `uint`.
        /// </summary>
        public const uint B_8_BIT_640x400 = 0x80000000;

        // mouse motion behavior constants
        public const int B_NORMAL_MOUSE = 0;
        /// <summary>
        /// These are `int` rather than `uint` because click-to-focus is -1, with normal at 0 and
        /// focus-follows at 1.
        /// </summary>
        public const int B_CLICK_TO_FOCUS_MOUSE = -1;
        public const int B_FOCUS_FOLLOWS_MOUSE = 1;

        /// <summary>
        /// The warp variants are a separate small range, 0 to 2.
        /// </summary>
        public const uint B_NORMAL_FOCUS_FOLLOWS_MOUSE = 0x00000000;
        public const uint B_WARP_FOCUS_FOLLOWS_MOUSE = 0x00000001;
        public const uint B_INSTANT_WARP_FOCUS_FOLLOWS_MOUSE = 0x00000002;

        // ----------------------------------------------------------

        // Color enumeration
        public const uint B_NO_COLOR = 0;

        /// <summary>
        /// Colour indices are not in declaration order and leave gaps, for example panel background
        /// is 1 but panel text jumps to 10. Success and failure sit apart at 100 and 101.
        /// </summary>
        public const uint B_PANEL_BACKGROUND_COLOR = 1;
        public const uint B_PANEL_TEXT_COLOR = 10;
        public const uint B_DOCUMENT_BACKGROUND_COLOR = 11;
        public const uint B_DOCUMENT_TEXT_COLOR = 12;
        public const uint B_CONTROL_BACKGROUND_COLOR = 13;
        public const uint B_CONTROL_TEXT_COLOR = 14;
        public const uint B_CONTROL_BORDER_COLOR = 15;
        public const uint B_CONTROL_HIGHLIGHT_COLOR = 16;
        public const uint B_CONTROL_MARK_COLOR = 27;

        /// <summary>
        /// Written in hex (0x04) but it is simply 4. It lies in the same number space as the other
        /// colour indices, so 3, 4 and 5 are taken by window tab, navigation base and desktop.
        /// </summary>
        public const uint B_NAVIGATION_BASE_COLOR = 0x04;
        public const uint B_NAVIGATION_PULSE_COLOR = 17;
        public const uint B_SHINE_COLOR = 18;
        public const uint B_SHADOW_COLOR = 19;

        public const uint B_LINK_TEXT_COLOR = 33;
        public const uint B_LINK_HOVER_COLOR = 34;
        public const uint B_LINK_VISITED_COLOR = 35;
        public const uint B_LINK_ACTIVE_COLOR = 36;

        public const uint B_MENU_BACKGROUND_COLOR = 2;
        public const uint B_MENU_SELECTED_BACKGROUND_COLOR = 6;
        public const uint B_MENU_ITEM_TEXT_COLOR = 7;
        public const uint B_MENU_SELECTED_ITEM_TEXT_COLOR = 8;
        public const uint B_MENU_SELECTED_BORDER_COLOR = 9;

        public const uint B_LIST_BACKGROUND_COLOR = 28;
        public const uint B_LIST_SELECTED_BACKGROUND_COLOR = 29;
        public const uint B_LIST_ITEM_TEXT_COLOR = 30;
        public const uint B_LIST_SELECTED_ITEM_TEXT_COLOR = 31;

        public const uint B_SCROLL_BAR_THUMB_COLOR = 32;

        public const uint B_TOOL_TIP_BACKGROUND_COLOR = 20;
        public const uint B_TOOL_TIP_TEXT_COLOR = 21;

        public const uint B_STATUS_BAR_COLOR = 37;
        public const uint B_SUCCESS_COLOR = 100;
        public const uint B_FAILURE_COLOR = 101;

        public const uint B_WINDOW_TAB_COLOR = 0x03;
        public const uint B_WINDOW_TEXT_COLOR = 22;
        public const uint B_WINDOW_INACTIVE_TAB_COLOR = 23;
        public const uint B_WINDOW_INACTIVE_TEXT_COLOR = 24;
        public const uint B_WINDOW_BORDER_COLOR = 25;
        public const uint B_WINDOW_INACTIVE_BORDER_COLOR = 26;

        /// <summary>
        /// Both aliases copy existing values, 4 and 6, so comparing against either name matches the
        /// original constant.
        /// </summary>
        public const uint B_KEYBOARD_NAVIGATION_COLOR = B_NAVIGATION_BASE_COLOR;
        public const uint B_MENU_SELECTION_BACKGROUND_COLOR = B_MENU_SELECTED_BACKGROUND_COLOR;
        public const uint B_DESKTOP_COLOR = 0x05;

        // Key codes

        public const uint B_BACKSPACE = 0x08;
        /// <summary>
        /// `B_RETURN` and `B_ENTER` are both 0x0a, so a comparison against either name matches the
        /// same key value.
        /// </summary>
        public const uint B_RETURN = 0x0a;
        public const uint B_ENTER = 0x0a;
        public const uint B_SPACE = 0x20;
        public const uint B_TAB = 0x09;
        /// <summary>
        /// Backspace 0x08, tab 0x09, line feed 0x0a, space 0x20 and escape 0x1b match their ASCII
        /// control codes, as does delete at 127 below.
        /// </summary>
        public const uint B_ESCAPE = 0x1b;

        public const uint B_SUBSTITUTE = 26;
        /// <summary>
        /// Arrow codes are consecutive, 28 to 31, and sit below the space character 0x20.
        /// </summary>
        public const uint B_LEFT_ARROW = 28;
        public const uint B_RIGHT_ARROW = 29;
        public const uint B_UP_ARROW = 30;
        public const uint B_DOWN_ARROW = 31;
        public const uint B_INSERT = 5;
        public const uint B_DELETE = 127;
        public const uint B_HOME = 1;
        public const uint B_END = 4;
        public const uint B_PAGE_UP = 11;
        public const uint B_PAGE_DOWN = 12;
        /// <summary>
        /// `B_FUNCTION_KEY` is 0x10, the same value as `B_PAUSE_KEY` further down.
        /// </summary>
        public const uint B_FUNCTION_KEY = 0x10;

        public const uint B_KATAKANA_HIRAGANA = 0xf2;
        public const uint B_HANKAKU_ZENKAKU = 0xf3;
        public const uint B_HANGUL = 0xf0;
        public const uint B_HANGUL_HANJA = 0xf1;

        /// <summary>
        /// The F-key numbers overlap the character codes above, for example `B_F8_KEY` and
        /// `B_BACKSPACE` are both 0x08. A value must therefore be read against the right set and
        /// never compared across the two.
        /// </summary>
        public const uint B_F1_KEY = 0x02;
        public const uint B_F2_KEY = 0x03;
        public const uint B_F3_KEY = 0x04;
        public const uint B_F4_KEY = 0x05;
        public const uint B_F5_KEY = 0x06;
        public const uint B_F6_KEY = 0x07;
        public const uint B_F7_KEY = 0x08;
        public const uint B_F8_KEY = 0x09;
        public const uint B_F9_KEY = 0x0a;
        public const uint B_F10_KEY = 0x0b;
        public const uint B_F11_KEY = 0x0c;
        public const uint B_F12_KEY = 0x0d;
        public const uint B_PRINT_KEY = 0x0e;
        public const uint B_SCROLL_KEY = 0x0f;
        public const uint B_PAUSE_KEY = 0x10;

        // Key maps
        public const uint B_CONTROL_TABLE = 0x01;
        /// <summary>
        /// Key map tables are single bits from 0x01 to 0x100, so one `uint` can name any
        /// combination of tables.
        /// </summary>
        public const uint B_OPTION_CAPS_SHIFT_TABLE = 0x02;
        public const uint B_OPTION_CAPS_TABLE = 0x04;
        public const uint B_OPTION_SHIFT_TABLE = 0x08;
        public const uint B_OPTION_TABLE = 0x10;
        public const uint B_CAPS_SHIFT_TABLE = 0x20;
        public const uint B_CAPS_TABLE = 0x40;
        public const uint B_SHIFT_TABLE = 0x80;
        public const uint B_NORMAL_TABLE = 0x100;

        // Modifier keys
        public const uint B_SHIFT_KEY = 0x01;
        /// <summary>
        /// General modifiers take bits 0x01 to 0x80. The side-specific keys below take 0x100 to
        /// 0x8000, so a mask can hold both a general and a left or right bit at once.
        /// </summary>
        public const uint B_COMMAND_KEY = 0x02;
        public const uint B_CONTROL_KEY = 0x04;
        public const uint B_CAPS_LOCK = 0x08;
        public const uint B_SCROLL_LOCK = 0x10;
        public const uint B_NUM_LOCK = 0x20;
        public const uint B_OPTION_KEY = 0x40;
        public const uint B_MENU_KEY = 0x80;
        public const uint B_LEFT_SHIFT_KEY = 0x100;
        public const uint B_RIGHT_SHIFT_KEY = 0x200;
        public const uint B_LEFT_COMMAND_KEY = 0x400;
        public const uint B_RIGHT_COMMAND_KEY = 0x800;
        public const uint B_LEFT_CONTROL_KEY = 0x1000;
        public const uint B_RIGHT_CONTROL_KEY = 0x2000;
        public const uint B_LEFT_OPTION_KEY = 0x4000;
        public const uint B_RIGHT_OPTION_KEY = 0x8000;

        // Menu bar border styles
        public const uint B_PLAIN_BORDER = 0;
        /// <summary>
        /// Menu bar border styles are sequential 0 to 2 and used one at a time.
        /// </summary>
        public const uint B_FANCY_BORDER = 1;
        public const uint B_NO_BORDER = 2;

        // Orientation
        public const uint B_HORIZONTAL = 0;
        /// <summary>
        /// Orientation is a two-way choice, 0 horizontal and 1 vertical.
        /// </summary>
        public const uint B_VERTICAL = 1;

        // Layout
        public const uint B_WIDTH_AS_USUAL = 0;
        /// <summary>
        /// Width modes are sequential 0 to 2.
        /// </summary>
        public const uint B_WIDTH_FROM_WIDEST = 1;
        public const uint B_WIDTH_FROM_LABEL = 2;

        // Alignment
        public const int B_ALIGN_LEFT = 0;
        /// <summary>
        /// Horizontal alignments use 0 to 2. `B_ALIGN_CENTER` and `B_ALIGN_HORIZONTAL_CENTER` share
        /// 2.
        /// </summary>
        public const int B_ALIGN_RIGHT = 1;
        public const int B_ALIGN_CENTER = 2;
        public const int B_ALIGN_HORIZONTAL_CENTER = 2;
        /// <summary>
        /// Negative values act as markers rather than positions: -1 for unset and -2 for using the
        /// full width.
        /// </summary>
        public const int B_ALIGN_HORIZONTAL_UNSET = -1;
        public const int B_ALIGN_USE_FULL_WIDTH = -2;

        /// <summary>
        /// Vertical alignments use 16, 32 and 48, a range that never meets the horizontal 0 to 2.
        /// `B_ALIGN_MIDDLE` and `B_ALIGN_VERTICAL_CENTER` share 32.
        /// </summary>
        public const int B_ALIGN_TOP = 16;
        public const int B_ALIGN_MIDDLE = 32;
        public const int B_ALIGN_BOTTOM = 48;
        public const int B_ALIGN_VERTICAL_CENTER = 32;
        /// <summary>
        /// `B_ALIGN_VERTICAL_UNSET` and `B_ALIGN_NO_VERTICAL` are both -1, and full height is -2,
        /// mirroring the horizontal markers.
        /// </summary>
        public const int B_ALIGN_VERTICAL_UNSET = -1;
        public const int B_ALIGN_NO_VERTICAL = -1;
        public const int B_ALIGN_USE_FULL_HEIGHT = -2;

        // Use current setting
        public const int B_USE_DEFAULT_SPACING = -1002;
        /// <summary>
        /// Spacing markers are negative, from -1002 to -1009, so they cannot be mistaken for a real
        /// non-negative size. Each SPACING name shares its value with the matching INSETS name.
        /// </summary>
        public const int B_USE_ITEM_SPACING = -1003;
        public const int B_USE_ITEM_INSETS = -1003;
        public const int B_USE_HALF_ITEM_SPACING = -1004;
        public const int B_USE_HALF_ITEM_INSETS = -1004;
        public const int B_USE_WINDOW_SPACING = -1005;
        public const int B_USE_WINDOW_INSETS = -1005;
        public const int B_USE_SMALL_SPACING = -1006;
        public const int B_USE_SMALL_INSETS = -1006;
        public const int B_USE_CORNER_SPACING = -1007;
        public const int B_USE_CORNER_INSETS = -1007;
        public const int B_USE_BIG_SPACING = -1008;
        public const int B_USE_BIG_INSETS = -1008;
        public const int B_USE_BORDER_SPACING = -1009;
        public const int B_USE_BORDER_INSETS = -1009;

        // Stroking line join-style constants
        public const uint B_ROUND_JOIN = 0;
        /// <summary>
        /// Join styles are sequential 0 to 4 and used one at a time.
        /// </summary>
        public const uint B_MITER_JOIN = 1;
        public const uint B_BEVEL_JOIN = 2;
        public const uint B_BUTT_JOIN = 3;
        public const uint B_SQUARE_JOIN = 4;

        // Stroking line cap-style constants
        public const uint B_ROUND_CAP = B_ROUND_JOIN;
        /// <summary>
        /// Cap styles reuse join values: round 0, butt 3 and square 4. No cap value equals
        /// `B_MITER_JOIN` or `B_BEVEL_JOIN`.
        /// </summary>
        public const uint B_BUTT_CAP = B_BUTT_JOIN;
        public const uint B_SQUARE_CAP = B_SQUARE_JOIN;

        // Fill rule constants (see SVG 1.0 spec)
        public const uint B_EVEN_ODD = 0;
        /// <summary>
        /// Fill rule is a two-way choice, 0 even-odd and 1 nonzero.
        /// </summary>
        public const uint B_NONZERO = 1;

        // Bitmap drawing mode constants
        public const uint B_TILE_BITMAP_X = 1 << 0;
        /// <summary>
        /// Tiling flags are bits 0 and 1. `B_TILE_BITMAP` is their OR, 1 | 2 = 3.
        /// </summary>
        public const uint B_TILE_BITMAP_Y = 1 << 1;
        public const uint B_TILE_BITMAP = B_TILE_BITMAP_X | B_TILE_BITMAP_Y;

        // Bitmap overlay/transfer mode constants
        public const uint B_OVERLAY_FILTER_HORIZONTAL = (1 << 16);
        /// <summary>
        /// Overlay flags take bits 16 to 19. The bilinear filter flag below is bit 8 (0x100) and
        /// tiling uses bits 0 to 1, so none of these collide when ORed into one mode word.
        /// </summary>
        public const uint B_OVERLAY_FILTER_VERTICAL = (1 << 17);
        public const uint B_OVERLAY_MIRROR = (1 << 18);
        public const uint B_OVERLAY_TRANSFER_CHANNEL = (1 << 19);

        // Bitmap draw mode bitmask for optional modification of draw behavior
        #region B_FILTER_BITMAP_BILINEAR
        // The source bitmap will be filtered with a bilinear filter. This
        // gives better visual results when scaling BBitmaps, but requires
        // more computing power during the drawing.
        public const uint B_FILTER_BITMAP_BILINEAR = (1 << 8);
        #endregion

        // Pass this flag to WaitForRetrace to allow the
        // thread to get pre-empted and the thread to get some sleep
        public const uint B_WAIT_FOR_RETRACE = 0x800;

        // ----------------------------------------------------------
        // icon constants

        // Icon source types, for GetIcon
        public const uint B_INACTIVE_ICON_BITMAP = 0;
        /// <summary>
        /// Icon source types 0, 1 and 2 are sequential, while disabled is the separate value
        /// 0x0080.
        /// </summary>
        public const uint B_ACTIVE_ICON_BITMAP = 1;
        public const uint B_PARTIALLY_ACTIVATE_ICON_BITMAP = 2;
        public const uint B_DISABLED_ICON_BITMAP = 0x0080;

        // optional flags for use with BIconUtils::GetIcon
        public const uint B_KEEP_ICON_BITMAP = 0x0001;
        /// <summary>
        /// Icon option flags are single bits: 0x0001, then 0x0100 to 0x1000. None of them equals
        /// the 0x0080 used by `B_DISABLED_ICON_BITMAP`.
        /// </summary>
        public const uint B_TRIM_ICON_BITMAP = 0x0100;
        public const uint B_TRIM_ICON_BITMAP_KEEP_ASPECT = 0x0200;
        public const uint B_CREATE_ACTIVE_ICON_BITMAP = 0x0400;
        public const uint B_CREATE_PARTIALLY_ACTIVE_ICON_BITMAP = 0x0800;
        public const uint B_CREATE_DISABLED_ICON_BITMAPS = 0x1000;

        // ----------------------------------------------------------

        public const float B_DEFAULT_MITER_LIMIT = 10.0f;

        // For lighten and darken color tinting
        public const float B_LIGHTEN_MAX_TINT = 0.0f;
        /// <summary>
        /// Tint factors rise through `B_NO_TINT` at 1.0. Lighten values run from 0.59 down to 0.0,
        /// and darken values run from 1.147 up to 2.0.
        /// </summary>
        public const float B_LIGHTEN_2_TINT = 0.385f;
        public const float B_LIGHTEN_1_TINT = 0.59f;
        public const float B_NO_TINT = 1.0f;
        public const float B_DARKEN_1_TINT = 1.147f;
        public const float B_DARKEN_2_TINT = 1.295f;
        public const float B_DARKEN_3_TINT = 1.407f;
        public const float B_DARKEN_4_TINT = 1.555f;
        public const float B_DARKEN_MAX_TINT = 2.0f;

        // for standard stock places where tint is applied:
        public const float B_DISABLED_LABEL_TINT = B_DARKEN_3_TINT;
        /// <summary>
        /// These stock tints reuse the scale above: label 1.407, highlight background 1.295 and
        /// mark 0.385.
        /// </summary>
        public const float B_HIGHLIGHT_BACKGROUND_TINT = B_DARKEN_2_TINT;
        public const float B_DISABLED_MARK_TINT = B_LIGHTEN_2_TINT;

        // size limit constants
        public const float B_SIZE_UNSET = -1.0f - 1.0f;
        /// <summary>
        /// `B_SIZE_UNSET` above folds to -2.0f at compile time, so it can never be a valid size.
        /// This upper limit is kept below `int.MaxValue`.
        /// </summary>
        public const float B_SIZE_UNLIMITED = 1073741823.0f; // 2^30 - 1

        // Coordinate system constants
        public const uint B_CURRENT_STATE_COORDINATES = 0;
        /// <summary>
        /// Coordinate systems are sequential 0 to 6 and name one frame of reference each.
        /// </summary>
        public const uint B_PREVIOUS_STATE_COORDINATES = 1;
        public const uint B_VIEW_COORDINATES = 2;
        public const uint B_PARENT_VIEW_DRAW_COORDINATES = 3;
        public const uint B_PARENT_VIEW_COORDINATES = 4;
        public const uint B_WINDOW_COORDINATES = 5;
        public const uint B_SCREEN_COORDINATES = 6;

        // Direction constants
        public const uint B_FONT_LEFT_TO_RIGHT = 0;
        /// <summary>
        /// Text direction is 0 left-to-right and 1 right-to-left.
        /// </summary>
        public const uint B_FONT_RIGHT_TO_LEFT = 1;

        // Font rendering mode
        public const uint B_TRUETYPE_WINDOWS = 0;
        /// <summary>
        /// Rendering mode is 0 or 1.
        /// </summary>
        public const uint B_POSTSCRIPT_TYPE1_WINDOWS = 1;

        // Font rendering metric
        public const uint B_SCREEN_METRIC = 0;
        /// <summary>
        /// Metric choice is 0 for screen and 1 for printing.
        /// </summary>
        public const uint B_PRINTING_METRIC = 1;

        // window look constants

        // Not movable, no title tab, no buttons, (visible) border
        public const uint B_BORDERED_WINDOW_LOOK = 20;
        /// <summary>
        /// Look values are not sequential: bordered 20, no border 19, titled 1, document 11, modal
        /// 3 and floating 7.
        /// </summary>
        public const uint B_NO_BORDER_WINDOW_LOOK = 19;
        // Titled, movable, closable, zoomable, non-resizable
        public const uint B_TITLED_WINDOW_LOOK = 1;
        // Titled, movable, closable, zoomable, resizable
        public const uint B_DOCUMENT_WINDOW_LOOK = 11;
        /// <summary>
        /// Modal look is 3, the same value as `B_MODAL_WINDOW` below.
        /// </summary>
        public const uint B_MODAL_WINDOW_LOOK = 3;
        // acts as a smaller titled window
        public const uint B_FLOATING_WINDOW_LOOK = 7;

        // window feel constants
        public const uint B_NORMAL_WINDOW_FEEL = 0;

        /// <summary>
        /// Modal feels use 1 to 3 and floating feels 4 to 6. Within each group, app comes first,
        /// then subset, then all.
        /// </summary>
        public const uint B_MODAL_SUBSET_WINDOW_FEEL = 2;
        public const uint B_MODAL_APP_WINDOW_FEEL = 1;
        public const uint B_MODAL_ALL_WINDOW_FEEL = 3;

        public const uint B_FLOATING_SUBSET_WINDOW_FEEL = 5;
        public const uint B_FLOATING_APP_WINDOW_FEEL = 4;
        public const uint B_FLOATING_ALL_WINDOW_FEEL = 6;

        // Window types for window constructor
        public const uint B_UNTYPED_WINDOW = 0;
        /// <summary>
        /// Titled 1, modal 3, document 11 and bordered 20 equal their look constants.
        /// `B_FLOATING_WINDOW` is 21, which differs from `B_FLOATING_WINDOW_LOOK` 7.
        /// </summary>
        public const uint B_TITLED_WINDOW = 1;
        public const uint B_MODAL_WINDOW = 3;
        public const uint B_DOCUMENT_WINDOW = 11;
        public const uint B_BORDERED_WINDOW = 20;
        public const uint B_FLOATING_WINDOW = 21;

        // text rendering alignment
        public const uint B_BYTE_ALIGNMENT = 0;
        /// <summary>
        /// Text alignment is 0 for bytes and 1 for pixels.
        /// </summary>
        public const uint B_PIXEL_ALIGNMENT = 1;

        // alert types
        public const uint B_EMPTY_ALERT = 0;
        /// <summary>
        /// Alert types are sequential 0 to 4.
        /// </summary>
        public const uint B_INFO_ALERT = 1;
        public const uint B_IDEA_ALERT = 2;
        public const uint B_WARNING_ALERT = 3;
        public const uint B_STOP_ALERT = 4;

        // alert button spacing
        public const uint B_EVEN_SPACING = 0;
        /// <summary>
        /// Button spacing is 0 for even and 1 for offset.
        /// </summary>
        public const uint B_OFFSET_SPACING = 1;

        // font spacing
        public const uint B_CHAR_SPACING = 0;
        /// <summary>
        /// Font spacing modes are sequential 0 to 3.
        /// </summary>
        public const uint B_STRING_SPACING = 1;
        public const uint B_BITMAP_SPACING = 2;
        public const uint B_FIXED_SPACING = 3;

        // font antialiasing flags
        public const uint B_DISABLE_ANTIALIASING = 0x01;
        /// <summary>
        /// Antialiasing flags are bits 0x01 and 0x02.
        /// </summary>
        public const uint B_FORCE_ANTIALIASING = 0x02;

        // string truncation modes
        public const uint B_NO_TRUNCATION = 0xFFFFFFFF;
        /// <summary>
        /// `B_NO_TRUNCATION` is 0xFFFFFFFF, `uint.MaxValue`, far outside the 0 to 3 modes. Read as
        /// a signed 32-bit value it is -1.
        /// </summary>
        public const uint B_TRUNCATE_END = 0;
        public const uint B_TRUNCATE_BEGINNING = 1;
        public const uint B_TRUNCATE_MIDDLE = 2;
        public const uint B_TRUNCATE_SMART = 3;

        // font encodings
        public const uint B_UNICODE_UTF8 = 0;
        /// <summary>
        /// Encodings run 0 to 11 without gaps: UTF-8 is 0, ISO 8859 parts 1 to 10 map to 1 to 10,
        /// and Macintosh Roman is 11.
        /// </summary>
        public const uint B_ISO_8859_1 = 1;
        public const uint B_ISO_8859_2 = 2;
        public const uint B_ISO_8859_3 = 3;
        public const uint B_ISO_8859_4 = 4;
        public const uint B_ISO_8859_5 = 5;
        public const uint B_ISO_8859_6 = 6;
        public const uint B_ISO_8859_7 = 7;
        public const uint B_ISO_8859_8 = 8;
        public const uint B_ISO_8859_9 = 9;
        public const uint B_ISO_8859_10 = 10;
        public const uint B_MACINTOSH_ROMAN = 11;

        // font family flags
        public const uint B_HAS_TUNED_FONT = 0x01;
        /// <summary>
        /// Family flags are bits 0x01 and 0x02.
        /// </summary>
        public const uint B_IS_FIXED = 0x02;

        // font faces
        public const uint B_ITALIC_FACE = 0x0001;
        /// <summary>
        /// Each face is a single bit from 0x0001 to 0x0200, so faces combine with `|`. For example
        /// bold | italic = 0x0021.
        /// </summary>
        public const uint B_UNDERSCORE_FACE = 0x0002;
        public const uint B_NEGATIVE_FACE = 0x0004;
        public const uint B_OUTLINED_FACE = 0x0008;
        public const uint B_STRIKEOUT_FACE = 0x0010;
        public const uint B_BOLD_FACE = 0x0020;
        public const uint B_REGULAR_FACE = 0x0040;
        public const uint B_CONDENSED_FACE = 0x0080;
        public const uint B_LIGHT_FACE = 0x0100;
        public const uint B_HEAVY_FACE = 0x0200;

        // mouse buttons
        public const uint B_PRIMARY_MOUSE_BUTTON = 0x01;
        /// <summary>
        /// Mouse buttons are bits 0x01, 0x02 and 0x04, so a button state can report several at
        /// once.
        /// </summary>
        public const uint B_SECONDARY_MOUSE_BUTTON = 0x02;
        public const uint B_TERTIARY_MOUSE_BUTTON = 0x04;

        // mouse transit
        public const uint B_ENTERED_VIEW = 0;
        /// <summary>
        /// Transit states are sequential 0 to 3, one per event, not bits.
        /// </summary>
        public const uint B_INSIDE_VIEW = 1;
        public const uint B_EXITED_VIEW = 2;
        public const uint B_OUTSIDE_VIEW = 3;

        // event masks
        public const uint B_POINTER_EVENTS = 0x01;
        /// <summary>
        /// Event masks are bits 0x01 and 0x02.
        /// </summary>
        public const uint B_KEYBOARD_EVENTS = 0x02;

        // event mask options
        public const uint B_LOCK_WINDOW_FOCUS = 0x01;
        /// <summary>
        /// Mask options are bits 0x01 to 0x08.
        /// </summary>
        public const uint B_SUSPEND_VIEW_FOCUS = 0x02;
        public const uint B_NO_POINTER_HISTORY = 0x04;
        public const uint B_FULL_POINTER_HISTORY = 0x08;

        // rect tracking
        public const uint B_TRACK_WHOLE_RECT = 0;
        /// <summary>
        /// Rect tracking is 0 for the whole rectangle and 1 for a corner.
        /// </summary>
        public const uint B_TRACK_RECT_CORNER = 1;

        // font fields
        public const uint B_FONT_FAMILY_AND_STYLE = 0x001;
        /// <summary>
        /// Font field selectors are bits 0x001 to 0x100.
        /// </summary>
        public const uint B_FONT_SIZE = 0x002;
        public const uint B_FONT_SHEAR = 0x004;
        public const uint B_FONT_ROTATION = 0x008;
        public const uint B_FONT_SPACING = 0x010;
        public const uint B_FONT_ENCODING = 0x020;
        public const uint B_FONT_FACE = 0x040;
        public const uint B_FONT_FLAGS = 0x080;
        public const uint B_FONT_FALSE_BOLD_WIDTH = 0x100;
        /// <summary>
        /// 0x1FF is the OR of all nine field bits (0x001 through 0x100), so it selects every field.
        /// </summary>
        public const uint B_FONT_ALL = 0x1FF;

        // view flags
        public const uint B_FULL_UPDATE_ON_RESIZE = 0x80000000;
        /// <summary>
        /// View flags occupy high bits, from 0x00040000 up to 0x80000000.
        /// </summary>
        public const uint B_WILL_DRAW = 0x20000000;
        public const uint B_PULSE_NEEDED = 0x10000000;
        public const uint B_NAVIGABLE_JUMP = 0x08000000;
        public const uint B_FRAME_EVENTS = 0x04000000;
        public const uint B_NAVIGABLE = 0x02000000;
        public const uint B_SUBPIXEL_PRECISE = 0x01000000;
        public const uint B_DRAW_ON_CHILDREN = 0x00800000;
        public const uint B_INPUT_METHOD_AWARE = 0x00400000;
        public const uint B_SCROLL_VIEW_AWARE = 0x00200000;
        public const uint B_SUPPORTS_LAYOUT = 0x00100000;
        public const uint B_INVALIDATE_AFTER_LAYOUT = 0x00080000;
        public const uint B_TRANSPARENT_BACKGROUND = 0x00040000;

        // resizing modes
        public const uint B_FOLLOW_NONE = 0;
        /// <summary>
        /// `B_FOLLOW_ALL_SIDES` 0x1234 equals `B_FOLLOW_LEFT_RIGHT` | `B_FOLLOW_TOP_BOTTOM`, that
        /// is 0x0204 | 0x1030. `B_FOLLOW_ALL` repeats the same value.
        /// </summary>
        public const uint B_FOLLOW_ALL_SIDES = 0x1234;
        public const uint B_FOLLOW_ALL = 0x1234;
        public const uint B_FOLLOW_LEFT = 0x0202;
        public const uint B_FOLLOW_RIGHT = 0x0404;
        public const uint B_FOLLOW_LEFT_RIGHT = 0x0204;
        public const uint B_FOLLOW_H_CENTER = 0x0505;
        public const uint B_FOLLOW_TOP = 0x1010;
        public const uint B_FOLLOW_BOTTOM = 0x3030;
        public const uint B_FOLLOW_TOP_BOTTOM = 0x1030;
        public const uint B_FOLLOW_V_CENTER = 0x5050;
        /// <summary>
        /// 0x1212 is `B_FOLLOW_LEFT` | `B_FOLLOW_TOP`, that is 0x0202 | 0x1010.
        /// </summary>
        public const uint B_FOLLOW_LEFT_TOP = 0x1212;

        // window flags
        public const uint B_NOT_MOVABLE = 0x00000001;
        /// <summary>
        /// Window flags are single bits in no numeric order, so any set of them can be ORed into
        /// one `uint`.
        /// </summary>
        public const uint B_NOT_CLOSABLE = 0x00000020;
        public const uint B_NOT_ZOOMABLE = 0x00000040;
        public const uint B_NOT_MINIMIZABLE = 0x00004000;
        /// <summary>
        /// `B_NOT_RESIZABLE` (0x2) is its own bit, separate from the horizontal (0x4) and vertical
        /// (0x8) bits. Setting both of those does not set 0x2.
        /// </summary>
        public const uint B_NOT_RESIZABLE = 0x00000002;
        public const uint B_NOT_H_RESIZABLE = 0x00000004;
        public const uint B_NOT_V_RESIZABLE = 0x00000008;
        public const uint B_AVOID_FRONT = 0x00000080;
        public const uint B_AVOID_FOCUS = 0x00002000;
        public const uint B_WILL_ACCEPT_FIRST_CLICK = 0x00000010;
        public const uint B_OUTLINE_RESIZE = 0x00001000;
        public const uint B_NO_WORKSPACE_ACTIVATION = 0x00000100;
        public const uint B_NOT_ANCHORED_ON_ACTIVATE = 0x00020000;
        public const uint B_ASYNCHRONOUS_CONTROLS = 0x00080000;
        public const uint B_QUIT_ON_WINDOW_CLOSE = 0x00100000;
        public const uint B_SAME_POSITION_IN_ALL_WORKSPACES = 0x00200000;
        public const uint B_AUTO_UPDATE_SIZE_LIMITS = 0x00400000;
        public const uint B_CLOSE_ON_ESCAPE = 0x00800000;
        public const uint B_NO_SERVER_SIDE_WINDOW_MODIFIERS = 0x00000200;

        // window centering and positioning
        public const uint B_DO_NOT_RESIZE_TO_FIT = 0x0001;
        /// <summary>
        /// Positioning options are bits 0x0001 and 0x0002.
        /// </summary>
        public const uint B_MOVE_IF_PARTIALLY_OFFSCREEN = 0x0002;

        // BBitmap constructor flags
        public const uint B_BITMAP_CLEAR_TO_WHITE = 1;
        /// <summary>
        /// Several flags build on smaller ones. `B_BITMAP_IS_LOCKED` 12 is 8 | 4, so it contains
        /// `B_BITMAP_IS_AREA`. `B_BITMAP_IS_CONTIGUOUS` 28 is 16 | 12, and `B_BITMAP_WILL_OVERLAY`
        /// 96 is 64 | 32.
        /// </summary>
        public const uint B_BITMAP_ACCEPTS_VIEWS = 2;
        public const uint B_BITMAP_IS_AREA = 4;
        public const uint B_BITMAP_IS_LOCKED = 12;
        public const uint B_BITMAP_IS_CONTIGUOUS = 28;
        public const uint B_BITMAP_IS_OFFSCREEN = 32;
        public const uint B_BITMAP_WILL_OVERLAY = 96;
        public const uint B_BITMAP_RESERVE_OVERLAY_CHANNEL = 128;
        public const uint B_BITMAP_NO_SERVER_LINK = 256;

        // control behaviors
        public const uint B_BUTTON_BEHAVIOR = 0;
        /// <summary>
        /// Behaviours are sequential 0 to 2.
        /// </summary>
        public const uint B_TOGGLE_BEHAVIOR = 1;
        public const uint B_POP_UP_BEHAVIOR = 2;

        // control values
        public const uint B_CONTROL_OFF = 0;
        /// <summary>
        /// Control values are 0 off, 1 on and 2 partially on.
        /// </summary>
        public const uint B_CONTROL_ON = 1;
        public const uint B_CONTROL_PARTIALLY_ON = 2;

        // color control layouts
        public const uint B_CELLS_4x64 = 4;
        /// <summary>
        /// Each layout value equals the first number in its name, and every layout holds 256 cells,
        /// for example 4 × 64 = 256 and 16 × 16 = 256.
        /// </summary>
        public const uint B_CELLS_8x32 = 8;
        public const uint B_CELLS_16x16 = 16;
        public const uint B_CELLS_32x8 = 32;
        public const uint B_CELLS_64x4 = 64;

        // input device types
        public const uint B_POINTING_DEVICE = 0;
        /// <summary>
        /// Device types are sequential 0 to 2.
        /// </summary>
        public const uint B_KEYBOARD_DEVICE = 1;
        public const uint B_UNDEFINED_DEVICE = 2;

        // input method opcodes
        public const uint B_INPUT_METHOD_STARTED = 0;
        /// <summary>
        /// Input method opcodes are sequential 0 to 3.
        /// </summary>
        public const uint B_INPUT_METHOD_STOPPED = 1;
        public const uint B_INPUT_METHOD_CHANGED = 2;
        public const uint B_INPUT_METHOD_LOCATION_REQUEST = 3;

        // input device notifications
        public const uint B_INPUT_DEVICE_ADDED = 0x0001;
        /// <summary>
        /// Device notifications are single bits from 0x0001 to 0x0008.
        /// </summary>
        public const uint B_INPUT_DEVICE_STARTED = 0x0002;
        public const uint B_INPUT_DEVICE_STOPPED = 0x0004;
        public const uint B_INPUT_DEVICE_REMOVED = 0x0008;

        // tracking operations
        public const uint B_NO_OP = 0;
        /// <summary>
        /// Tracking operations are sequential 0 to 3.
        /// </summary>
        public const uint B_REPLACE_OP = 1;
        public const uint B_MOVE_OP = 2;
        public const uint B_SWAP_OP = 3;

        // ListView types
        public const uint B_SINGLE_SELECTION_LIST = 0;
        /// <summary>
        /// List selection mode is 0 for single and 1 for multiple.
        /// </summary>
        public const uint B_MULTIPLE_SELECTION_LIST = 1;

        // for list item expansion callbacks
        public const uint B_INITIAL_ADD = 0;
        /// <summary>
        /// Expansion callback stages are sequential 0 to 2.
        /// </summary>
        public const uint B_PROCESSING = 1;
        public const uint B_ABORT = 2;

        // arrangements
        public const uint B_ITEMS_IN_ROW = 0;
        /// <summary>
        /// Arrangements are sequential 0 to 2.
        /// </summary>
        public const uint B_ITEMS_IN_COLUMN = 1;
        public const uint B_ITEMS_IN_MATRIX = 2;

        // borders
        public const uint B_BORDER_FRAME = 0;
        /// <summary>
        /// Border placement is sequential 0 to 2.
        /// </summary>
        public const uint B_BORDER_CONTENTS = 1;
        public const uint B_BORDER_EACH_ITEM = 2;

        // styles
        public const uint B_ONE_STATE_BUTTON = 0x00;
        /// <summary>
        /// Button style is 0 for one state and 1 for two states.
        /// </summary>
        public const uint B_TWO_STATE_BUTTON = 0x01;

        // Printer type
        public const uint B_BW_PRINTER = 0x00;
        /// <summary>
        /// Printer type is 0 or 1.
        /// </summary>
        public const uint B_COLOR_PRINTER = 0x01;

        // for BSlider positioning of hash marks
        public const uint B_HASH_MARKS_NONE = 0;
        /// <summary>
        /// Top and bottom are bits 1 and 2, and left and right alias them. `B_HASH_MARKS_BOTH` is
        /// their OR, 1 | 2 = 3.
        /// </summary>
        public const uint B_HASH_MARKS_TOP = 1;
        public const uint B_HASH_MARKS_LEFT = B_HASH_MARKS_TOP;
        public const uint B_HASH_MARKS_BOTTOM = 2;
        public const uint B_HASH_MARKS_RIGHT = B_HASH_MARKS_BOTTOM;
        public const uint B_HASH_MARKS_BOTH = B_HASH_MARKS_TOP | B_HASH_MARKS_BOTTOM;

        // for BSlider's different types of knobs
        public const uint B_BLOCK_THUMB = 0;
        /// <summary>
        /// Thumb shapes are 0 and 1.
        /// </summary>
        public const uint B_TRIANGLE_THUMB = 1;

        // for BTabView, where the new tab goes
        public const uint B_TAB_FIRST = 999;
        /// <summary>
        /// Tab placement values are 999 to 1001, well above any ordinary tab index.
        /// </summary>
        public const uint B_TAB_FRONT = 1000;
        public const uint B_TAB_ANY = 1001;

        // for undo/redo of text based views
        public const uint B_UNDO_UNAVAILABLE = 0;
        /// <summary>
        /// Undo states run 0 to 5, with 0 meaning nothing can be undone.
        /// </summary>
        public const uint B_UNDO_TYPING = 1;
        public const uint B_UNDO_CUT = 2;
        public const uint B_UNDO_PASTE = 3;
        public const uint B_UNDO_CLEAR = 4;
        public const uint B_UNDO_DROP = 5;

        // shared native symbols:

        public static Pattern B_SOLID_HIGH
        {
            // Each read casts the exported address to the native layout type and builds a wrapper
            // over it. The wrapper refers to the native symbol's address rather than a value
            // computed here.
            get
            {
                var native = (Pattern.__Internal*)__Symbols.be._B_SOLID_HIGH;
                return Pattern.__CreateInstance(new IntPtr(native), false);
            }
        }

        /// <summary>
        /// Same pattern as `B_SOLID_HIGH`, over a different exported symbol.
        /// </summary>
        public static Pattern B_MIXED_COLORS
        {
            get
            {
                var native = (Pattern.__Internal*)__Symbols.be._B_MIXED_COLORS;
                return Pattern.__CreateInstance(new IntPtr(native), false);
            }
        }

        /// <summary>
        /// Same pattern, for the low-colour pattern symbol.
        /// </summary>
        public static Pattern B_SOLID_LOW
        {
            get
            {
                var native = (Pattern.__Internal*)__Symbols.be._B_SOLID_LOW;
                return Pattern.__CreateInstance(new IntPtr(native), false);
            }
        }

        /// <summary>
        /// Built over the exported colour's address, like the pattern properties above.
        /// </summary>
        public static RgbColor B_TRANSPARENT_COLOR
        {
            get
            {
                var native = (RgbColor.__Internal*)__Symbols.be._B_TRANSPARENT_COLOR;
                return RgbColor.__CreateInstance(new IntPtr(native), false);
            }
        }

        /// <summary>
        /// These magic values are dereferenced through a pointer of the exact width (byte, ushort
        /// or uint) on every read. A change on the native side is seen by the next access.
        /// </summary>
        public static byte B_TRANSPARENT_MAGIC_CMAP8 => *(byte*)__Symbols.be._B_TRANSPARENT_MAGIC_CMAP8;
        public static ushort B_TRANSPARENT_MAGIC_RGBA15 => *(ushort*)__Symbols.be._B_TRANSPARENT_MAGIC_RGBA15;
        public static ushort B_TRANSPARENT_MAGIC_RGBA15_BIG => *(ushort*)__Symbols.be._B_TRANSPARENT_MAGIC_RGBA15_BIG;
        public static uint B_TRANSPARENT_MAGIC_RGBA32 => *(uint*)__Symbols.be._B_TRANSPARENT_MAGIC_RGBA32;
        public static uint B_TRANSPARENT_MAGIC_RGBA32_BIG => *(uint*)__Symbols.be._B_TRANSPARENT_MAGIC_RGBA32_BIG;

        /// <summary>
        /// A single byte read from the exported 8-bit transparent symbol.
        /// </summary>
        public static byte B_TRANSPARENT_8_BIT => *(byte*)__Symbols.be._B_TRANSPARENT_8_BIT;

        /// <summary>
        /// Wraps the exported 32-bit transparent colour in the same way as `B_TRANSPARENT_COLOR`.
        /// </summary>
        public static RgbColor B_TRANSPARENT_32_BIT
        {
            get
            {
                var native = (RgbColor.__Internal*)__Symbols.be._B_TRANSPARENT_32_BIT;
                return RgbColor.__CreateInstance(new IntPtr(native), false);
            }
        }

        /// <summary>
        /// Wraps the exported screen identifier at its native address.
        /// </summary>
        public static ScreenId B_MAIN_SCREEN_ID
        {
            get
            {
                var native = (ScreenId.__Internal*)__Symbols.be._B_MAIN_SCREEN_ID;
                return ScreenId.__CreateInstance(new IntPtr(native), false);
            }
        }

        /// <summary>
        /// Wraps the exported origin point at its native address.
        /// </summary>
        public static BPoint B_ORIGIN
        {
            get
            {
                var native = (BPoint.__Internal*)__Symbols.be._B_ORIGIN;
                return BPoint.__CreateInstance(new IntPtr(native), false);
            }
        }

        /// <summary>
        /// Wraps the exported identity transform at its native address.
        /// </summary>
        public static BAffineTransform B_AFFINE_IDENTITY_TRANSFORM
        {
            get
            {
                var native = (BAffineTransform.__Internal*)__Symbols.be._B_AFFINE_IDENTITY_TRANSFORM;
                return BAffineTransform.__CreateInstance(new IntPtr(native), false);
            }
        }

        /// <summary>
        /// The exported symbol is a slot that holds a pointer to a font, not the font itself. The
        /// getter therefore reads one level deeper than the properties above.
        /// </summary>
        public static BFont be_plain_font
        {
            get
            {
                // `slot` points at the native variable, and `*slot` is the font address currently
                // stored in it.
                var slot = (nint*)__Symbols.be._be_plain_font;
                // The address is wrapped through `__GetOrCreateInstance`, so each get reflects
                // whatever the slot holds after any earlier set.
                return BFont.__GetOrCreateInstance(new IntPtr((void*)*slot), false, false);
            }
            // Writes a new address into the native slot, so native code and every later getter see
            // the new font.
            set
            {
                // A null value stores `IntPtr.Zero`. Only the address is stored, and nothing here
                // keeps the managed object or its native font alive.
                var slot = (nint*)__Symbols.be._be_plain_font;
                *slot = value is null ? IntPtr.Zero : value.__Instance;
            }
        }

        /// <summary>
        /// Same slot scheme as `be_plain_font`, over the bold font's symbol.
        /// </summary>
        public static BFont be_bold_font
        {
            get
            {
                // Reads the font address currently stored in the bold slot.
                var slot = (nint*)__Symbols.be._be_bold_font;
                return BFont.__GetOrCreateInstance(new IntPtr((void*)*slot), false, false);
            }
            // Overwrites the bold slot, with zero for null.
            set
            {
                var slot = (nint*)__Symbols.be._be_bold_font;
                *slot = value is null ? IntPtr.Zero : value.__Instance;
            }
        }

        /// <summary>
        /// Same slot scheme, over the fixed-width font's symbol.
        /// </summary>
        public static BFont be_fixed_font
        {
            get
            {
                // Reads the font address currently stored in the fixed slot.
                var slot = (nint*)__Symbols.be._be_fixed_font;
                return BFont.__GetOrCreateInstance(new IntPtr((void*)*slot), false, false);
            }
            // Overwrites the fixed slot, with zero for null. The stored address must stay valid
            // for as long as the slot is in use.
            set
            {
                var slot = (nint*)__Symbols.be._be_fixed_font;
                *slot = value is null ? IntPtr.Zero : value.__Instance;
            }
        }
    }
}
