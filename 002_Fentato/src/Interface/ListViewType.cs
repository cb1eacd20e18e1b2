namespace Fentato.Interface;

/// <summary>
/// Whether a list view lets one item or several be selected.
/// </summary>
public enum ListViewType : uint
{
    SingleSelectionList = 0,
    MultipleSelectionList = 1
}
