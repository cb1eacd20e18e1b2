/*
 * Maps thing ids to sprite names in the UI atlas. IconFor checks its explicit table first. If the
 * id is not in the table, it returns the dwarf icon for ids in a numeric range, and otherwise
 * builds a name from the enum text. ButtonIconFor follows the same table-then-name pattern with no
 * range check.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.UI
{
  /// <summary>
  /// A collection of static data about things.
  /// </summary>
  public static class Things
  {
    /// <summary>
    /// Both bounds are inclusive, so ids 4000 and 4200 map to "IconDwerg" and 4201 does not.
    /// </summary>
    private const int FirstDwarfSprite = 4000;
    private const int LastDwarfSprite = 4200;

    /// <summary>
    /// The first provision of a stockpile's item toggle: the simulation lets the listed items in
    /// when it reads the "on" id, and keeps them out on any other.
    /// </summary>
    public const ThingId BannedItemId = ThingId.On;
    /// <summary>
    /// The other value of the stockpile item toggle, paired with BannedItemId.
    /// </summary>
    public const ThingId UnbannedItemId = ThingId.Nothing;

    /// <summary>
    /// IconFor consults this table before any other rule. Many ids share a sprite: Rock, Dirt and
    /// Furrow all map to "IconStone", so the table cannot be read backwards from sprite to id.
    /// </summary>
    internal static readonly Dictionary<ThingId, string> iconFor = new Dictionary<ThingId, string>
    {
      {ThingId.Magma, "IconLava"},
      {ThingId.Water, "IconWater"},
      {ThingId.Rock, "IconStone"},
      {ThingId.Dirt, "IconStone"},
      {ThingId.Grass, "IconGrass"},
      {ThingId.Furrow, "IconStone"},

      {ThingId.SkillSocial, "IconNeedSocial"},
      {ThingId.SkillBuilding, "IconResponsibilityBuilding"},
      {ThingId.SkillMining, "IconResponsibilityMining"},
      {ThingId.SkillForestry, "IconResponsibilityForestry"},
      {ThingId.SkillFarming, "IconResponsibilityFarming"},
      {ThingId.SkillButchery, "IconResponsibilityButchering"},
      {ThingId.Music, "IconMusicianship"},
      {ThingId.Strength, "IconStrength"},
      {ThingId.Artistic, "IconAesthetics"},

      {ThingId.NeedBladder, "IconNeedBladder"},
      {ThingId.NeedThirst, "IconNeedThirst"},
      {ThingId.NeedHunger, "IconNeedHunger"},
      {ThingId.NeedSleep, "IconNeedSleep"},
      {ThingId.NeedHygeine, "IconNeedHygeine"},
      {ThingId.NeedSocial, "IconNeedSocial"},
      {ThingId.NeedJoy, "IconNeedJoy"},

      {ThingId.WildBlueberries, "IconBlueberries"},

      {ThingId.ResponsibilityBuilding, "IconResponsibilityBuilding"},
      {ThingId.ResponsibilityMining, "IconResponsibilityMining"},
      {ThingId.ResponsibilityForestry, "IconResponsibilityForestry"},
      {ThingId.ResponsibilityFarming, "IconResponsibilityFarming"},
      {ThingId.ResponsibilityHauling, "IconResponsibilityHauling"},
      {ThingId.ResponsibilityCrafting, "IconCrafting"},
      {ThingId.ResponsibilityStoking, "IconResponsibilityStoking"},
      {ThingId.ResponsibilityButchery, "IconResponsibilityButchering"},

      {ThingId.Knowledge, "IconThingKnowledge"},
      {ThingId.Insult, "IconInsult"},
      {ThingId.BadJoke, "IconBadJoke"},
      {ThingId.Speed, "IconSpeed"},
      {ThingId.Insight, "IconInsightEmpty"},
      {ThingId.CandleInsight, "IconInsightCandle"},
      {ThingId.LitCandleInsight, "IconInsightLitCandle"},

      {ThingId.Stair1N, "IconStairs"},
      {ThingId.Stair1S, "IconStairs"},
      {ThingId.Stair1W, "IconStairs"},
      {ThingId.Stair2NS, "IconRamp"},
      {ThingId.Stair3EW, "IconRamp"},

      {ThingId.Oak1, "IconOak"},
      {ThingId.Shrub1, "IconBush"},

      {ThingId.PotatoCrop, "IconBlueberries"},
      {ThingId.PotatoCropFalling, "IconResponsibilityForestry"},
      {ThingId.PotatoCropRising, "IconResponsibilityMining"},
      {ThingId.PotatoCropBlocked, "IconResponsibilityBuilding"},
    };

    /// <summary>
    /// Gets the name of the icon for a thing.
    /// </summary>
    public static string IconFor(ThingId id)
    {
      // A listed id wins even when its numeric value falls inside the dwarf range.
      if (iconFor.TryGetValue(id, out string name)) {
        return name;
      }
      if ((int)id >= FirstDwarfSprite && (int)id <= LastDwarfSprite) {
        return "IconDwerg";
      }
      // The fallback uses the enum's ToString. For example, ThingId.Water would give "IconWater"
      // here if it were not listed, and a value with no named member gives its digits, such as
      // "Icon4300".
      return $"Icon{id}";
    }

    /// <summary>
    /// Overrides for ButtonIconFor. SupremeAestheticIcebox reuses the general "IconTools" sprite
    /// instead of a "ButtonIcon" name.
    /// </summary>
    internal static readonly Dictionary<ThingId, string> buttonIconFor = new Dictionary<ThingId, string>
    {
      { ThingId.Oak, "ButtonIconOak" },
      { ThingId.Potato, "ButtonIconPotato" },
      { ThingId.Floor, "ButtonIconFloor" },
      { ThingId.AnyMaterial, "ButtonIconAnyMaterial" },
      { ThingId.SupremeAestheticIcebox, "IconTools" },
    };

    /// <summary>
    /// Gets the name of the item icon to use for a thing.
    /// </summary>
    public static string ButtonIconFor(ThingId id)
    {
      if (buttonIconFor.TryGetValue(id, out string iconName)) {
        return iconName;
      }
      // Unlisted ids follow the prefix convention, so an id named X gives "ButtonIconX".
      return $"ButtonIcon{id}";
    }
  }
}
