// Stand-in for the ink runtime (not the original engine): an item of a list definition, named by
// its list (origin) and its own name.
namespace Ink.Runtime
{
    public readonly struct InkListItem
    {
        public readonly string originName;
        public readonly string itemName;

        public InkListItem(string originName, string itemName)
        {
            this.originName = originName;
            this.itemName = itemName;
        }

        public override string ToString() => originName + "." + itemName;
    }
}
