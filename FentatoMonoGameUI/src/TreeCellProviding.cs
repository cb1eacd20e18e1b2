using Fentato.MonoGameUI.Layouts;

namespace Fentato.MonoGameUI
{
    /// <summary>
    /// Makes the cell that shows one node of a tree, from its key and body.
    /// </summary>
    public interface TreeCellProviding<K, V>
    {
        Layout CellAtPath(K key, V body);
    }
}
