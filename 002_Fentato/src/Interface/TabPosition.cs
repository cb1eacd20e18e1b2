namespace Fentato.Interface;

/// <summary>
/// Where a tab is drawn among the tabs of its tab view.
/// </summary>
public enum TabPosition : uint
{
    TabFirst = 999,
    TabFront = 1000,
    TabAny = 1001
}
