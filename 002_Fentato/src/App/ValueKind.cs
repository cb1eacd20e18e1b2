/*
 * Mirrors Symbols.B_COMMAND_KIND (0) and B_TYPE_CODE_KIND (1) as a typed enum.
 */
namespace Fentato.App;

public enum ValueKind : uint
{
    CommandKind = 0,
    TypeCodeKind = 1
}
