using System.Collections.Generic;

namespace Fentato.Collectionspace
{
    /// <summary>
    /// A tree node: a body and its child trees by key.
    /// </summary>
    public class Tree<TKey, TBody> : Dictionary<TKey, Tree<TKey, TBody>>
    {
        public TBody Body { get; set; }
    }
}
