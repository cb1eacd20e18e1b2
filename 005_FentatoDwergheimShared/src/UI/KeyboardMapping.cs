/*
 * Editable key bindings. Each command has a primary and a secondary key list with a display
 * string. The map can be checked for validity and conflicts, saved, reset to defaults, restored to
 * the original or tested for unsaved changes.
 */
using Fentato.Dwergheim.Models;
using Fentato.UI;
using System.Collections.Generic;

namespace Fentato.Dwergheim.Shared.UI
{
    public interface KeyboardMapping
    {
        void SetPrimaryKey(KeyboardCommand command, List<Keys> keys, string stringRepresentation);
        void SetSecondaryKey(KeyboardCommand command, List<Keys> keys, string stringRepresentation);
        KeyboardCommandDisplay GetDisplay(KeyboardCommand keyboardCommand);
        /// <summary>
        /// Dictionary keys are unique, so each ushort maps to exactly one command. The key type
        /// matches UIEventHandling.ModifierKeyBits.
        /// </summary>
        Dictionary<ushort, KeyboardCommand> KeyBindings();
        bool IsValid();

        string FirstConflict();
        void ClearPrimaryKey(KeyboardCommand command);
        void ClearSecondaryKey(KeyboardCommand command);

        bool Save();
        void RestoreDefaults();
        void RestoreOriginal();
        bool IsDirty();
        bool CanReassignPrimaryKey(KeyboardCommand command);
        List<Keys> GetPrimaryKeys(KeyboardCommand command);
    }
}
