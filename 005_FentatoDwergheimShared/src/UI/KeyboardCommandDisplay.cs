/*
 * Pairs a keyboard command with the texts of its primary and secondary keys so a UI can list
 * bindings; it defines no equality of its own.
 */
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Shared.UI
{
    public class KeyboardCommandDisplay
    {
        public readonly KeyboardCommand Command;
        public readonly string PrimaryKey;
        public readonly string SecondaryKey;

        public KeyboardCommandDisplay(KeyboardCommand command, string primaryKey, string secondaryKey)
        {
            Command = command;
            PrimaryKey = primaryKey;
            SecondaryKey = secondaryKey;
        }
    }
}
