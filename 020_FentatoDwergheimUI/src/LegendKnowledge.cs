/*
 * Builds a legend tab that shows a titled, vertically scrolling list of knowledge cells, one per
 * item of a KnowledgeDisplay. The constructor measures the title font to size a header row, places
 * two titles side by side above a scroll panel, and registers the titles with the
 * LayoutRegistering under script names. ReplaceContent builds a fresh cell for every item and
 * records them in knowledgeCells. Update then refreshes those cells in place by index, so
 * ReplaceContent must run first, and later displays must keep at least as many items as there are
 * cells.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using TexturePackerLoader;

namespace Fentato.Dwergheim.UI;

public class LegendKnowledge : LegendTab
{
    private const int Margin = 8;
    private const int Spacing = 10;
    private const int TitleSpacing = 4;
    private readonly LayoutRegistering register;
    private readonly SpriteSheet uiTextureAtlas;
    /// <summary>
    /// Cells from the latest ReplaceContent, in item order, so that Update can pair cell i with
    /// item i.
    /// </summary>
    private readonly List<KnowledgeCell> knowledgeCells;
    private readonly ControlTip infoTip;
    private readonly ScrollPanel scrollPanel;
    
    internal LegendKnowledge(LayoutRegistering register, Rectangle frame, SpriteSheet uiTextureAtlas, ControlTip infoTip) : base(frame, uiTextureAtlas)
    {
        // Only the measured height is used here; it sets the header row height, and the scroll
        // content starts just below it.
        var titleFonts = Layout.TitleFont.MeasureString("KnowledgeInsights");
        var titleHeight = (int)titleFonts.Y + TitleSpacing;
        // The content area is inset by Margin on the left, right and bottom. For example, a
        // 300x200 frame with a title height of 20 gives (8, 20, 284, 172).
        var contentFrame = new Rectangle(Margin, titleHeight, frame.Width - 2 * Margin, frame.Height - Margin - titleHeight);
        this.register = register;
        this.uiTextureAtlas = uiTextureAtlas;
        this.infoTip = infoTip;
        knowledgeCells = new List<KnowledgeCell>();
        
        scrollPanel = new ScrollPanel(contentFrame, Orientation.Vertical, Spacing);
        
        var titlesPanel = CreateTitles(frame, titleHeight);
        scrollPanel.Content.BackgroundColor = new Color(168, 159, 132);
        
        AddChild(titlesPanel);
        AddChild(scrollPanel);
    }
    
    internal void ReplaceContent(KnowledgeDisplay knowledge)
    {
        scrollPanel.ReplaceContent(CreateKnowledgeCells(knowledge));
    }
    
    /// <summary>
    /// Cell i reads KnowledgeItems[i]. Fewer items than cells throws, and extra items stay hidden
    /// until the next ReplaceContent.
    /// </summary>
    internal void Update(KnowledgeDisplay knowledge)
    {
        for (var i = 0; i < knowledgeCells.Count; i++)
        {
            var cell = knowledgeCells[i];
            var item = knowledge.KnowledgeItems[i];
            cell.Update(item);
        }
    }
    
    private LinearLayout CreateTitles(Rectangle frame, int titleHeight)
    {
        const int insightsWidth = 163;
        // Margin is removed twice per side. For example, a frame width of 300 leaves 268, of which
        // 163 go to the Insights column and 105 to the Knowledge title.
        var availableWidth = frame.Width - 2 * Margin - 2 * Margin;
        var knowledgeListWidth = availableWidth - insightsWidth;
        var titlesPanel = new LinearLayout(new Rectangle(Margin, 0, availableWidth, titleHeight), Orientation.Horizontal);

        var listTitle = new TextPanel(new Rectangle(0, TitleSpacing, knowledgeListWidth, titleHeight - TitleSpacing),
            "Knowledge")
        {
            Font = Layout.TitleFont
        };
        
        var insightsTitle = new TextPanel(new Rectangle(0, TitleSpacing, insightsWidth, titleHeight - TitleSpacing),
            "Insights", ContentAlignment.Right)
        {
            Font = Layout.TitleFont
        };

        titlesPanel.AddChild(listTitle);
        listTitle.CenterYInParent();
        titlesPanel.AddChild(insightsTitle);
        insightsTitle.CenterYInParent();
        
        listTitle.SizeToFit();
        insightsTitle.SizeToFit();
        listTitle.Frame.Offset(0,1);
        insightsTitle.Frame.Offset(0,1);
        
        // Registered under these names so script layouts can find the two titles.
        register.RegisterScriptLayout("KnowledgeList", listTitle);
        register.RegisterScriptLayout("InsightsPanel", insightsTitle);
        
        return titlesPanel;
    }
    
    private List<Layout> CreateKnowledgeCells(KnowledgeDisplay knowledge)
    {
        var cells = new List<Layout>();
        // Each cell is inset 8 pixels from each side of the scroll content width.
        var cellUsableWidth = scrollPanel.Content.Frame.Width - 2 * 8;
        var cellHeight = 16;
        // Cleared so that knowledgeCells holds only the cells handed to the scroll panel below,
        // keeping Update aligned with what is shown.
        knowledgeCells.Clear();

        foreach (var item in knowledge.KnowledgeItems)
        {
            var cell = new KnowledgeCell(new Rectangle(8, 0, cellUsableWidth, cellHeight), item, uiTextureAtlas,
                infoTip);
            knowledgeCells.Add(cell);
            cells.Add(cell);
        }
        
        return cells;
    }
}
