/*
 * Builds a two-column needs tab. The left column holds a mood title, a scrolling list of mood
 * modifiers and a mood bar, and the right column stacks seven satisfaction bars in a fixed order.
 * The constructor builds both columns once, and Update pushes a NeedsDisplay into them on each
 * call. The mood icon comes from the mood portion through fixed thresholds. The modifier list is
 * rebuilt only when its contents differ from the last list applied. Satisfaction bars are updated
 * by index, so the display's lists must follow the needIds order and hold at least seven entries.
 */
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using TexturePackerLoader;

namespace Fentato.Dwergheim.UI;

internal class LegendNeeds : LegendTab
{
    private readonly SpriteSheet uiTextureAtlas;
    /// <summary>
    /// Filled in needIds order, so bar i must line up with satisfactions[i] and
    /// isLifeThreatening[i].
    /// </summary>
    private readonly List<NeedBar> satisfactionBars = new(7);
    private readonly ControlTip infoTip;
    
    private LegendBar moodBar;
    private ScrollPanel moodModifiers;
    /// <summary>
    /// The last modifier list applied. It starts empty, so a first empty list causes no rebuild. It
    /// stores the caller's list itself rather than a copy.
    /// </summary>
    private List<MoodModifierDisplay> previousMoodModifiers = [];

    internal LegendNeeds(Rectangle frame, SpriteSheet uiTextureAtlas, ControlTip infoTip, LayoutRegistering register) : base(frame, uiTextureAtlas)
    {
        this.uiTextureAtlas = uiTextureAtlas;
        this.infoTip = infoTip;
        AddMoodPanel();
        AddSatisfactionPanel(register);
    }

    internal void Update(NeedsDisplay needs)
    {
        // The icon is picked from the portion before the bar takes the same value.
        moodBar.SetIcon(MoodPortionToIcon(needs.Mood.Value.Portion));
        moodBar.Update(needs.Mood.Value);
        UpdateMoodModifiers(needs.Mood.Modifiers);
        UpdateSatisfactions(needs.Satisfactions, needs.IsLifeThreatening);
    }
    
    
    private void AddMoodPanel()
    {
        const int spacing = 6;
        // Each column gets half the frame width less 2. For example, a width of 400 gives 198, and
        // the right column then starts at x 199.
        var panelWidth = (Frame.Width / 2) - 2;
        var panel = new LinearLayout(new Rectangle(1, 1, panelWidth, 0), Orientation.Vertical, spacing);
        var titleSpacer = new Layout(0, 0, panelWidth, 0);
        var titleLabel = new Label("Mood", Layout.TitleFont);
        moodBar = new LegendBar(new Point(6, 0), "IconMoodNormal", uiTextureAtlas, infoTip);

        panel.AddChild(titleSpacer);
        panel.AddChild(titleLabel);

        // panel.Frame.Height is read when only the spacer and title have been added. The modifiers
        // list takes the remaining height after three spacing gaps, the mood bar and 3 more
        // pixels, leaving room for the bar below it.
        var modifiersFrame = new Rectangle(6, 0, panelWidth - 12,
            Frame.Height - panel.Frame.Height - 3 * spacing - moodBar.Frame.Height - 3);
        moodModifiers = new ScrollPanel(modifiersFrame, Orientation.Vertical, 2);
        moodModifiers.Content.BackgroundColor = new Color(168, 159, 132);
        panel.AddChild(moodModifiers);

        titleLabel.CenterXInParent();
        moodBar.CenterXInParent();
        panel.AddChild(moodBar);
        
        AddChild(panel);
    }

    private void AddSatisfactionPanel(LayoutRegistering register)
    {
        const int horizontalSpacing = 6;
        const int verticalSpacing = 8;
        var panelWidth = (Frame.Width / 2) - 2;
        var outerPanel = new LinearLayout(new Rectangle(panelWidth + 1, 2, panelWidth, Frame.Height), Orientation.Vertical, horizontalSpacing);
        var innerPanel = new LinearLayout(new Rectangle(0, 0, panelWidth, 0), Orientation.Vertical, verticalSpacing);
        var titleSpacer = new Layout(0, 0, panelWidth, 0);
        var titleLabel = new Label("Satisfaction", Layout.TitleFont);
        
        outerPanel.AddChild(titleSpacer);
        innerPanel.AddChild(new Layout(0, 0, panelWidth, 0));
        outerPanel.AddChild(titleLabel);
        
        // This order fixes both the order of the bars and which satisfaction index each bar shows.
        var needIds = new[]
            { ThingId.HungerSatisfaction, ThingId.ThirstSatisfaction, ThingId.TemperatureSatisfaction, ThingId.RestSatisfaction, ThingId.PhysicalHealth, ThingId.SocialSatisfaction, ThingId.MentalHealth };

        foreach (var id in needIds)
        {
            var icon = Things.IconFor(id);
            var name = Words.NameOf(id);
            var bar = new NeedBar(new Point(0,0), icon, name, uiTextureAtlas, infoTip);
            innerPanel.AddChild(bar);
            bar.AlignRightInParent();
            satisfactionBars.Add(bar);
            // The icon name doubles as the script layout key for its bar.
            register.RegisterScriptLayout(icon, bar);
        }
        
        outerPanel.AddChild(innerPanel);
        titleLabel.CenterXInParent();

        AddChild(outerPanel);
    }

    private void UpdateMoodModifiers(List<MoodModifierDisplay> modifiers)
    {
        // SequenceEqual compares element by element with default equality, so an unchanged list
        // skips rebuilding the scroll content.
        if (!previousMoodModifiers.SequenceEqual(modifiers))
        {
            var modifierBars = new List<Layout>(modifiers.Count);
            // Modifier cells are 8 pixels narrower than the scroll content.
            var usableWidth = moodModifiers.Content.Frame.Width - 8;
        
            foreach (var item in modifiers)
            {
                var bar = new MoodModifierCell(item, usableWidth, uiTextureAtlas);
                modifierBars.Add(bar);
            }
            moodModifiers.ReplaceContent(modifierBars);
            previousMoodModifiers = modifiers;
        }
    }
    
    private void UpdateSatisfactions(List<BarValues> satisfactions, List<bool> isLifeThreatening)
    {
        // Runs over all seven bars. Satisfaction or threat lists shorter than seven throw.
        for (var i = 0; i < satisfactionBars.Count; i++)
        {
            var satisfactionBar = satisfactionBars[i];
            var satisfaction = satisfactions[i];
            satisfactionBar.Update(satisfaction, isLifeThreatening[i]);
        }
    }
    
    /// <summary>
    /// Eleven bands of about 0.088 each: below 0.055 is Awful, and 0.847 or above is Ecstatic. For
    /// example, 0.5 is not below 0.495 but is below 0.583, so it maps to Content. Negative portions
    /// land in Awful.
    /// </summary>
    private static DescribedIcon MoodPortionToIcon(float portion)
    {
        return portion switch
        {
            < 0.055f => new DescribedIcon("IconMoodAwful", "Awful"),
            < 0.143f => new DescribedIcon("IconMoodTerrible", "Terrible"),
            < 0.231f => new DescribedIcon("IconMoodBad", "Bad"),
            < 0.319f => new DescribedIcon("IconMoodPoor", "Poor"),
            < 0.407f => new DescribedIcon("IconMoodDiscontented", "Discontented"),
            < 0.495f => new DescribedIcon("IconMoodNormal", "Normal"),
            < 0.583f => new DescribedIcon("IconMoodContent", "Content"),
            < 0.671f => new DescribedIcon("IconMoodFine", "Fine"),
            < 0.759f => new DescribedIcon("IconMoodGood", "Good"),
            < 0.847f => new DescribedIcon("IconMoodGreat", "Great"),
            _ => new DescribedIcon("IconMoodEcstatic", "Ecstatic")
        };
    }
}
