namespace Fentato.Interface;

/// <summary>
/// The edit a text view's undo would revert; the values match the B_UNDO_* constants in Symbols.
/// </summary>
public enum UndoState : uint
{
    UndoUnavailable = 0,
    UndoTyping = 1,
    UndoCut = 2,
    UndoPaste = 3,
    UndoClear = 4,
    UndoDrop = 5
}
