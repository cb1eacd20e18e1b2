using System;
using System.Collections.Generic;
using System.Linq;

namespace Fentato.UI
{
    /// <summary>
    /// A chord is packed into a ushort: the main key's code in the low byte and one bit above it for
    /// each held modifier, e.g. Ctrl+Shift+A is ControlBit | ShiftBit | A.
    /// </summary>
    public static class KeyExtensions
    {
        public const ushort ShiftBit = 0x100;
        public const ushort ControlBit = 0x200;
        public const ushort AltBit = 0x400;

        /// <summary>
        /// Modifier keys in the order a chord is written: Ctrl+Shift+Alt+key.
        /// </summary>
        private static readonly Keys[] Modifiers = { Keys.Control, Keys.Shift, Keys.Alt };

        public static ushort ModifierBits(this Keys key)
        {
            switch (key)
            {
                case Keys.Shift:
                case Keys.LeftShift:
                case Keys.RightShift:
                    return ShiftBit;
                case Keys.Control:
                case Keys.LeftControl:
                case Keys.RightControl:
                    return ControlBit;
                case Keys.Alt:
                case Keys.LeftAlt:
                case Keys.RightAlt:
                    return AltBit;
                default:
                    return 0;
            }
        }

        public static bool IsModifier(this Keys key) => key.ModifierBits() != 0;

        public static bool IsModifierPressed(Keys modifier, ushort modifierBits) => (modifier.ModifierBits() & modifierBits) != 0;

        public static ushort GetModifierKeyBits(this IEnumerable<Keys> keys)
        {
            ushort bits = 0;
            foreach (var key in keys)
            {
                bits |= key.ModifierBits();
            }

            return bits;
        }

        public static bool IsShifted(this IEnumerable<Keys> keys) => keys.Any(key => key.ModifierBits() == ShiftBit);

        /// <summary>
        /// Unpacks a chord: its modifiers first, then its main key when there is one.
        /// </summary>
        public static List<Keys> ModifiedKeyToList(this ushort modifiedKey)
        {
            var keys = Modifiers.Where(modifier => (modifiedKey & modifier.ModifierBits()) != 0).ToList();
            var key = (Keys)(modifiedKey & 0xFF);
            if (key != Keys.None)
            {
                keys.Add(key);
            }

            return keys;
        }

        /// <summary>
        /// Keys that carry the same symbol become one key: left and right modifiers, the top-row
        /// digits and the number pad, and the main block's + - / and the pad's.
        /// </summary>
        public static Keys ReinterpretVisuallySimilarKey(this Keys key)
        {
            if (key >= Keys.D0 && key <= Keys.D9)
            {
                return Keys.Num0 + (key - Keys.D0);
            }

            switch (key)
            {
                case Keys.LeftShift:
                case Keys.RightShift:
                    return Keys.Shift;
                case Keys.LeftControl:
                case Keys.RightControl:
                    return Keys.Control;
                case Keys.LeftAlt:
                case Keys.RightAlt:
                    return Keys.Alt;
                case Keys.OemPlus:
                    return Keys.Add;
                case Keys.OemMinus:
                    return Keys.Subtract;
                case Keys.OemQuestion:
                    return Keys.Divide;
                default:
                    return key;
            }
        }

        /// <summary>
        /// For a platform key enum whose values are the same key codes.
        /// </summary>
        public static Keys ReinterpretVisuallySimilarKey(Enum platformKey) => ((Keys)Convert.ToInt32(platformKey)).ReinterpretVisuallySimilarKey();

        public static IEnumerable<Keys> ReinterpretVisuallySimilarKeys(this IEnumerable<Keys> keys) => keys.Select(key => key.ReinterpretVisuallySimilarKey()).Distinct().ToList();
    }
}
