using System.Collections.Generic;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.UI
{
  /// <summary>
  /// A collection of data about UI buttons.
  /// </summary>
  public static class ToolIcons
  {
    /// <summary>
    /// The icon name for display as the cursor feedback for each tool.
    /// </summary>
    public static readonly Dictionary<UserToolId, string> IconFor = new Dictionary<UserToolId, string>
    {
      { UserToolId.Inspect, "IconToolView" },
      { UserToolId.Mine, "IconToolMine" },
      { UserToolId.Harvest, "IconToolHarvest" },
      { UserToolId.Build, "IconToolBuild" },
      { UserToolId.RemoveJobs, "IconToolRemoveJobs" },
      { UserToolId.Stairs, "IconToolStairs" },
      { UserToolId.PlantTree, "IconToolHarvest" },
      { UserToolId.MoveHaulJob, "IconToolMoveTo" },
      { UserToolId.BuildTunnel, "IconToolMine" },
      { UserToolId.BuildRamp, "IconToolMine" },
      { UserToolId.BuildMining, "IconToolMine" },
      { UserToolId.BuildChuteDown, "IconToolMine" },
      { UserToolId.BuildChuteUp, "IconToolMine" },
      { UserToolId.Roof, "IconToolMine" },
      { UserToolId.BuildStockpile, "IconToolStockpile" },
      { UserToolId.DesignateFarmPlot, "IconToolFarm" },
      { UserToolId.FarmRemove, "IconToolMine" },
      { UserToolId.MoveAgent, "IconToolMoveTo" },
      { UserToolId.Hunt, "IconToolMelee" },
      { UserToolId.Lock, "IconToolLock"},
      { UserToolId.Unlock, "IconToolUnlock"},
      { UserToolId.Sow, "IconToolSow"},
      { UserToolId.Workshop, "IconToolWorkshop"},
      { UserToolId.SupremeAestheticIcebox, "IconToolWorkshop"},
      { UserToolId.Confiscation, "IconTools"},
      { UserToolId.AddStripOfOven, "IconJobIndicatorStoke"},
      { UserToolId.AddOven, "IconJobIndicatorStoke"},
    };
  }
}
