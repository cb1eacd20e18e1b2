/*
 * Lets the player set five personality scores for the clan chief, each with a slider from 0 to
 * 100, and hands them on as a PersonalityDimensions. The constructor stacks a title, instructions,
 * a test button, one labelled slider row per dimension and a Done button in a vertical layout.
 * AddDimensionSlider builds each row and returns its slider, so OnDone can read the values later.
 * Starting values come from the given dimensions when they parse as whole numbers in range;
 * otherwise they are 50. Done pops this window and then passes the scores to the handler.
 */
using System;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;

namespace Fentato.Dwergheim.UI.Screens
{
    internal class ChiefPersonalityScreen : OpaqueScreen
    {
        /// <summary>
        /// Width of each slider row and each description label; the large buttons are 100 narrower,
        /// so 344 wide.
        /// </summary>
        private const int ContentWidth = 444;
        private const int LabelledSliderWidth = 460;
        /// <summary>
        /// Width of the slider alone; its row also holds a 216-wide area for the name and the live
        /// value.
        /// </summary>
        private const int SliderWidth = 244;

        /// <summary>
        /// Receives the finished scores when Done is pressed.
        /// </summary>
        private readonly ChiefPersonalityHandling handler;
        /// <summary>
        /// The sliders are kept as fields so OnDone can read whatever values the player has set.
        /// </summary>
        private readonly OrdinalSlider extraversionField;
        private readonly OrdinalSlider agreeablenessField;
        private readonly OrdinalSlider conscientiousnessField;
        private readonly OrdinalSlider neuroticismField;
        private readonly OrdinalSlider opennessField;

        public ChiefPersonalityScreen(ChiefPersonalityHandling handler, PersonalityDimensions initialDimensions, Point screenSize, UserInterface ui, TexturePackerLoader.SpriteSheet uiTextureAtlas, DwergheimAudioPlaying audio) : base(screenSize, ui, uiTextureAtlas, audio)
        {
            this.handler = handler;

            string title = "Clan Chief Personality";
            string instruction = "Your clan chief will make decisions on your behalf in stories. " + Environment.NewLine +
                "Their personality is determined by values from 0-100 along 5 dimensions." + Environment.NewLine +
                Environment.NewLine +
                "If you want a fictitious chief please do NOT use the personality test." + Environment.NewLine +
                "Instead, enter scores that best describe your imaginary chief." + Environment.NewLine +
                Environment.NewLine +
                "If you wish your chief to represent you then please take the test on " + Environment.NewLine +
                "the Penn State Personal Web Server and enter your scores below." + Environment.NewLine +
                "The short test takes approximately 20 minutes to complete.";

            // Children are stacked top to bottom with 8 pixels between them. The layout is centred
            // only at the end of the constructor, after every row has been added.
            LinearLayout layout = new LinearLayout(new Rectangle(0, 16, ContentWidth, 44), Orientation.Vertical, 8);

            Label titleLabel = new Label(title, TitleFont);
            Label instructionLabel = new Label(instruction, InformationFont);

            Rectangle largeButtonFrame = new Rectangle(0, 0, ContentWidth - 100, 74);

            DecoratedButtonPanel testTakerButton = CreateDecoratedButtonPanel(largeButtonFrame, TakeTheTest, "Take the test for myself");

            layout.AddChild(titleLabel);
            layout.AddChild(instructionLabel);
            layout.AddChild(testTakerButton);
            // Runs after AddChild, since it centres the title against its parent layout.
            titleLabel.CenterXInParent();

            // The null-conditional access allows initialDimensions to be null, in which case every
            // slider starts at 50.
            extraversionField = AddDimensionSlider("Extraversion:", "Engagement with the external world.", layout, initialDimensions?.Extraversion);
            agreeablenessField = AddDimensionSlider("Agreeableness:", "Concern with cooperation and social harmony.", layout, initialDimensions?.Agreeableness);
            conscientiousnessField = AddDimensionSlider("Conscientiousness:", "Control, regulation, and direction of impulses.", layout, initialDimensions?.Conscientiousness);
            neuroticismField = AddDimensionSlider("Neuroticism:", "Tendency to experience negative feelings.", layout, initialDimensions?.Neuroticism);
            opennessField = AddDimensionSlider("Openness to Experience:", "Imagination and creativity vs practicality and conservatism.", layout, initialDimensions?.Openness);

            // Reuses the frame of the test button, so both large buttons are the same size.
            DecoratedButtonPanel doneButton = CreateDecoratedButtonPanel(largeButtonFrame, OnDone, "Done");
            layout.AddChild(doneButton);

            // Centring comes after the layout is added to the screen, because it centres against
            // its parent.
            this.AddChild(layout);
            layout.CenterXInParent();
            layout.CenterYInParent();
        }

        /// <summary>
        /// Nothing opens straight away. The player first sees a modal, and only its Take the Test
        /// action opens the link in the browser; Cancel has no action.
        /// </summary>
        private void TakeTheTest(object button)
        {
            ModalAction takeTheTest = new ModalAction("Take the Test", () =>
            {
                ui.OpenUrl(new Uri("https://personality-test.example/"));
            });
            ModalAction doNotTakeTheTest = new ModalAction("Cancel");

            ShowModalOptions("The personality test is part of a real-world research project. " +
                "Bramblecrest Studio is not associated with this research. " +
                "Please only take the test for yourself and do so sincerely. The test will open in your browser.",
                takeTheTest, doNotTakeTheTest);
        }

        private void OnDone(object obj)
        {
            // Scores are stored as strings, so a slider value of 73 becomes "73".
            PersonalityDimensions dimensions = new PersonalityDimensions()
            {
                Extraversion = extraversionField.Value.ToString(),
                Agreeableness = agreeablenessField.Value.ToString(),
                Conscientiousness = conscientiousnessField.Value.ToString(),
                Neuroticism = neuroticismField.Value.ToString(),
                Openness = opennessField.Value.ToString()
            };

            // The screen removes itself before it hands the scores to the handler.
            ui.PopWindow();
            handler.CreateTribe(dimensions);
        }

        /// <summary>
        /// Accepts only text that parses as an integer from 0 to 100 inclusive. For example, "100"
        /// passes, while "101", "-1", "abc" and "12.5" fail.
        /// </summary>
        private static bool IsValidDimension(string text)
        {
            if (int.TryParse(text, out int value))
            {
                return value >= 0 && value <= 100;
            }

            return false;
        }

        /// <summary>
        /// Builds one row and adds it to the given layout: a label area with the dimension name and
        /// its live value, the slider beside it, and the description to the right. It returns the
        /// slider.
        /// </summary>
        private static OrdinalSlider AddDimensionSlider(string label, string description, LinearLayout layout, string initialValue)
        {
            LinearLayout linearLayout = new LinearLayout(new Rectangle(0, 0, ContentWidth, 44), Orientation.Horizontal, 8);
            LinearLayout linearLayoutSlider = new LinearLayout(new Rectangle(0, 0, LabelledSliderWidth, 44), Orientation.Horizontal, 8);

            Rectangle sliderAreaFrame = new Rectangle(0, 0, SliderWidth, 44);
            Layout sliderLabelArea = new FormLayout(new Rectangle(0, 0, 216, 44));
            Label sliderLabel = new Label(label, InformationFont);
            // Range 0 to 100, the same bounds that IsValidDimension checks.
            OrdinalSlider slider = new OrdinalSlider(sliderAreaFrame, 16, new Point(44, 44), 0, 100);

            // Missing or invalid text falls back to 50. For example, "85" starts the slider at 85,
            // while null or "150" starts it at 50.
            if(initialValue != null && IsValidDimension(initialValue))
            {
                slider.SetValue(int.Parse(initialValue));
            }
            else
            {
                slider.SetValue(50);
            }

            Rectangle sliderLabelFrame = new Rectangle(0, 0, 28, 10);
            TextPanel sliderValueLabel = new TextPanel(
                sliderLabelFrame,
                slider.Value.ToString(),
                ContentAlignment.Center
            )
            {
                Font = InformationFont
            };

            // Refreshes the value text on each change. It reads slider.Value rather than the
            // newValue argument.
            slider.OnChanged = (int newValue) =>
            {
                sliderValueLabel.Text = slider.Value.ToString();
            };
            
            sliderLabelArea.AddChildren(new Layout[] { sliderLabel, sliderValueLabel });

            linearLayoutSlider.AddChildren(new Layout[] { sliderLabelArea, slider });

            Label labelledSliderDescription = new Label(new Rectangle(0, 0, ContentWidth, 44), description)
            {
                Font = InformationFont
            };
            // Sizes the description to its text before it is centred vertically in the row.
            labelledSliderDescription.SizeToFit();

            linearLayout.AddChildren(new Layout[] { linearLayoutSlider, labelledSliderDescription });

            labelledSliderDescription.CenterYInParent();

            // Rows are appended in call order, so the dimensions appear in the order the
            // constructor adds them.
            layout.AddChild(linearLayout);

            return slider;
        }
    }
}
