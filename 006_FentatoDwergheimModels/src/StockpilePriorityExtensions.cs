namespace Fentato.Dwergheim.Models
{
    public static class StockpilePriorityExtensions
    {
        /// <summary>
        /// The StockpilePriorities bits that record a priority on a stored item: the priority plus
        /// one, so Ignore sets none (read back by ItemFlagExtensions.StockpilePriority).
        /// </summary>
        public static ItemFlags ToItemFlags(this StockpilePriority priority)
        {
            return (ItemFlags)((ulong)((int)priority + 1) << ItemFlagExtensions.PriorityShift) & ItemFlags.StockpilePriorities;
        }

        /// <summary>
        /// The job priority of hauling to a stockpile or working a workshop: Normal gives the 50
        /// of ordinary jobs, each step up or down ten more or less, and Ignore none.
        /// </summary>
        public static int ToJobPriority(this StockpilePriority priority)
        {
            if (priority == StockpilePriority.Ignore)
            {
                return 0;
            }
            return 50 + 10 * ((int)priority - (int)StockpilePriority.Normal);
        }
    }
}
