namespace Fentato.MonoGameUI
{
    /// <summary>
    /// The body of a tree node, which shows its subtree while expanded.
    /// </summary>
    public interface TreeExpanding
    {
        bool IsExpanded { get; set; }
    }
}
