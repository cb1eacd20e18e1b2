/*
 * Builds a personality tab with a title above a scroll panel holding five facet text labels and a
 * composite face image. The constructor creates the labels and an empty face layout once, and
 * loads one template sprite for each pole of the five personality axes. Update fills the labels
 * from the display's facet list and hides unused ones, then rebuilds the face. For each archetype
 * axis it picks the positive or negative pole sprite and wraps it in an offset layout whose alpha
 * grows with the axis strength. The layers are then stacked after their alphas are normalised by
 * their sum, with the strongest layer kept at 0.64 or more.
 */
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MathExtensions;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using TexturePackerLoader;

namespace Fentato.Dwergheim.UI;

public class LegendPersonality : LegendTab
{
    private const int Margin = 8;
    private const int Spacing = 8;
    private const int TitleSpacing = 4;
    /// <summary>
    /// Side of the square face image. The wrapping layout adds Margin on each side, giving 48.
    /// </summary>
    private const int FacialExpressionSize = 32;

    private readonly ScrollPanel scrollPanel;
    private readonly List<Label> facetLabels;
    private readonly List<Layout> facialExpressionComponents = [];
    private readonly Layout facialExpression;
    /// <summary>
    /// Holds both poles of each axis. FacialImage indexes it directly, so every pole it receives
    /// must be added here.
    /// </summary>
    private readonly Dictionary<ThingId, SpriteFrame> templateFacials = new();

    internal LegendPersonality(Rectangle frame, SpriteSheet uiTextureAtlas, ControlTip infoTip) : base(frame,
        uiTextureAtlas)
    {
        var titleText = "Personality";
        var titleFonts = Layout.TitleFont.MeasureString(titleText);
        var titleHeight = (int)titleFonts.Y + TitleSpacing;
        var titleLabel =
            new Label(new Rectangle(0, TitleSpacing, frame.Width, titleHeight - TitleSpacing), titleText,
                Layout.TitleFont);
        titleLabel.SizeToFit();

        var panelFrame = new Rectangle(Margin, titleHeight, frame.Width - Margin * 2, frame.Height - Margin - titleHeight);
        scrollPanel = new ScrollPanel(panelFrame, Orientation.Vertical, Spacing);
        scrollPanel.Content.BackgroundColor = new Color(168, 159, 132);
        
        AddChild(titleLabel);
        AddChild(scrollPanel);
        titleLabel.CenterXInParent();
        
        facetLabels = new List<Label>();
        // Five label slots, so Update shows at most five facets.
        for (var i = 0; i < 5; ++i)
        {
            var labelLayout = new Layout(scrollPanel.Frame.Width - 2 * Margin, 19);
            // Placeholder text, replaced in Update.
            var label = new Label("X");
            label.Frame = new Rectangle(Margin, 0, labelLayout.Frame.Width - Margin, 19);
            label.Font = Layout.MainFont;
            label.SizeToFit();
            facetLabels.Add((label));
        }

        var layouts = new List<Layout>();
        layouts.AddRange(facetLabels);
        
        // A 48x48 box with the face square placed at (8, 8) inside it.
        var facialExpressionLayout = new Layout(FacialExpressionSize + 2 * Margin, FacialExpressionSize + 2 * Margin);
        facialExpression = new Layout(new Rectangle(Margin, Margin, FacialExpressionSize, FacialExpressionSize));
        facialExpressionLayout.AddChild(facialExpression);
        layouts.Add(facialExpressionLayout);
        // The scroll content is set once. Later updates change label text and face children, not
        // the list itself.
        scrollPanel.ReplaceContent(layouts);

        templateFacials.Add(ThingId.Openness, uiTextureAtlas.Sprite("IconFacetsOpenness"));
        templateFacials.Add(ThingId.Closedness, uiTextureAtlas.Sprite("IconFacetsClosedness"));
        templateFacials.Add(ThingId.Conscientiousness, uiTextureAtlas.Sprite("IconFacetsConscientiousness"));
        templateFacials.Add(ThingId.Unconscientiousness, uiTextureAtlas.Sprite("IconFacetsUnconscientiousness"));
        templateFacials.Add(ThingId.Extraverted, uiTextureAtlas.Sprite("IconFacetsExtraverted"));
        templateFacials.Add(ThingId.Introverted, uiTextureAtlas.Sprite("IconFacetsIntroverted"));
        templateFacials.Add(ThingId.Agreeableness, uiTextureAtlas.Sprite("IconFacetsAgreeableness"));
        templateFacials.Add(ThingId.Disagreeableness, uiTextureAtlas.Sprite("IconFacetsDisagreeableness"));
        templateFacials.Add(ThingId.Stability, uiTextureAtlas.Sprite("IconFacetsStability"));
        templateFacials.Add(ThingId.Neurotic, uiTextureAtlas.Sprite("IconFacetsNeurotic"));
    }

    internal void Update(PersonalityDisplay personality)
    {
        for (var i = 0; i < facetLabels.Count; ++i)
        {
            var label = facetLabels[i];
            // Facets beyond the fifth are not shown, and slots without a facet are hidden.
            if (i < personality.Facets.Count)
            {
                label.Visible = true;
                label.Text = personality.Facets[i];
                label.SizeToFit();
            }
            else
            {
                label.Visible = false;
            }
        }
        
        // Both are cleared before rebuilding, so layers from the previous call do not pile up.
        facialExpression.RemoveAllChildren();
        facialExpressionComponents.Clear();
        
        // A small pixel nudge per pole sprite, used as the position of its layer.
        var templateOffsets = new Dictionary<ThingId, Point>
        {
            { ThingId.Openness, new Point(0, 0) },
            { ThingId.Closedness, new Point(0, 0) },
            { ThingId.Conscientiousness, new Point(0, -2) },
            { ThingId.Unconscientiousness, new Point(0, 0) },
            { ThingId.Extraverted, new Point(0, 1) },
            { ThingId.Introverted, new Point(0, 1) },
            { ThingId.Agreeableness, new Point(0, -1) },
            { ThingId.Disagreeableness, new Point(0, 0) },
            { ThingId.Stability, new Point(0, 1) },
            { ThingId.Neurotic, new Point(0, -2) },
        };
        
        Layout FacialImage(FixedPoint value, ThingId positiveFacial, ThingId negativeFacial)
        {
            // Splits the signed value into two magnitudes. A value of exactly zero picks the
            // negative pole with alpha 0.
            FixedPoint positive = value > FixedPoint.Zero ? value : FixedPoint.Zero;
            FixedPoint negative = value <= FixedPoint.Zero ? -value : FixedPoint.Zero;
            var image = new ImageControl(FacialExpressionSize, FacialExpressionSize) { Fit = ContentFit.ScaleToFit };
            const float alpha = 0.5f;
            
            ThingId id;
            if (value > FixedPoint.Zero)
            {
                id = positiveFacial;
                image.Texture = templateFacials[positiveFacial];
                // The alpha is half the magnitude. For example, a value of 0.8 gives 0.4.
                image.Alpha = positive.FloatValue * alpha;
            }
            else
            {
                id = negativeFacial;
                image.Texture = templateFacials[negativeFacial];
                image.Alpha = negative.FloatValue * alpha;
            }
            
            var offset = templateOffsets[id];
            var layout = new Layout(new Rectangle(offset.X, offset.Y, FacialExpressionSize, FacialExpressionSize));
            layout.AddChild(image);
            // The alpha moves from the image to its wrapping layout, so the sorting and
            // normalising below work on layout alpha while the image itself draws fully opaque.
            layout.Alpha = image.Alpha;
            image.Alpha = 1f;
            return layout;
        }
        
        // Each archetype field is read as a raw fixed-point value. Each call yields one layer,
        // giving five in total.
        facialExpressionComponents.Add(FacialImage(FixedPoint.FromRaw(personality.Archetype.Openness), ThingId.Openness, ThingId.Closedness));
        facialExpressionComponents.Add(FacialImage(FixedPoint.FromRaw(personality.Archetype.Conscientiousness), ThingId.Conscientiousness, ThingId.Unconscientiousness));
        facialExpressionComponents.Add(FacialImage(FixedPoint.FromRaw(personality.Archetype.Extraversion), ThingId.Extraverted, ThingId.Introverted));
        facialExpressionComponents.Add(FacialImage(FixedPoint.FromRaw(personality.Archetype.Agreeableness), ThingId.Agreeableness, ThingId.Disagreeableness));
        facialExpressionComponents.Add(FacialImage(FixedPoint.FromRaw(personality.Archetype.Stability), ThingId.Stability, ThingId.Neurotic));
        
        Point[] offsets =
        [
            new Point(0, 0), new Point(0, 0), new Point(0, 0), new Point(0, 0), new Point(0, 0)
        ];
        int offsetCount = 5;
        // Layers are ordered by alpha from strongest to weakest, so the first layer is the
        // dominant pole. Taking five keeps every axis.
        var strongestFacials = facialExpressionComponents
            .OrderByDescending(axis => axis.Alpha)
            .ToList()
            .Take(offsetCount)
            .ToList();

        // When every axis is zero, each layer gets 1/5 and the sum is set to 1, avoiding a
        // division by zero below.
        float facesAlpha = strongestFacials.Aggregate(0f, (acc, ctrl) => acc + ctrl.Alpha);
        if (facesAlpha == 0f)
        {
            foreach (var face in strongestFacials)
            {
                face.Alpha = 1f / offsetCount;
            }
            facesAlpha = 1f;
        }
        
        var zip = strongestFacials
            .Zip(offsets.Take(offsetCount), (face, offset) => (face, offset))
            .ToList();
        
        int layerIndex = 0;
        
        foreach (var (face, offset) in zip)
        {
            // The strongest layer is normalised and then floored at 0.64; the others get their
            // share of the sum. For example, alphas 0.4, 0.2, 0.1, 0.1 and 0 sum to 0.8. The first
            // becomes 0.5, raised to 0.64, and the rest become 0.25, 0.125, 0.125 and 0.
            if (layerIndex == 0)
            {
                face.Alpha = System.Math.Max(face.Alpha/facesAlpha, 0.64f);
            }
            else
            {
                face.Alpha /= facesAlpha;
            }
            // Layers are added in descending alpha order.
            facialExpression.AddChild(face);
            layerIndex++;
        }
    }
}
