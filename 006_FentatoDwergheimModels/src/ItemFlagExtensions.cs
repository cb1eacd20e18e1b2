namespace Fentato.Dwergheim.Models
{
    public static class ItemFlagExtensions
    {
        internal const int PriorityShift = 18;

        /// <summary>
        /// The capabilities that make an item a tool.
        /// </summary>
        public const ItemFlags ToolFlags = ItemFlags.ChoppingTool | ItemFlags.MiningTool | ItemFlags.BuildingTool | ItemFlags.HarvestTool
            | ItemFlags.SowingTool | ItemFlags.StokingTool | ItemFlags.ButcheringTool | ItemFlags.ProcessTool;

        /// <summary>
        /// What an agent can equip: tools, weapons, shields and armour.
        /// </summary>
        public const ItemFlags EquipmentFlags = ToolFlags | ItemFlags.IsTool | ItemFlags.Weapon | ItemFlags.Shield | ItemFlags.Armour;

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
