namespace Fentato.Dwergheim.Models
{
    public static class ItemFlagExtensions
    {
        internal const int PriorityShift = 18;

        /// <summary>
        /// The priority of the stockpile an item was stored in, kept in the three StockpilePriorities
        /// bits as the priority plus one; no bits set reads as Ignore.
        /// </summary>
        public static StockpilePriority StockpilePriority(this ItemFlags flags)
        {
            return (StockpilePriority)((int)((ulong)(flags & ItemFlags.StockpilePriorities) >> PriorityShift) - 1);
        }
    }
}
