/*
 * Shows and edits one workshop at a time in a panel that starts hidden: the left column holds the
 * ordered work queue with fuel, repeat and copy, paste and clear controls, and the right column
 * lists craftable items plus the enabled, priority and worker-skill settings. Show loads a
 * WorkshopState, stores its Guid and rebuilds the controls, and user edits go back through
 * UIEventHandling calls keyed by that Guid. The workshopQueueItems list mirrors the queue cells
 * row for row, so each queue edit changes both and then sends the whole list. Simulation updates
 * refresh only the queue and fuel count, and Hide commits a changed name and releases focus.
 */
using System;
using Fentato.Dwergheim.Models;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using TexturePackerLoader;

namespace Fentato.Dwergheim.UI
{
    /// <summary>
    /// One instance is reused for whichever workshop Show was last given, so all per-workshop data
    /// lives in fields that Show overwrites.
    /// </summary>
    public class WorkshopPanel : Panel
    {
        /// <summary>
        /// Padding serves both as the outer margin around the content and as the spacing between
        /// children in most of the layouts below.
        /// </summary>
        private const int Padding = 8;
        private const int SliderPadding = 1;
        private const int CloseButtonWidth = 44;
        private const int ButtonHeight = 44;
        private const int LabelHeight = 29;
        private const int ScrollSpacing = 2;
        private const int ScrollElementPadding = 4;
        private const int ScrollElementHeight = 32;
        private const int SliderTrackHeight = 16;
        private const int CheckBoxSize = 32;
        private readonly ControlTip toolTip;
        private readonly Point screenSize;
        private readonly UIEventHandling uiHandler;
        private readonly SpriteSheet uiTextureAtlas;

        // Top bar
        private readonly TopBar bar;
        private readonly TextField nameField;

        // Work quene
        private static readonly int Width = SpriteSheet.SizeForObliqueTiled(667, 14, 8);
        private static readonly int Height = SpriteSheet.SizeForObliqueTiled(547, 14, 8);
        /// <summary>
        /// With Padding at 8, the content area is 16 pixels narrower and 16 pixels shorter than the
        /// panel itself.
        /// </summary>
        private static readonly int ContentWidth = Width - (2 * Padding);
        private static readonly int ContentHeight = Height - (2 * Padding);
        /// <summary>
        /// The queue column takes half the content width plus 20 (28 minus Padding), and
        /// SettingsWidth gets the rest.
        /// </summary>
        private static readonly int QueueWidth = (ContentWidth / 2) + 28 - Padding;
        /// <summary>
        /// Subtracts the title row, a label row, the fixed row heights below the list and the
        /// button row, and leaves what remains of the column to the scrolling queue.
        /// </summary>
        private static readonly int QueueScrollHeight = ContentHeight - ScrollElementHeight - 88 - 58 - 48 - ButtonHeight;
        /// <summary>
        /// When the fuel row is detached, the list grows by LabelHeight + Padding = 29 + 8 = 37
        /// pixels, which is the fuel row plus the spacing it took up.
        /// </summary>
        private static readonly int QueueScrollHeightWithoutFuel = QueueScrollHeight + LabelHeight + Padding;
        /// <summary>
        /// The three queue buttons split the queue width less 16 pixels with integer division. For
        /// example, a QueueWidth of 300 gives (300 - 16) / 3 = 94 pixels each, and the layout adds
        /// no spacing between them.
        /// </summary>
        private static readonly int ButtonWidth = (QueueWidth - (2 * Padding)) / 3;
        private readonly LinearLayout queueLayout;
        private readonly ScrollPanel workQueue;
        private readonly CheckBox repeat;
        private readonly Layout fuelLayout;
        private readonly Label fuelLabel;
        private readonly ImageControl fuelTypeIcon;
        private readonly Label fuelCount;

        /// <summary>
        /// Kept in a field because UpdateFuel has to detach it and append it again after a re-added
        /// fuel row, so that the buttons stay last.
        /// </summary>
        private readonly LinearLayout queueButtonsLayout;
        private readonly Button clearQueueButton;
        private readonly Button copyButton;
        private readonly Button pasteButton;

        // Menu
        private static readonly int SettingsWidth = ContentWidth - QueueWidth - 2 * Padding;
        /// <summary>
        /// Subtracts the label row, fixed row heights and the heights of the enabled, priority and
        /// skill rows, leaving the remainder to the craftable item list.
        /// </summary>
        private static readonly int ItemsScrollHeight = ContentHeight - LabelHeight - ScrollElementHeight - 58 - 2 * 66 - 56 - ButtonHeight;
        private readonly ScrollPanel addItems;
        private readonly CheckBox enable;
        private readonly Label priorityLabel;

        private readonly OrdinalSlider priority;

        private readonly Label skillLabel;
        private readonly DualOrdinalSlider skill;

        /// <summary>
        /// Rebuilt by AddCraftableItems on every Show. Hide walks it to close any open dropdowns.
        /// </summary>
        private readonly List<CraftableItemCell> craftableItemCells = new List<CraftableItemCell>();
        /// <summary>
        /// Index i here always matches child i of workQueue.Content. The move, increment and
        /// decrement methods find a row by looking up the cell's child index and then use that
        /// index in this list.
        /// </summary>
        private readonly List<WorkshopQueueItem> workshopQueueItems = new List<WorkshopQueueItem>();
        /// <summary>
        /// Stays null until the first Show. The lambdas in the constructor read this field when
        /// they run, so they act on the workshop shown at that moment, not on the one shown when
        /// they were created.
        /// </summary>
        private string workshopGuid;
        /// <summary>
        /// Holds the name as last loaded. Show and Hide compare the text field against it to tell
        /// whether the user changed the name.
        /// </summary>
        private string workshopName;
        /// <summary>
        /// Stays null until the first copy. Because the panel is reused, the clipboard survives a
        /// switch to another workshop, which is what lets a queue be copied from one workshop and
        /// pasted into another.
        /// </summary>
        private List<WorkshopQueueItem> clipboard;

        public WorkshopPanel(
            ControlTip toolTip,
            Point screenSize,
            UIEventHandling uiHandler,
            SpriteSheet uiTextureAtlas) : base(Rectangle.Empty)
        {
            this.toolTip = toolTip;
            this.screenSize = screenSize;
            this.uiHandler = uiHandler;
            this.uiTextureAtlas = uiTextureAtlas;

            // Sets the panel background as an oblique nine-patch from the atlas, using the same
            // tiling numbers as the Width and Height calculation.
            Texture = uiTextureAtlas.TiledObliqueNinePatch("LegendBackground", 14, 8);

            var topView = new LinearLayout(
                new Rectangle(Padding, Padding, ContentWidth, ContentHeight),
                Orientation.Vertical,
                Padding);
            
            {
                // Add title bar
                var titleBar = new Layout(ContentWidth, CloseButtonWidth);
                topView.AddChild(titleBar);
                {
                    // Add title row
                    var titleBarFrame = new Rectangle(0, 0, ContentWidth - Padding, CloseButtonWidth);
                    var titleBarLayout = new LinearLayout(titleBarFrame, Orientation.Horizontal, Padding);
                    {
                        // Add title editing 
                        var editingFrame = new Rectangle(0, 0, ContentWidth - SliderTrackHeight - CloseButtonWidth, CloseButtonWidth);
                        // Commits a new name through the handler, using whatever workshop is
                        // current when the field reports the change.
                        nameField = new TextField(editingFrame, newName =>
                        {                            
                            uiHandler.SetWorkshopName(workshopGuid, newName);
                        }, true);

                        // Add close button
                        var buttonFrame = new Rectangle(0, 0, CloseButtonWidth, CloseButtonWidth);
                        // The close button only asks the handler to end editing. The panel does
                        // not hide itself here.
                        var close = CreateButton(buttonFrame, _ => { uiHandler.EndEditingWorkshop(); });
                        close.SetForeground(uiTextureAtlas.Sprite("IconCross"));
                        titleBarLayout.AddChild(nameField);
                        titleBarLayout.AddChild(close);
                    }
                    topView.AddChild(titleBarLayout);
                }

                // Add Workshop Information
                {                    
                    // Work queue
                    {
                        var surfaceView = new Rectangle(
                            0,
                            0,
                            ContentWidth,
                            ContentHeight - (CloseButtonWidth));
                        var bodyLayout = new LinearLayout(surfaceView, Orientation.Horizontal, Padding);
                        {
                            queueLayout = new LinearLayout(new Rectangle(0, 0,
                                QueueWidth, surfaceView.Height), Orientation.Vertical, Padding);
                            {
                                queueLayout.AddChild(new Label("Work Queue", InformationFont));
                                {
                                    var workQueueFrame = new Rectangle(0, 0, QueueWidth, QueueScrollHeight);
                                    // Vertical auto-scrolling lets the list follow content added
                                    // past the visible area.
                                    workQueue = new ScrollPanel(workQueueFrame, Orientation.Vertical, ScrollSpacing, useVerticalAutoScrolling:true);
                                    workQueue.Content.BackgroundColor = new Color(0xff849fa8);

                                    queueLayout.AddChild(workQueue);
                                }                                
                                {
                                    var fuelDisplayFrame = new Rectangle(0, 0, QueueWidth - SliderTrackHeight, LabelHeight);
                                    var fuelDisplayContainer = new LinearLayout(fuelDisplayFrame, Orientation.Horizontal, 0);
                                    // The label text and the timber icon are fixed here. For a
                                    // workshop that burns fuel, only fuelCount changes afterwards.
                                    fuelLabel = new Label("Fuel (Wood)", InformationFont);
                                    fuelTypeIcon = new ImageControl(SliderTrackHeight) { Texture = uiTextureAtlas.Sprite("IconTimber") };
                                    fuelDisplayContainer.AddChildren(fuelLabel, fuelTypeIcon);

                                    // Kept in a field so UpdateFuel can detach this row and attach
                                    // it again, depending on whether the workshop's template needs
                                    // fuel.
                                    fuelLayout = new FormLayout(fuelDisplayFrame);
                                    fuelCount = new Label("-", InformationFont);

                                    ((FormLayout)fuelLayout).AddChildren(fuelDisplayContainer, fuelCount);
                                    queueLayout.AddChild(fuelLayout);
                                }
                                {
                                    var repeatFrame = new Rectangle(0, 0, QueueWidth - SliderTrackHeight, 32);
                                    var repeatLayout = new FormLayout(repeatFrame);
                                    var label = new Label("Repeat", InformationFont);
                                    repeat = new CheckBox();
                                    repeat.IsChecked = false;
                                    // Sends the checkbox state to the workshop that is current
                                    // when it is clicked.
                                    repeat.Action = _ =>
                                    {
                                        uiHandler.RepeatWorkshopQueue(workshopGuid, repeat.IsChecked);
                                    };
                                    repeatLayout.AddChildren(label, repeat);
                                    queueLayout.AddChild(repeatLayout);
                                }
                                {
                                    var queueButtonsFrame = new Rectangle(0, 0, QueueWidth - SliderTrackHeight, ButtonHeight);
                                    queueButtonsLayout = new LinearLayout(queueButtonsFrame, Orientation.Horizontal, 0);
                                    var queueButtonFrame = new Rectangle(0, 0, ButtonWidth, ButtonHeight);
                                    copyButton = CreateButton(queueButtonFrame, CopyQueue, "Copy");
                                    pasteButton = CreateButton(queueButtonFrame, PasteQueue, "Paste");
                                    clearQueueButton = CreateButton(queueButtonFrame, ClearQueue, "Clear");
                                    queueButtonsLayout.AddChildren(copyButton, pasteButton, clearQueueButton);
                                    queueLayout.AddChild(queueButtonsLayout);
                                }
                                bodyLayout.AddChild(queueLayout);
                            }
                            // The settings column uses the body layout's full height so that it
                            // lines up with the queue column.
                            var infoLayout = new LinearLayout(new Rectangle(0, 0, SettingsWidth, bodyLayout.Frame.Height), Orientation.Vertical, padding: Padding);
                            {
                                var addItemsTitle = new FormLayout(new Rectangle(0, 0, SettingsWidth - SliderTrackHeight, LabelHeight - Padding));
                                {
                                    var addItemsTitleLabel = new Label("Item", InformationFont);
                                    var materialLabel = new Label("Material", InformationFont);

                                    addItemsTitle.AddChildren(addItemsTitleLabel, materialLabel);
                                }
                                infoLayout.AddChild(addItemsTitle);
                                {
                                    var addItemsFrame = new Rectangle(0, 0, SettingsWidth, ItemsScrollHeight);
                                    addItems = new ScrollPanel(addItemsFrame, Orientation.Vertical, ScrollSpacing, useVerticalAutoScrolling:true);
                                    addItems.Content.BackgroundColor = new Color(0xff849fa8);
                                    infoLayout.AddChild(addItems);
                                }
                                {
                                    var enabled = new FormLayout(new Rectangle(0, 0, SettingsWidth - SliderTrackHeight, CheckBoxSize));
                                    var enabledLabel = new Label("Enabled", InformationFont);
                                    // Starts checked, but Show replaces this with the workshop's
                                    // own IsEnabled.
                                    enable = new CheckBox();
                                    enable.IsChecked = true;
                                    enable.Action = _ =>
                                    {
                                        uiHandler.EnableWorkshop(workshopGuid, enable.IsChecked);
                                    };
                                    enabled.AddChildren(enabledLabel, enable);
                                    infoLayout.AddChild(enabled);
                                }
                                {
                                    var priorityFrame = new Rectangle(0, 0, SettingsWidth, LabelHeight + ButtonHeight);
                                    var priorityLayout = new LinearLayout(priorityFrame, Orientation.Vertical, padding: 1);
                                    priorityLabel = new Label("Priority: Normal", InformationFont);

                                    // The slider works in plain ints from Ignore to Critical.
                                    // SetPriorityText and SetWorkshopPriority cast the values back
                                    // to StockpilePriority.
                                    priority = new OrdinalSlider(
                                        new Rectangle(0, 0, SettingsWidth, ButtonHeight),
                                        SliderTrackHeight,
                                        new Point(CloseButtonWidth, ButtonHeight),
                                        lower: (int)StockpilePriority.Ignore,
                                        upper: (int)StockpilePriority.Critical)
                                    { IsFocusable = true};

                                    // Each move of the slider both relabels and sends the new
                                    // priority, through SetWorkshopPriority.
                                    priority.OnChanged = SetWorkshopPriority;
                                    priority.SetValue((int)StockpilePriority.Normal);

                                    priorityLayout.AddChildren(priorityLabel, priority);

                                    infoLayout.AddChild(priorityLayout);
                                }
                                {
                                    var skillFrame = new Rectangle(0, 0, SettingsWidth, LabelHeight + ButtonHeight);
                                    var skillLayout = new LinearLayout(skillFrame, Orientation.Vertical, padding: 1);
                                    
                                    var skillLabelTitle = new Label("Worker Skill:", InformationFont);                                    
                                    // The initial text matches the default full range set on the
                                    // slider below, and SetSkillText rewrites it in the same
                                    // "lower-upper" form.
                                    skillLabel = new Label("Terrible-Legendary", InformationFont);

                                    skill = new DualOrdinalSlider(
                                        new Rectangle(0, 0, SettingsWidth, ButtonHeight),
                                        SliderTrackHeight,
                                        new Point(CloseButtonWidth, ButtonHeight),
                                        lower: (int)SkillLevel.Terrible,
                                        upper: (int)SkillLevel.Legendary)
                                    { IsFocusable = true};
                                    
                                    // Each change of either thumb relabels and sends the allowed
                                    // skill range, through AllowWorkshopWorkerSkill.
                                    skill.OnChanged = AllowWorkshopWorkerSkill;
                                    skill.SetValues((int)SkillLevel.Terrible, (int)SkillLevel.Legendary);

                                    skillLayout.AddChildren(skillLabelTitle, skillLabel, skill);

                                    infoLayout.AddChild(skillLayout);
                                }
                                bodyLayout.AddChild(infoLayout);
                            }
                            topView.AddChild(bodyLayout);
                        }                                              
                    }                    
                }
            }
            
            AddChild(topView);

            {
                // The drag bar sits 4 pixels in from the panel edge and spans the content width
                // plus 10, which covers the title row.
                var barFrame = new Rectangle(4, 4, ContentWidth + 10, CloseButtonWidth);
                bar = new TopBar(barFrame, this);
                AddChild(bar);
                // Behind the title row, so the name field and close button still take presses.
                SendChildToBack(bar);
            }

            // The panel stays hidden until Show supplies a workshop.
            Visible = false;
        }

        /// <summary>
        /// Loads a workshop into the panel, places it near position, makes it the front child of
        /// the window and moves keyboard focus onto the name field.
        /// </summary>
        public void Show(Point position, WorkshopState workshop)
        {
            // When the same workshop is shown again, any name typed but not yet committed is
            // written into the incoming state, so UpdateContent puts the typed text back instead
            // of the old name.
            if (workshopGuid == workshop.Guid)
            {
                if (nameField.Text != workshopName)
                {
                    workshop.Name = nameField.Text;
                }
            }

            // The name and Guid are stored before UpdateContent, so any callback reached from here
            // on targets this workshop.
            workshopName = workshop.Name;
            workshopGuid = workshop.Guid;
            UpdateContent(workshop);
            UpdatePosition(position);
            // Refreshes the paste button's look, because the clipboard may have been filled while
            // a different workshop was shown.
            UpdatePasteButtonEnabled();
            Visible = true;

            // Make top view and focus
            ParentWindow?.BringChildToFront(this);
            // Registers the panel's focusable controls (the buttons, text field and sliders) with
            // the window. Hide undoes this through ClearFocusableControls.
            ParentWindow?.RecurseAddFocusableControls(this);
            // Advances focus until the name field holds it. When ParentWindow is null, the
            // comparison is null == false, which is false, so the loop does not run.
            while (ParentWindow?.IsFocussed((Control)nameField) == false)
            {
                ParentWindow?.AdvanceFocus();
            }
        }

        /// <summary>
        /// Before hiding, commits a name that differs from the one loaded, then releases focus so
        /// the window stops cycling through this panel's controls.
        /// </summary>
        public void Hide()
        {
            if (nameField.Text != workshopName)
            {
                uiHandler.SetWorkshopName(workshopGuid, nameField.Text);
            }

            foreach (var craftableItem in craftableItemCells) // edge case when clicking out while dropdown is shown
            {
                craftableItem.HideDropDowns();
            }
            Visible = false;

            ParentWindow?.ClearFocusableControls();
        }

        /// <summary>
        /// Keeps the whole panel on screen: x is clamped to [0, screen width - Width], and the
        /// panel is centred vertically on position.Y before its top is clamped. For example, with a
        /// Height of 550 and position.Y of 100, y = 100 - 275 = -175, which is clamped to 0.
        /// </summary>
        public void UpdatePosition(Point position)
        {
            int x = MathHelper.Clamp(position.X, 0, screenSize.X - Width);
            int y = position.Y - (Height / 2);
            y = MathHelper.Clamp(y, 0, screenSize.Y - Height);
            Frame = new Rectangle(x, y, Width, Height);
        }

        /// <summary>
        /// Ignores changes to other workshops. For the shown one, it rebuilds the queue rows, which
        /// scrolls the list back to the start, and updates the fuel count, while leaving the name
        /// and settings controls as the user has them.
        /// </summary>
        public void SimulationDidChangeWorkshop(WorkshopState changedWorkshop)
        {
            if (workshopGuid == changedWorkshop.Guid)
            {
                SetWorkQueue(changedWorkshop.WorkQueues);
                SetFuelCount(changedWorkshop.Fuel);
            }
        }

        /// <summary>
        /// Swaps the row with the one above it in both the model list and the scroll panel, then
        /// sends the reordered list. The first row, index 0, stays put.
        /// </summary>
        internal void MoveWorkItemUp(Layout cell)
        {
            var index = workQueue.Content.Children.IndexOf(cell);
            if (index > 0)
            {
                var item = workshopQueueItems[index];
                workshopQueueItems.RemoveAt(index);
                workshopQueueItems.Insert(index - 1, item);
                workQueue.MoveContent(index, index - 1);
                uiHandler.UpdateWorkshopQueue(workshopGuid, workshopQueueItems);
            }
        }

        /// <summary>
        /// Swaps the row with the one below it in both the model list and the scroll panel, then
        /// sends the list. The last row stays put.
        /// </summary>
        internal void MoveWorkItemDown(Layout cell)
        {
            var index = workQueue.Content.Children.IndexOf(cell);
            if (index < workQueue.Content.Children.Count - 1)
            {
                var item = workshopQueueItems[index];
                workshopQueueItems.RemoveAt(index);
                workshopQueueItems.Insert(index + 1, item);
                workQueue.MoveContent(index, index + 1);
                uiHandler.UpdateWorkshopQueue(workshopGuid, workshopQueueItems);
            }
        }

        /// <summary>
        /// Lowers the row's count by one. When the count reaches 0, for example a row at 1, the
        /// item and its cell are removed. Otherwise the cell just shows the new count. Either way
        /// the whole list is sent.
        /// </summary>
        internal void DecrementWorkItem(WorkshopQueueCell cell)
        {
            var index = workQueue.Content.Children.IndexOf(cell);
            workshopQueueItems[index].Count--;
            if (workshopQueueItems[index].Count <= 0)
            {
                // Captured before removing the cell, because the removal shortens the content. If
                // the view was at the bottom, it is pinned to the end again afterwards.
                var wasAtEnd = workQueue.Content.IsOffsetAtEnd();
                workshopQueueItems.RemoveAt(index);
                cell.RemoveFromParent();
                uiHandler.UpdateWorkshopQueue(workshopGuid, workshopQueueItems);
                if (wasAtEnd)
                {
                    workQueue.Content.ScrollToEnd();
                }
            }
            else
            {
                cell.SetCount(workshopQueueItems[index].Count);
                uiHandler.UpdateWorkshopQueue(workshopGuid, workshopQueueItems);
            }
        }

        /// <summary>
        /// Raises the row's count by one, up to a ceiling of 99. A row already at 99 is left alone
        /// and nothing is sent.
        /// </summary>
        internal void IncrementWorkItem(WorkshopQueueCell cell)
        {
            var index = workQueue.Content.Children.IndexOf(cell);
            if (workshopQueueItems[index].Count < 99)
            {
                workshopQueueItems[index].Count++;
                cell.SetCount(workshopQueueItems[index].Count);
                uiHandler.UpdateWorkshopQueue(workshopGuid, workshopQueueItems);
            }
        }

        /// <summary>
        /// Refreshes every control from the workshop state: fuel row, name, queue, repeat flag,
        /// craftable items, enabled flag, priority slider and label, and skill range and label.
        /// </summary>
        private void UpdateContent(WorkshopState workshop)
        {
            UpdateFuel(workshop);
            nameField.SetText(workshopName);
            SetWorkQueue(workshop.WorkQueues);
            repeat.IsChecked = workshop.RepeatQueue;
            AddCraftableItems(workshop);
            enable.IsChecked = workshop.IsEnabled;
            priority.SetValue((int)workshop.Priority);
            SetPriorityText((int)workshop.Priority);

            skill.SetValues((int)workshop.MinWorkerSkill, (int)workshop.MaxWorkerSkill);
            SetSkillText((int)workshop.MinWorkerSkill, (int)workshop.MaxWorkerSkill);
        }

        /// <summary>
        /// Replaces the model list and rebuilds one cell per item, sized to the content width and
        /// ScrollElementHeight. The list holds the same item objects as the sequence passed in, so
        /// later count edits change those objects directly.
        /// </summary>
        private void SetWorkQueue(IEnumerable<WorkshopQueueItem> workQueues)
        {
            // Both the cells and the model list are cleared together to keep the index match
            // between them.
            workQueue.ClearContent();
            workshopQueueItems.Clear();
            workshopQueueItems.AddRange(workQueues);
            var size = new Point(workQueue.Content.Frame.Width, ScrollElementHeight);
            foreach (var queue in workshopQueueItems)
            {
                var container = new WorkshopQueueCell(size, queue, uiTextureAtlas, this);
                workQueue.AddContent(container);
            }
            workQueue.Content.ScrollToStart();
        }

        /// <summary>
        /// Shows or hides the fuel row depending on whether the workshop's template needs fuel (its
        /// Fuel differs from MaterialFlags.None). The work queue is resized to use or give back the
        /// 37 pixels that row takes.
        /// </summary>
        private void UpdateFuel(WorkshopState workshop)
        {
            var template = WorkshopTemplate.Templates[workshop.Id];
            var needsFuel = template.Fuel != MaterialFlags.None;
            if (needsFuel)
            {
                // A null parent means the row was detached for an earlier fuel-free workshop.
                // Re-adding it appends it together with the button row, so the buttons remain the
                // last child.
                if (fuelLayout.Parent == null)
                {
                    queueButtonsLayout.RemoveFromParent();
                    workQueue.SetFrameWithSideEffects(new Rectangle(0, 0, QueueWidth, QueueScrollHeight));
                    queueLayout.AddChildren(fuelLayout, queueButtonsLayout);
                }

                SetFuelCount(workshop.Fuel);
            }
            else
            {
                if (fuelLayout.Parent != null)
                {
                    workQueue.SetFrameWithSideEffects(new Rectangle(0, 0, QueueWidth, QueueScrollHeightWithoutFuel));
                    fuelLayout.RemoveFromParent();
                    // Re-lays out the column after the detach so the rows below the queue close
                    // the gap.
                    queueLayout.DoLayout();
                }
            }
        }

        private void SetFuelCount(int fuel)
        {
            fuelCount.Text = fuel.ToString();
        }

        /// <summary>
        /// Rebuilds the right-hand item list from the workshop's template. Each craft item becomes
        /// one cell whose parts keep only the options this workshop accepts.
        /// </summary>
        private void AddCraftableItems(WorkshopState workshop)
        {
            var craftableItems = new List<CraftableItem>();
            addItems.ClearContent();
            craftableItemCells.Clear();
            var template = WorkshopTemplate.Templates[workshop.Id];

            // The sets give OptionsForPart constant-time membership checks when it filters each
            // part's options.
            var workshopMaterials = new HashSet<ThingId>();
            var workshopSubtypes = new HashSet<ThingId>();

            foreach (var craftMaterial in template.CraftMaterials)
            {
                workshopMaterials.Add(craftMaterial);
            }

            foreach (var craftSubTypes in template.CraftSubTypes)
            {
                workshopSubtypes.Add(craftSubTypes);
            }

            // Create a new list of parts where each part only contains one option the workshop can use
            foreach (var item in template.CraftItems)
            {
                var craftItemTemplate = CraftItemTemplate.Templates[item];
                var craftableItem = new CraftableItem(item);

                foreach (var part in craftItemTemplate.MadeFrom)
                {
                    var itemPart = OptionsForPart(part, workshopMaterials, workshopSubtypes);
                    craftableItem.Parts.Add(itemPart);
                }

                craftableItems.Add(craftableItem);
            }

            var size = addItems.Content.Frame.Width;
            foreach (var addItem in craftableItems)
            {
                // Each cell is one ScrollElementHeight row per part. For example, an item made
                // from 3 parts gets a cell 3 × 32 = 96 pixels tall.
                var height = addItem.Parts.Count * ScrollElementHeight;
                var craftableItemCell = new CraftableItemCell(new Point(size, height), addItem, this, uiTextureAtlas);
                craftableItemCells.Add(craftableItemCell);
            }

            // All cells are added in one call after they are built, and the view then scrolls to
            // the top.
            addItems.AddContent(craftableItemCells);
            addItems.Content.ScrollToStart();
        }

        /// <summary>
        /// Filters a part's options down to those whose SubType or Material is in this workshop's
        /// sets, depending on the part's variant, and then sorts them. A part whose options all
        /// fail the filter ends up with an empty list.
        /// </summary>
        private CraftableItemPart OptionsForPart(
                Fentato.Dwergheim.Models.Part part,
                HashSet<ThingId> workshopMaterials,
                HashSet<ThingId> workshopSubtypes)
        {
            // The part contains all of the possible provisions a workshop can take. Cross-reference it with the materials the workstation can take.
            // Additionally, we're going to order the provisions, and also make the "None" option the default.
            if (part.Variant == ProvisionVariant.SubType)
            {
                var itemSubTypes = new List<Provision>();
                foreach (var itemSubType in part.Options)
                {
                    itemSubTypes.Add(itemSubType);
                }
                
                // Remove the provisions where the material can not be used by this workshop
                itemSubTypes = itemSubTypes.Where(itemSubType => workshopSubtypes.Contains(itemSubType.SubType)).ToList();

                // Then order the options
                var options = itemSubTypes.OrderBy(itemSubType => itemSubType.SubType).ToList();
                
                // The option with this SubType value, if present, is moved to index 0 after
                // sorting, ahead of the ordered rest.
                var noneOption = options.FirstOrDefault(subType => subType.SubType == (ThingId)4999);
                if (noneOption != null)
                {
                    options.Remove(noneOption);
                    options.Insert(0, noneOption);
                }

                return new CraftableItemPart(ProvisionVariant.SubType, options);
            }
            else
            {
                // Material parts are filtered and sorted in the same way, but no option is moved
                // to the front.
                var materials = new List<Provision>();
                foreach (var itemMaterial in part.Options)
                {
                    materials.Add(itemMaterial);
                }

                // Remove the provisions where the material can not be used by this workshop
                materials = materials.Where(itemMaterial => workshopMaterials.Contains(itemMaterial.Material)).ToList();

                // Then order the options
                var options = materials.OrderBy(itemMaterial => itemMaterial.Material).ToList();

                return new CraftableItemPart(ProvisionVariant.Material, options.ToList());
            }
        }

        #region Queue buttons
        /// <summary>
        /// Paste is disabled and drawn at half opacity while the clipboard is empty (null), and is
        /// fully enabled once a copy exists.
        /// </summary>
        private void UpdatePasteButtonEnabled()
        {
            if (clipboard == null)
            {
                pasteButton.InteractionEnabled = false;
                pasteButton.Alpha = 0.5f;
            }
            else
            {
                pasteButton.InteractionEnabled = true;
                pasteButton.Alpha = 1.0f;
            }
        }

        /// <summary>
        /// Copies the queue as the handler reports it for this workshop, not the local list. If the
        /// handler reports no state, the clipboard is cleared and paste is disabled.
        /// </summary>
        private void CopyQueue(object button)
        {
            // Copy the queue into separate items
            var queues = uiHandler.GetWorkshopState(workshopGuid)?.WorkQueues;
            // Cloning means that later edits to this workshop's counts do not change what is held
            // on the clipboard.
            clipboard = queues == null ? null : CloneQueue(queues);
            UpdatePasteButtonEnabled();
        }

        private void PasteQueue(object button)
        {
            // Ensure that the item individual item count occurances are updated
            if (clipboard != null)
            {
                // The pasted items are separate copies, so count changes in one workshop do not
                // show up in another.
                SetWorkQueue(CloneQueue(clipboard));                
                // Sends the pasted list as this workshop's new queue. The clipboard itself stays
                // unchanged, so it can be pasted again.
                uiHandler.UpdateWorkshopQueue(workshopGuid, workshopQueueItems);
            }
        }

        /// <summary>
        /// Builds new WorkshopQueueItem objects with the same Count and Item, each with its own
        /// Provisions list. The list receives the same Provision elements as the source.
        /// </summary>
        private static List<WorkshopQueueItem> CloneQueue(IEnumerable<WorkshopQueueItem> items)
        {
            var copy = new List<WorkshopQueueItem>();
            foreach (var item in items)
            {
                var clone = new WorkshopQueueItem
                {
                    Count = item.Count,
                    Item = item.Item
                };
                clone.Provisions.AddRange(item.Provisions);
                copy.Add(clone);
            }
            return copy;
        }

        /// <summary>
        /// Empties both the cells and the model list, and sends a new empty list to the handler.
        /// </summary>
        private void ClearQueue(object button)
        {
            workQueue.ClearContent();
            workshopQueueItems.Clear();
            uiHandler.UpdateWorkshopQueue(workshopGuid, new List<WorkshopQueueItem>());
        }
        #endregion

        /// <summary>
        /// Adds one of item to the end of the queue. If the last row has the same item and an equal
        /// provision sequence, compared element by element and in order, that row's count goes up
        /// instead of a new row being added.
        /// </summary>
        internal void AddItemToWorkQueue(ThingId item, List<Provision> provisions)
        {
            if (workshopQueueItems.Count > 0
                && workshopQueueItems[workshopQueueItems.Count - 1].Item == item
                && workshopQueueItems[workshopQueueItems.Count - 1].Provisions.SequenceEqual(provisions))
            {
                // The last model index equals the last cell index, so this is the cell of the
                // matching row. IncrementWorkItem enforces the ceiling of 99, so adding to a full
                // row changes nothing.
                var cell = workQueue.Content.Children[workshopQueueItems.Count - 1] as WorkshopQueueCell;
                IncrementWorkItem(cell);
                return;
            }

            // A new row starts at a count of 1. For example, adding an axe after [Axe ×2] with
            // different provisions gives [Axe ×2, Axe ×1].
            var workshopQueue = new WorkshopQueueItem
            {
                Count = 1
            };

            workshopQueue.Item = item;
            workshopQueue.Provisions.AddRange(provisions);

            // Maintain a model of the queue so we can easily determine the behaviour of it's ui representation
            workshopQueueItems.Add(workshopQueue);
            var itemCell = new WorkshopQueueCell(new Point(workQueue.Content.Frame.Width, ScrollElementHeight), workshopQueue, uiTextureAtlas, this);
            workQueue.AddContent(itemCell);
            uiHandler.UpdateWorkshopQueue(workshopGuid, workshopQueueItems);
            // Scrolls to the new row so that it is visible.
            workQueue.Content.ScrollToEnd();
        }

        /// <summary>
        /// All panel buttons are focusable so keyboard focus can reach them, and they take the
        /// atlas's default backgrounds.
        /// </summary>
        private Button CreateButton(Rectangle frame, ButtonTriggerHandler action, string title = "")
        {
            var button = new Button(frame, action, title) { IsFocusable = true};
            button.SetDefaultBackgrounds(uiTextureAtlas);
            
            return button;
        }

        /// <summary>
        /// Relabels the skill range from the enum names, giving "Terrible-Legendary" for the full
        /// range.
        /// </summary>
        private void SetSkillText(int lower, int upper)
        {
            var lowerText = ((SkillLevel)lower).ToString();
            var upperText = ((SkillLevel)upper).ToString();
            skillLabel.Text = lowerText + "-" + upperText;
        }

        /// <summary>
        /// Puts a space before each capital in the enum name and trims the leading one. For
        /// example, a name written as "VeryHigh" would become " Very High" and then "Very High".
        /// </summary>
        private void SetPriorityText(int value)
        {
            var text = ((StockpilePriority)value).ToString();
            text = Regex.Replace(text, "([A-Z])", " $1", RegexOptions.Compiled).Trim();

            priorityLabel.Text = "Priority: " + text;
        }

        /// <summary>
        /// Slider callback: relabels first, then sends the priority to the handler for the current
        /// workshop.
        /// </summary>
        private void SetWorkshopPriority(int value)
        {
            SetPriorityText(value);
            uiHandler.SetWorkshopPriority(workshopGuid, (StockpilePriority)value);
        }
        
        /// <summary>
        /// Dual slider callback: relabels the range, then sends both bounds to the handler as
        /// SkillLevel values.
        /// </summary>
        private void AllowWorkshopWorkerSkill(int lower, int upper)
        {
            SetSkillText(lower, upper);
            uiHandler.AllowWorkshopWorkerSkill(workshopGuid, (SkillLevel)lower, (SkillLevel)upper);            
        }
    }
}
