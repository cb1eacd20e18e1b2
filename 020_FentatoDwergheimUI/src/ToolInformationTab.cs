/*
 * Lists tool information in a vertical stack of seven labels created up front. The first label
 * shows the tool name, or the building name when one is set. Up to six more labels show detail
 * lines, and the unused labels are hidden. Update returns early when the new info equals the last
 * one applied.
 */
using Microsoft.Xna.Framework;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using System.Collections.Generic;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.UI
{
  internal class ToolInformationTab : LinearLayout
  {
    private const int ItemCount = 7;
    private const int Spacing = 2;
    private readonly List<Label> infoLabels;
    private ToolInformation info;

    internal ToolInformationTab(Rectangle frame)
      : base(frame, Orientation.Vertical, Spacing)
    {
      infoLabels = new List<Label>();
      for (var i = 0; i < ItemCount; ++i) {
        var label = new Label("X", InformationFont) { Visible = false };
        infoLabels.Add(label);
      }

      AddChildren(infoLabels);
    }

    internal void Update(ToolInformation newInfo)
    {
      // On the first call info is null, the comparison is not true, and the update proceeds.
      if (info?.Equals(newInfo) == true) {
        return;
      }
      // A null entry in the names table becomes an empty string.
      string name = ToolsShared.Names[(int)newInfo.Tool] ?? "";
      if (newInfo.Building != ThingId.None) {
        name = Words.NameOf(newInfo.Building);
      }
      infoLabels[0].Text = name;
      infoLabels[0].Visible = true;
      int index = 0;
      // The cap of six keeps index at most 6, the last label. For example, two details show labels
      // 1 and 2 and hide labels 3 to 6.
      for (int i = 0; i < 6 && i < newInfo.Details.Count; ++i) {
        ++index;
        infoLabels[index].Text = newInfo.Details[i];
        infoLabels[index].Visible = true;
      }
      for (int i = index + 1; i < ItemCount; ++i) {
        infoLabels[i].Visible = false;
      }
      // The new info is stored last, so the early-return check compares against what is actually
      // displayed.
      info = newInfo;
    }
  }
}
