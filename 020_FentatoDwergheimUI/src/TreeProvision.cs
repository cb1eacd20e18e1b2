/*
 * Adds tree-node state to a Provision: a list of child thing ids and an expanded flag for the
 * TreeExpanding interface. The static factories build common item and material combinations from
 * ThingId's sentinel values. Only AllItems starts expanded.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;

namespace Fentato.Dwergheim.UI;

public class TreeProvision : Provision, TreeExpanding
{
  internal List<ThingId> ThingIds = new List<ThingId>();
  public bool IsExpanded { get; set; }

  internal TreeProvision(ThingId item, ThingId material) : base(item, material)
  {
  }

  internal TreeProvision(ItemFlags itemFlags) : base(itemFlags)
  {
  }

  internal TreeProvision(MaterialFlags materialFlags) : base(materialFlags)
  {
  }

  /// <summary>
  /// Matches the item in any material.
  /// </summary>
  internal static TreeProvision ForItem(ThingId item)
  {
    return new TreeProvision(item, ThingId.AnyMaterial);
  }

  internal static TreeProvision ForMaterial(ThingId material)
  {
    // Matches the material alone, with no specific item.
    return new TreeProvision(ThingId.NoItem, material);
  }

  internal static TreeProvision Anything()
  {
    return new TreeProvision(ThingId.Anything, ThingId.AnyMaterial);
  }

  internal static TreeProvision AllItems()
  {
    return new TreeProvision(ThingId.Items, ThingId.AnyMaterial) { IsExpanded = true };
  }

  internal static TreeProvision AllMaterials()
  {
    return new TreeProvision(ThingId.NoItem, ThingId.Materials);
  }
}
