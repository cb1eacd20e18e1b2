using System.Collections.Generic;
using Fentato.Collectionspace;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;

namespace Fentato.MonoGameUI
{
    /// <summary>
    /// A scroll panel that shows a tree one row a node, below the root: each row is indented by
    /// its depth, starts with a plus or minus button when the node has subtrees, and then shows
    /// the cell the provider makes for it. The subtrees of an expanded node follow it; the
    /// button expands or collapses the node and shows the tree again where it was scrolled.
    /// </summary>
    public class TreePanel<K, V> : ScrollPanel where V : TreeExpanding
    {
        private const int Indent = 16;
        private const int ButtonSize = 24;
        private const int RowSpacing = 4;

        private readonly TreeCellProviding<K, V> cellProvider;
        private Tree<K, V> tree;

        public TreePanel(Rectangle frame, int spacing, TreeCellProviding<K, V> cellProvider)
            : base(frame, Orientation.Vertical, spacing, showsIndicatorsHorizontal: true)
        {
            this.cellProvider = cellProvider;
        }

        public void ReplaceContent(Tree<K, V> tree)
        {
            this.tree = tree;
            int offset = this.Content.Offset;
            var rows = new List<Layout>();
            foreach (var node in tree)
            {
                this.AddRows(rows, node.Key, node.Value, 0);
            }
            this.ReplaceContent(rows);
            this.Content.SetOffset(offset);
        }

        private void AddRows(List<Layout> rows, K key, Tree<K, V> node, int depth)
        {
            var row = new LinearLayout(Orientation.Horizontal, RowSpacing);
            row.AddChild(new Layout(depth * Indent, ButtonSize) { InteractionEnabled = false });
            if (node.Count > 0)
            {
                bool isExpanded = node.Body != null && node.Body.IsExpanded;
                var button = new Button(new Rectangle(0, 0, ButtonSize, ButtonSize), _ =>
                {
                    if (node.Body != null)
                    {
                        node.Body.IsExpanded = !node.Body.IsExpanded;
                    }
                    this.ReplaceContent(this.tree);
                });
                button.SetBackground(TreeTextures.ButtonNormal, TreeTextures.ButtonActive, TreeTextures.ButtonSelected);
                button.SetForeground(isExpanded ? TreeTextures.Minus : TreeTextures.Plus);
                row.AddChild(button);
            }
            else
            {
                row.AddChild(new Layout(ButtonSize) { InteractionEnabled = false });
            }
            var cell = this.cellProvider.CellAtPath(key, node.Body);
            row.AddChild(cell);
            foreach (var child in row.Children)
            {
                child.CenterYInParent();
            }
            rows.Add(row);
            if (node.Body != null && node.Body.IsExpanded)
            {
                foreach (var subtree in node)
                {
                    this.AddRows(rows, subtree.Key, subtree.Value, depth + 1);
                }
            }
        }
    }
}
