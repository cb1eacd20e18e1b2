/*
 * Builds a two-pane stockpile editor: a checkbox tree of item and material kinds on the left, and
 * switches, sliders and a colour picker on the right. Show loads a StockpileState into every
 * control and stores its guid. Each control's callback then forwards its change to uiHandler under
 * that guid, so Show has to come before any edit. Checkboxes are made once in AddItems and kept in
 * nodeCheckboxes, keyed by TreeProvision; the tree panel gets them back through CellAtPath.
 * ToggleItem keeps the root, group and leaf checkboxes consistent, and Copy and Paste move a whole
 * state from one stockpile to another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Fentato.Collectionspace;
using Fentato.MathExtensions;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using TexturePackerLoader;

namespace Fentato.Dwergheim.UI {
	/// <summary>
	/// Acts as its own cell provider: scrollPanel is given this panel and asks CellAtPath for the
	/// row of each tree node.
	/// </summary>
	public class StockpilePanel: Panel, TreeCellProviding<string,TreeProvision> {
		
		const int Padding = 8;
		const int SliderPadding = 1;
		const int CloseButtonWidth = 44, ButtonHeight = 44, LabelHeight = 29;
		const int SwatchSize = 24;
		const int ScrollSpacing = 2, ScrollElementPadding = 4, ScrollElementHeight = 32;
		const int SliderTrackHeight = 16;

		static readonly int Width = SpriteSheet.SizeForObliqueTiled(571, 14, 8);
		static readonly int Height = SpriteSheet.SizeForObliqueTiled(611, 14, 8);

		static readonly int ContentWidth = Width - Padding * 2;
		static readonly int ContentHeight = Height - Padding * 2;
		/// <summary>
		/// Two panes with one Padding gap between them fit inside ContentWidth; for example, a
		/// ContentWidth of 600 gives panes 292 wide, and 292 * 2 + 8 = 592.
		/// </summary>
		static readonly int PaneWidth = ContentWidth / 2 - Padding;
		/// <summary>
		/// Two buttons side by side with one Padding gap fill a pane; a pane 292 wide gives buttons
		/// (292 - 8) / 2 = 142 wide.
		/// </summary>
		static readonly int ButtonWidth = (PaneWidth - Padding) / 2;
		static readonly int ScrollHeight = ContentHeight - 40 - ButtonHeight * 3 - ButtonHeight;
		static readonly int ScrollElementWidth = PaneWidth - ScrollElementPadding * 2 - Padding;

		readonly ControlTip toolTip;
		readonly Point screenSize;
		readonly UIEventHandling uiHandler;
		readonly SpriteSheet uiTextureAtlas;

		readonly TopBar bar;
		
		readonly int worldMaxAxisLength;
		readonly TreePanel<string,TreeProvision> scrollPanel;

		/// <summary>
		/// Holds one checkbox per tree node, so CellAtPath hands out the same checkbox each time a
		/// node is asked for. ToggleItem looks entries up with freshly made TreeProvision values,
		/// and a lookup finds an entry only if TreeProvision compares by value.
		/// </summary>
		readonly Dictionary<TreeProvision, CheckBox> nodeCheckboxes;

		readonly TextField nameField;
		readonly Button allowAllButton;
		readonly Button copyButton;
		readonly Button pasteButton;

		readonly CheckBox enable;
		readonly CheckBox allowRotten;
		readonly CheckBox allowFresh;

		readonly Label conditionLabel;
		readonly DualOrdinalSlider condition;

		readonly Label qualityLabel;
		readonly DualOrdinalSlider quality;

		readonly Label priorityLabel;
		readonly OrdinalSlider priority;
		
		readonly Label searchRadiusLabel;
		readonly OrdinalSlider searchRadius;

		readonly Panel colorSwatch;
		readonly OrdinalSlider color;
		
		/// <summary>
		/// Holds the state last fetched by Copy. It is null until the first copy, and while it is
		/// null UpdatePasteButtonEnabled keeps Paste disabled.
		/// </summary>
		StockpileState clipboard;
		/// <summary>
		/// Set by Show and passed with every uiHandler call, so edits go to whichever stockpile was
		/// shown last.
		/// </summary>
		string stockpileGuid;
		/// <summary>
		/// The name as last loaded or saved; Show and Hide compare the name field against it to
		/// detect a rename that has not been sent yet.
		/// </summary>
		string stockpileName;

		Tree<string, TreeProvision> allTree;

		public StockpilePanel(ControlTip toolTip, Point screenSize, UIEventHandling uiHandler, SpriteSheet uiTextureAtlas, int worldMaxAxisLength)
			: base(Rectangle.Empty) {
			this.toolTip = toolTip;
			this.screenSize = screenSize;
			this.uiHandler = uiHandler;
			this.uiTextureAtlas = uiTextureAtlas;
			this.worldMaxAxisLength = worldMaxAxisLength;
			nodeCheckboxes = new Dictionary<TreeProvision, CheckBox>();

			Texture = uiTextureAtlas.TiledObliqueNinePatch("LegendBackground", 14, 8);

			// The bar goes in first, so the name field and close button drawn over it still take
			// their presses; the rest of the title row drags the panel.
			bar = new TopBar(new Rectangle(4, 4, ContentWidth + 10, CloseButtonWidth), this);
			AddChild(bar);

			var topView = new LinearLayout(new Rectangle(Padding, Padding, ContentWidth, ContentHeight), Orientation.Vertical, Padding);

			var titleBar = new LinearLayout(new Rectangle(0, 0, ContentWidth - Padding, CloseButtonWidth), Orientation.Horizontal, Padding);
			nameField = new TextField(new Rectangle(0, 0, ContentWidth - SliderTrackHeight - CloseButtonWidth, CloseButtonWidth), newName => {
				uiHandler.SetStockpileName(stockpileGuid, newName);
			}, true);
			var close = CreateButton(new Rectangle(0, 0, CloseButtonWidth, CloseButtonWidth), _ => uiHandler.EndEditingStockpile(), null);
			close.SetForeground(uiTextureAtlas.Sprite("IconCross"));
			titleBar.AddChildren(nameField, close);
			topView.AddChild(titleBar);

			var body = new LinearLayout(new Rectangle(0, 0, ContentWidth, ContentHeight - CloseButtonWidth - Padding), Orientation.Horizontal, Padding);

			// Left: the item and material tree, then allow all or none, then copy and paste.
			var treePane = new LinearLayout(new Rectangle(0, 0, PaneWidth, body.Frame.Height), Orientation.Vertical, Padding);
			scrollPanel = new TreePanel<string, TreeProvision>(new Rectangle(0, 0, PaneWidth, ScrollHeight), ScrollSpacing, this) { IsFocusable = true };
			scrollPanel.Content.BackgroundColor = new Color(0xff849fa8);
			var buttonFrame = new Rectangle(0, 0, ButtonWidth, ButtonHeight);
			var allowButtons = new LinearLayout(new Rectangle(0, 0, PaneWidth, ButtonHeight), Orientation.Horizontal, Padding);
			allowAllButton = CreateButton(buttonFrame, AllowAll, "Allow All");
			allowButtons.AddChildren(allowAllButton, CreateButton(buttonFrame, AllowNone, "Allow None"));
			var clipboardButtons = new LinearLayout(new Rectangle(0, 0, PaneWidth, ButtonHeight), Orientation.Horizontal, Padding);
			copyButton = CreateButton(buttonFrame, Copy, "Copy");
			pasteButton = CreateButton(buttonFrame, Paste, "Paste");
			clipboardButtons.AddChildren(copyButton, pasteButton);
			treePane.AddChildren(scrollPanel, allowButtons, clipboardButtons);

			// Right: the switches and the sliders, each slider under the label that shows its value.
			var settingsPane = new LinearLayout(new Rectangle(0, 0, PaneWidth, body.Frame.Height), Orientation.Vertical, Padding);
			// Each switch reports its new checked state straight to uiHandler for the current
			// stockpile.
			enable = CreateCheckBox(settingsPane, "Enabled", isChecked => uiHandler.EnableStockpile(stockpileGuid, isChecked));
			allowRotten = CreateCheckBox(settingsPane, "Allow Rotten", isChecked => uiHandler.AllowRottenInStockpile(stockpileGuid, isChecked));
			allowFresh = CreateCheckBox(settingsPane, "Allow Fresh", isChecked => uiHandler.AllowFreshInStockpile(stockpileGuid, isChecked));

			var sliderFrame = new Rectangle(0, 0, PaneWidth, ButtonHeight);
			var indicatorSize = new Point(CloseButtonWidth, ButtonHeight);
			conditionLabel = new Label("Condition", InformationFont);
			// Condition runs from 0 to 100 and is shown as a percentage; UpdateContent fills it
			// from the stockpile's fixed-point hit-point limits.
			condition = new DualOrdinalSlider(sliderFrame, SliderTrackHeight, indicatorSize, lower: 0, upper: 100) { IsFocusable = true };
			condition.OnChanged = AllowStockpileItemCondition;
			AddSlider(settingsPane, conditionLabel, condition);

			qualityLabel = new Label("Quality", InformationFont);
			// Quality and priority sliders hold enum values as ints, and their callbacks cast them
			// back before calling uiHandler.
			quality = new DualOrdinalSlider(sliderFrame, SliderTrackHeight, indicatorSize, lower: (int)ItemQuality.Terrible, upper: (int)ItemQuality.Legendary) { IsFocusable = true };
			quality.OnChanged = AllowStockpileItemQuality;
			AddSlider(settingsPane, qualityLabel, quality);

			priorityLabel = new Label("Priority", InformationFont);
			priority = new OrdinalSlider(sliderFrame, SliderTrackHeight, indicatorSize, lower: (int)StockpilePriority.Ignore, upper: (int)StockpilePriority.Critical) { IsFocusable = true };
			priority.OnChanged = SetStockpilePriority;
			AddSlider(settingsPane, priorityLabel, priority);

			// One past the longest world axis stands for the whole world.
			searchRadiusLabel = new Label("Search Radius", InformationFont);
			// With a worldMaxAxisLength of 128, the slider runs from 1 to 129, and 129 is the
			// world setting.
			searchRadius = new OrdinalSlider(sliderFrame, SliderTrackHeight, indicatorSize, lower: 1, upper: worldMaxAxisLength + 1) { IsFocusable = true };
			searchRadius.OnChanged = AllowStockpileItemsWithinRadius;
			AddSlider(settingsPane, searchRadiusLabel, searchRadius);

			// The ten stockpile colours of the palette, from Stockpiles0.
			var colorRow = new LinearLayout(new Rectangle(0, 0, PaneWidth, ButtonHeight), Orientation.Horizontal, Padding);
			colorSwatch = new Panel(SwatchSize, SwatchSize);
			// The slider holds an offset from Stockpiles0. SetStockpileColor and UpdateContent
			// both add 64 to it to get the palette byte, so those two places must change together.
			color = new OrdinalSlider(new Rectangle(0, 0, PaneWidth - SwatchSize - Padding, ButtonHeight), SliderTrackHeight, indicatorSize,
				lower: 0, upper: ColorPalette.Stockpiles9 - ColorPalette.Stockpiles0) { IsFocusable = true };
			color.OnChanged = SetStockpileColor;
			colorRow.AddChildren(colorSwatch, color);
			colorSwatch.CenterYInParent();
			settingsPane.AddChild(colorRow);

			body.AddChildren(treePane, settingsPane);
			topView.AddChild(body);
			AddChild(topView);

			// The top level has two branches, Items and Materials. GroupTree orders the groups
			// under each branch; AddItems then replaces both root bodies and fills each group with
			// leaves.
			allTree = new Tree<string, TreeProvision> {
				{ "Items", GroupTree(itemGroupOrdering, new Dictionary<string, TreeProvision> {
					{ "Raw Materials", new TreeProvision(ItemFlags.RawMaterial) },
					{ "Food", new TreeProvision(ItemFlags.Food) },
					{ "Drink", new TreeProvision(ItemFlags.Drink) },
					{ "Tools", new TreeProvision(ToolFlags) },
					{ "Weapons", new TreeProvision(ItemFlags.Weapon) },
					{ "Shields", new TreeProvision(ItemFlags.Shield) },
					{ "Armour", new TreeProvision(ItemFlags.Armour) },
					{ "Remains", new TreeProvision(ItemFlags.Remains) },
					// Other takes every flag the groups above leave, so it is a group of its own.
					{ "Other", new TreeProvision(~(ItemFlags.RawMaterial | ItemFlags.Food | ItemFlags.Drink | ToolFlags
						| ItemFlags.Weapon | ItemFlags.Shield | ItemFlags.Armour | ItemFlags.Remains)) },
				}) },
				{ "Materials", GroupTree(materialGroupOrdering, new Dictionary<string, TreeProvision> {
					{ "Stone", new TreeProvision(MaterialFlags.Stone) },
					{ "Wood", new TreeProvision(MaterialFlags.Wood) },
					{ "Ores", new TreeProvision(MaterialFlags.Ore) },
					{ "Metals", new TreeProvision(MaterialFlags.Metal) },
					{ "Other", new TreeProvision(MaterialFlags.All & ~(MaterialFlags.Stone | MaterialFlags.Wood | MaterialFlags.Ore | MaterialFlags.Metal)) },
				}) },
			};
			// Has to run after allTree and scrollPanel both exist, since it registers every
			// checkbox and then hands the finished tree to scrollPanel.
			AddItems();

			// The panel starts hidden. Show sets the stockpile and makes it visible.
			Visible = false;
		}

		/// <summary>
		/// The Tools group matches an item that carries either the shared tool flags or IsTool.
		/// </summary>
		const ItemFlags ToolFlags = ItemFlagExtensions.ToolFlags | ItemFlags.IsTool;

		/// <summary>
		/// Makes one child per group, with the group's TreeProvision as body and no leaves yet,
		/// added in the order the ordering list gives.
		/// </summary>
		static Tree<string, TreeProvision> GroupTree(List<string> ordering, Dictionary<string, TreeProvision> groups) {
			var tree = new Tree<string, TreeProvision>();
			// Sorting by list position puts "Food" (index 1) before "Tools" (index 3), since the
			// comparer returns 1 - 3 = -2.
			foreach(var name in groups.Keys.OrderBy(name => name, new ByStringListOrder(ordering))) {
				tree.Add(name, new Tree<string, TreeProvision> { Body = groups[name] });
			}
			return tree;
		}

		/// <summary>
		/// Appends a form row to parent holding a label and a focusable checkbox, and returns the
		/// checkbox so UpdateContent can set it later.
		/// </summary>
		CheckBox CreateCheckBox(Layout parent, string title, Action<bool> onChanged) {
			var row = new FormLayout(new Rectangle(0, 0, PaneWidth - SliderTrackHeight, SwatchSize + Padding));
			var checkbox = new CheckBox { IsFocusable = true };
			// The closure ignores its argument and reads the checkbox's own IsChecked, so
			// onChanged always gets the box's current state.
			checkbox.Action = _ => onChanged(checkbox.IsChecked);
			row.AddChildren(new Label(title, InformationFont), checkbox);
			parent.AddChild(row);
			return checkbox;
		}

		/// <summary>
		/// Stacks the label above its slider, SliderPadding apart, in a column one label plus one
		/// button tall.
		/// </summary>
		static void AddSlider(Layout parent, Label label, Control slider) {
			var layout = new LinearLayout(new Rectangle(0, 0, PaneWidth, LabelHeight + ButtonHeight), Orientation.Vertical, padding: SliderPadding);
			layout.AddChildren(label, slider);
			parent.AddChild(layout);
		}
		
		/// <summary>
		/// Loads stockpile into the controls, places the panel near position, and shows it with the
		/// name field focused.
		/// </summary>
		public void Show(Point position, StockpileState stockpile){
			// Did this panel already contain unsaved changes to name?
			if(stockpileGuid == stockpile.Guid
				&& nameField.Text != stockpileName){
				// Writing into the passed state keeps the typed text. UpdateContent refills the
				// field from stockpileName, which is taken from stockpile.Name just below.
				stockpile.Name = nameField.Text;
			}

			stockpileName = stockpile.Name;
			stockpileGuid = stockpile.Guid;
			// UpdateContent needs stockpileName set first, since it copies that name into the name
			// field.
			UpdateContent(stockpile);
			UpdatePosition(position);

			UpdatePasteButtonEnabled();

			Visible = true;
			ParentWindow?.BringChildToFront(this);

			// The panel's controls join the window's focus cycle here, and Hide clears them again.
			ParentWindow?.RecurseAddFocusableControls(this);

			// Cycles focus until the name field has it. With no parent window, the comparison is
			// null rather than false, so the loop is skipped.
			while(ParentWindow?.IsFocussed(nameField) == false) {
				ParentWindow?.AdvanceFocus();
			}
		}

		/// <summary>
		/// Hides the panel, first sending any rename typed since the name was last loaded or saved.
		/// </summary>
		public void Hide() {
			// If user renamed it, we need to save that
			if(nameField.Text != stockpileName) {
				uiHandler.SetStockpileName(stockpileGuid, nameField.Text);
			}

			Visible = false;
			ParentWindow?.ClearFocusableControls();
		}

		/// <summary>
		/// Keeps the whole panel on screen. x is clamped, and y is first centred on position. With
		/// a 720-high screen, a Height of 600 and position.Y of 100, y starts at -200 and clamps to
		/// 0.
		/// </summary>
		public void UpdatePosition(Point position) {
			var x = MathHelper.Clamp(position.X, 0, screenSize.X - Width);
			var y = position.Y - Height / 2;
			y = MathHelper.Clamp(y, 0, screenSize.Y - Height);
			Frame = new Rectangle(x, y, Width, Height);
		}
		
		/// <summary>
		/// Each slider callback updates its label first and then sends the new value for the
		/// current stockpile.
		/// </summary>
		void AllowStockpileItemCondition(int lower, int upper) {
			SetConditionText(lower, upper);
			uiHandler.AllowStockpileItemCondition(stockpileGuid, lower, upper);
		}

		/// <summary>
		/// The slider's ints are cast back to ItemQuality, so the slider range must stay within
		/// that enum.
		/// </summary>
		void AllowStockpileItemQuality(int lower, int upper) {
			SetQualityText(lower, upper);
			uiHandler.AllowStockpileItemQuality(
				stockpileGuid,
				(ItemQuality)lower,
				(ItemQuality)upper
			);
		}

		void SetStockpilePriority(int value) {
			SetPriorityText(value);
			uiHandler.SetStockpilePriority(stockpileGuid, (StockpilePriority)value);
		}

		/// <summary>
		/// With a worldMaxAxisLength of 128, a value of 129 goes out as -1, and any lower value
		/// goes out unchanged.
		/// </summary>
		void AllowStockpileItemsWithinRadius(int value) {
			SetSearchRadiusText(value);

			// If it's set to World, use -1 indicating infinite search radius
			var radius = value == worldMaxAxisLength + 1
				? -1
				: value;
			uiHandler.AllowStockpileItemsWithinRadius(stockpileGuid, radius);
		}

		/// <summary>
		/// Adds 64 to the slider value to get the palette byte; for example, value 3 gives byte 67.
		/// The swatch and the stockpile then get the same palette entry.
		/// </summary>
		void SetStockpileColor(int value) {
			var colorIndex = (byte)(value + 64);
			var colorPalette = (ColorPalette)colorIndex;

			SetColorSwatchColor(colorPalette);

			uiHandler.SetStockpileColor(stockpileGuid, colorPalette);
		}

		/// <summary>
		/// Slider values are whole percentages, so they go into the label as they are.
		/// </summary>
		void SetConditionText(int lower, int upper) {
			conditionLabel.Text = $"Condition: {lower}-{upper}%";
		}

		/// <summary>
		/// Labels use the enum names of the two quality bounds.
		/// </summary>
		void SetQualityText(int lower, int upper){
			var lowerStr = ((ItemQuality) lower).ToString();
			var upperStr = ((ItemQuality) upper).ToString();
			qualityLabel.Text = $"Quality: {lowerStr}-{upperStr}";
		}

		/// <summary>
		/// Puts a space before each capital and trims the leading one, so an enum name such as
		/// AbcDef reads "Abc Def".
		/// </summary>
		void SetPriorityText(int value){
			var str = ((StockpilePriority) value).ToString();
			str = Regex.Replace(
				str,
				@"([A-Z])", " $1",
				RegexOptions.Compiled
			).Trim();    
			priorityLabel.Text = $"Priority: {str}";
		}

		/// <summary>
		/// Shows "World" for the value one past the longest axis, matching the -1 that
		/// AllowStockpileItemsWithinRadius sends for it.
		/// </summary>
		void SetSearchRadiusText(int value) {
			string radiusText = value == worldMaxAxisLength + 1
				? "World"
				: value.ToString();
			searchRadiusLabel.Text = $"Search Radius: {radiusText}";
		}

		/// <summary>
		/// Sets the top byte of the packed colour, which Color uses for alpha, so the swatch is
		/// always opaque whatever the palette value holds.
		/// </summary>
		void SetColorSwatchColor(ColorPalette colorPalette) {
			var colorValue = ColorUtil.Value(colorPalette) | 0xff000000;
			colorSwatch.BackgroundColor = new Color(colorValue);
		}

		/// <summary>
		/// Sends only the two root ids, Items and Material, then ticks every checkbox in the tree
		/// locally without going through ToggleItem.
		/// </summary>
		void AllowAll(object button) {
			uiHandler.EnableStockpileItem(new List<ThingId> {
				ThingId.Items, ThingId.Material
			}, true, stockpileGuid);

			foreach(var checkbox in nodeCheckboxes.Values) {
				checkbox.IsChecked = true;
			}
		}
		/// <summary>
		/// Mirror of AllowAll: it denies both roots and clears every checkbox.
		/// </summary>
		void AllowNone(object button) {
			uiHandler.EnableStockpileItem(new List<ThingId> {
				ThingId.Items, ThingId.Material
			}, false, stockpileGuid);
			foreach(var checkbox in nodeCheckboxes.Values){
				checkbox.IsChecked = false;
			}
		}

		/// <summary>
		/// Takes a fresh state from uiHandler rather than reading the controls, then enables Paste.
		/// </summary>
		void Copy(object button) {
			clipboard = uiHandler.GetStockpileState(stockpileGuid);
			UpdatePasteButtonEnabled();
		}

		/// <summary>
		/// Points the copied state at the current stockpile and its current name before sending it,
		/// so a paste never changes the source stockpile or renames the target. It also redraws the
		/// controls from that state.
		/// </summary>
		void Paste(object button) {
			if(clipboard != null) {
				// Recording the field text as the saved name stops Hide from sending the same name
				// again.
				stockpileName = nameField.Text;
				clipboard.Guid = stockpileGuid;
				clipboard.Name = nameField.Text;
				uiHandler.PasteStockpileDetails( clipboard );
				UpdateContent( clipboard );
			}
		}

		/// <summary>
		/// Builds the row for one tree node: its registered checkbox followed by its key as a
		/// label.
		/// </summary>
		public Layout CellAtPath(string key, TreeProvision body){
			var result = new LinearLayout(Orientation.Horizontal, 4);
			var label = new Label(key, Layout.InformationFont);
			// Indexing throws if the body was never registered in AddItems, so every node in
			// allTree needs a checkbox.
			var checkbox = nodeCheckboxes[body];

			result.AddChildren(checkbox, label);

			// Centring is done after the label is added, because it is centred within its parent
			// row.
			label.CenterYInParent();

			return result;
		}

		/// <summary>
		/// Every group key used in the constructor must appear here; a name missing from the list
		/// gets index -1 and sorts first.
		/// </summary>
		static readonly List<string> itemGroupOrdering = new List<string>{
			"Raw Materials", "Food", "Drink", "Tools", "Weapons", "Shields", "Armour", "Remains", "Other"
		};

		static readonly List<string> materialGroupOrdering = new List<string>{
			"Stone", "Wood", "Ores", "Metals", "Other"
		};

		class ByStringListOrder: IComparer<string>{
			readonly List<string> ordering;
			internal ByStringListOrder(List<string> ordering){
				this.ordering = ordering;
			}
			/// <summary>
			/// Orders by position in the list. A negative result puts r1 first, and equal positions
			/// compare as 0.
			/// </summary>
			public int Compare(string r1, string r2){
				return ordering.IndexOf(r1) - ordering.IndexOf(r2);
			}
		}

		/// <summary>
		/// Registers a checkbox for each root and group, then adds one leaf per item and per
		/// material to a group and registers a checkbox for it. Finally it hands the tree to
		/// scrollPanel. Dictionary.Add throws on a repeated body, so every body must be distinct.
		/// </summary>
		void AddItems(){
			var itemsTree = allTree["Items"];
			var allItemsCheckbox = new CheckBox();
			// The root body is replaced before its checkbox is registered, so the dictionary key
			// is the AllItems body.
			itemsTree.Body = TreeProvision.AllItems();
			allItemsCheckbox.Action += _ => ToggleItem(allItemsCheckbox, itemsTree.Body);
			nodeCheckboxes.Add(itemsTree.Body, allItemsCheckbox);
			foreach(var itemGroup in itemsTree.Values) {
				var checkbox = new CheckBox();
				checkbox.Action += _ => ToggleItem(checkbox, itemGroup.Body);
				nodeCheckboxes.Add(itemGroup.Body, checkbox);
			}

			var other = itemsTree["Other"];
			// The inclusive range BalmDrink to Tripwire is the set of item leaves; UpdateContent
			// and ToggleItem loop over the same bounds.
			for(ThingId itemId = ThingId.BalmDrink; itemId <= ThingId.Tripwire; itemId++){
				var key = Words.PluralOf(itemId);
				var itemTemplate = ItemTemplate.Templates[itemId];

				var flags = itemTemplate.Flags;
				// An item goes to the first group in the tree's order whose flags overlap its own,
				// and falls back to Other when none do.
				var branch = itemsTree.Values.FirstOrDefault(branch => (branch.Body.ItemFlags & flags) != 0) ?? other;
				var body = TreeProvision.ForItem(itemId);

				var item = new Tree<string, TreeProvision> { Body = body };
				branch.Add(key, item);
				var checkbox = new CheckBox();
				checkbox.Action += _ => ToggleItem(checkbox, body);
				nodeCheckboxes.Add(body, checkbox);
				
				// Each group and the root collect their leaves' ids; UpdateContent and ToggleItem
				// later read these lists.
				branch.Body.ThingIds.Add(itemId);
				itemsTree.Body.ThingIds.Add(itemId);
			}

			var materialsTree = allTree["Materials"];
			var allMaterialsCheckbox = new CheckBox();
			materialsTree.Body = TreeProvision.AllMaterials();
			allMaterialsCheckbox.Action += _ => ToggleItem(allMaterialsCheckbox, materialsTree.Body);
			nodeCheckboxes.Add(materialsTree.Body, allMaterialsCheckbox);
			foreach (var materialGroup in materialsTree.Values){
				var checkbox = new CheckBox();
				checkbox.Action += _ => ToggleItem(checkbox, materialGroup.Body);
				nodeCheckboxes.Add(materialGroup.Body, checkbox);
			}

			var otherMaterials = materialsTree["Other"];
			// The inclusive range Wood to Shells is the set of material leaves, matched the same
			// way against the material groups.
			for(var materialId = ThingId.Wood; materialId <= ThingId.Shells; ++materialId){
				var key = Words.NameOf(materialId);
				var material = Material.Materials[(int)materialId];
				var flags = material.Flags;
				var branch = materialsTree.Values.FirstOrDefault(branch => (branch.Body.MaterialFlags & flags) != 0) ?? otherMaterials;
				var body = TreeProvision.ForMaterial(materialId);

				var materialNode = new Tree<string, TreeProvision> { Body = body };
				branch.Add(key, materialNode);
				var checkbox = new CheckBox();
				checkbox.Action += _ => ToggleItem(checkbox, body);
				nodeCheckboxes.Add(body, checkbox);

				branch.Body.ThingIds.Add(materialId);
				itemsTree.Body.ThingIds.Add(materialId);
			}

			scrollPanel.ReplaceContent(allTree);
		}

		/// <summary>
		/// Sets every control from stockpile. Each checkbox is handled by what its body stands for:
		/// an item leaf, the Items root, a material leaf, the Material root, an item group or a
		/// material group. The tests run in that order.
		/// </summary>
		void UpdateContent(StockpileState stockpile){
			nameField.SetText(stockpileName);

			// Each list is either an allow list or a deny list, as its flag says; a leaf is
			// checked when its membership in the list matches an allow list.
			var isItemTypesWhitelist = !stockpile.IsItemTypesBlacklist;
			var isMaterialTypesWhitelist = !stockpile.IsMaterialTypesBlacklist;

			foreach(var pair in nodeCheckboxes){
				var body = pair.Key;
				var checkbox = pair.Value;
				
				if(body.Item >= ThingId.BalmDrink && body.Item <= ThingId.Tripwire){
					if(stockpile.ItemTypes.Contains(body.Item)){
						checkbox.IsChecked = isItemTypesWhitelist;
					} else {
						checkbox.IsChecked = !isItemTypesWhitelist;
					}
				} else if(body.Item == ThingId.Items){
					// The root is fully checked only when nothing is denied, that is, when the
					// list is a deny list and empty.
					if(stockpile.IsItemTypesBlacklist && stockpile.ItemTypes.Count == 0) {
						checkbox.IsChecked = true;
					} else {
						checkbox.IsChecked = false;

						// IsPartiallyChecked == true should indicate some unchecked
						if(stockpile.ItemTypes.Count > 0) {
							checkbox.IsPartiallyChecked = true;
						}
					}
				} else if(body.Material >= ThingId.Wood && body.Material <= ThingId.Shells) {
					if( stockpile.MaterialTypes.Contains(body.Material) ) {
						checkbox.IsChecked = isMaterialTypesWhitelist;
					} else {
						checkbox.IsChecked = !isMaterialTypesWhitelist;
					}
				} else if(body.Material == ThingId.Material) {
					if(stockpile.IsMaterialTypesBlacklist && stockpile.MaterialTypes.Count == 0) {
						checkbox.IsChecked = true;
					} else {
						checkbox.IsChecked = false;

						// IsPartiallyChecked == true should indicate some unchecked
						if(stockpile.MaterialTypes.Count > 0) {
							checkbox.IsPartiallyChecked = true;
						}
					}
				} else if(body.ItemFlags != 0) {
					if(stockpile.IsItemTypesBlacklist) {
						// Check if any items in selection are blacklisted, and therefore not allowed
						var anyItemIdsDenyListed = body.ThingIds.Any(itemId => stockpile.ItemTypes.Contains(itemId));
						checkbox.IsChecked = !anyItemIdsDenyListed;

						// Check if selection has both in and out item IDs
						if(anyItemIdsDenyListed) {
							var anyItemIdsIn = body.ThingIds.Any(itemId => !stockpile.ItemTypes.Contains(itemId));
							checkbox.IsPartiallyChecked = anyItemIdsIn;
						}
					} else {
						// Check if all items in selection are whitelisted, and therefore allowed
						var allItemIdsAllowList = body.ThingIds.All(itemId => stockpile.ItemTypes.Contains(itemId));
						checkbox.IsChecked = allItemIdsAllowList;

						// Check if selection has both in and out item IDs
						if(!allItemIdsAllowList) {
							var anyItemIdsAllowList = body.ThingIds.Any(itemId => stockpile.ItemTypes.Contains(itemId));
							checkbox.IsPartiallyChecked = anyItemIdsAllowList;
						}
					}
				} else if (body.MaterialFlags != 0) {
					if(stockpile.IsMaterialTypesBlacklist) {
						// Check if any materials in selection are blacklisted, and therefore not allowed
						var anyMaterialIdsDenyListed = body.ThingIds.Any(materialId => stockpile.MaterialTypes.Contains(materialId));
						checkbox.IsChecked = !anyMaterialIdsDenyListed;

						// Check if selection has both in and out material IDs
						if(anyMaterialIdsDenyListed) {
							var anyMaterialIdsIn = body.ThingIds.Any(materialId => !stockpile.MaterialTypes.Contains(materialId));
							checkbox.IsPartiallyChecked = anyMaterialIdsIn;
						}
					} else {
						// Check if all materials in selection are whitelisted, and therefore allowed
						var allMaterialIdsAllowList = body.ThingIds.All(materialId => stockpile.MaterialTypes.Contains(materialId));
						checkbox.IsChecked = allMaterialIdsAllowList;

						// Check if selection has both in and out material IDs
						if(!allMaterialIdsAllowList) {
							var anyMaterialIdsAllowList = body.ThingIds.Any(materialId => stockpile.MaterialTypes.Contains(materialId));
							checkbox.IsPartiallyChecked = anyMaterialIdsAllowList;
						}
					}
				}
			}
			enable.IsChecked = stockpile.IsEnabled;
			allowRotten.IsChecked = stockpile.IsRottenAllowed;
			allowFresh.IsChecked = stockpile.IsFreshAllowed;

			// Hit points are stored as raw fixed-point values and are turned into whole numbers
			// for the 0 to 100 slider.
			var minCondition = FixedPoint.FromRaw( stockpile.MinHitPoints ).IntValue;
			var maxCondition = FixedPoint.FromRaw( stockpile.MaxHitPoints ).IntValue;
			condition.SetValues(minCondition, maxCondition);
			SetConditionText(minCondition, maxCondition);

			quality.SetValues(
				(int) stockpile.MinQuality,
				(int) stockpile.MaxQuality
			);
			SetQualityText(
				(int) stockpile.MinQuality,
				(int) stockpile.MaxQuality
			);

			priority.SetValue((int) stockpile.Priority);
			SetPriorityText((int) stockpile.Priority);

			// Turns the stored -1 back into the slider's world position, the reverse of
			// AllowStockpileItemsWithinRadius.
			var searchRadiusValue = stockpile.CollectionRadius == -1
				? worldMaxAxisLength + 1
				: stockpile.CollectionRadius;
			searchRadius.SetValue(searchRadiusValue);
			SetSearchRadiusText(searchRadiusValue);

			color.SetValue((int)stockpile.ColorIndex);
			// Uses the same 64 offset as SetStockpileColor, so the swatch matches the slider.
			var colorPalette = (ColorPalette)(byte)(64 + stockpile.ColorIndex);
			SetColorSwatchColor(colorPalette);
		}

		/// <summary>
		/// Greys out Paste and blocks it until Copy has filled the clipboard.
		/// </summary>
		void UpdatePasteButtonEnabled() {
			if(clipboard == null) {
				pasteButton.InteractionEnabled = false;
				pasteButton.Alpha = 0.5f;
			} else {
				pasteButton.InteractionEnabled = true;
				pasteButton.Alpha = 1;
			}
		}

		/// <summary>
		/// Handles a click on any tree checkbox. It pushes the new state down to children or up to
		/// the group, recomputes both roots, and then sends the affected ids to uiHandler.
		/// </summary>
		void ToggleItem(CheckBox checkbox, TreeProvision body){
			var thingIds = new List<ThingId>();

			// A body with Item or Material set is a leaf or a root; group bodies have neither and
			// are handled in the last branch.
			if(body.Item != ThingId.NoItem){
				thingIds.Add(body.Item);
				// Ticking the Items root sets every group and every item leaf to the root's state.
				if(body.Item == ThingId.Items){
					foreach(var itemGroup in allTree["Items"].Values){
						nodeCheckboxes[itemGroup.Body].IsChecked = checkbox.IsChecked;
					}
					for(var itemId = ThingId.BalmDrink; itemId <= ThingId.Tripwire; ++itemId){
						var body2 = TreeProvision.ForItem(itemId);
						if(nodeCheckboxes.TryGetValue(body2, out var checkbox2)){
							checkbox2.IsChecked = checkbox.IsChecked;
						}
					}
				} else {
					// A leaf updates only the first group that lists it. For example, with one of
					// three members checked, the group ends up unchecked and partly checked.
					foreach(var itemGroup in allTree["Items"].Values){
						if(itemGroup.Body.ThingIds.Contains(body.Item)){
							var allChecked = true;
							var anyChecked = false;
							foreach(var itemId in itemGroup.Body.ThingIds){
								var body2 = TreeProvision.ForItem(itemId);
								if(nodeCheckboxes.TryGetValue(body2, out var checkbox2)){
									allChecked = allChecked && checkbox2.IsChecked;
									anyChecked = anyChecked || checkbox2.IsChecked;
								}
							}
							nodeCheckboxes[itemGroup.Body].IsChecked = allChecked;
							nodeCheckboxes[itemGroup.Body].IsPartiallyChecked = !allChecked && anyChecked;
							break;
						}
					}
				}
			} else if(body.Material != ThingId.NoMaterial){
				thingIds.Add(body.Material);
				if(body.Material == ThingId.Material){
					foreach (var materialGroup in allTree["Materials"].Values) {
						nodeCheckboxes[materialGroup.Body].IsChecked = checkbox.IsChecked;
					}
					for(var materialId = ThingId.Wood; materialId <= ThingId.Shells; ++materialId) {
						var body2 = TreeProvision.ForMaterial(materialId);
						if(nodeCheckboxes.TryGetValue(body2, out var checkbox2)) {
							checkbox2.IsChecked = checkbox.IsChecked;
						}
					}
				} else {
					foreach(var materialGroup in allTree["Materials"].Values) {
						if(materialGroup.Body.ThingIds.Contains(body.Material)) {
							var allChecked = true;
							var anyChecked = false;
							foreach(var materialId in materialGroup.Body.ThingIds) {
								var body2 = TreeProvision.ForMaterial(materialId);
								if(nodeCheckboxes.TryGetValue(body2, out var checkbox2)) {
									allChecked = allChecked && checkbox2.IsChecked;
									anyChecked = anyChecked || checkbox2.IsChecked;
								}
							}
							nodeCheckboxes[materialGroup.Body].IsChecked = allChecked;
							nodeCheckboxes[materialGroup.Body].IsPartiallyChecked = !allChecked && anyChecked;
							break;
						}
					}
				}
			} else {
				// A group sends all of its member ids together and sets each member's checkbox to
				// its own state.
				thingIds = body.ThingIds;
				if(body.ItemFlags != 0){
					foreach(var itemId in body.ThingIds){
						var body2 = TreeProvision.ForItem(itemId);
						if(nodeCheckboxes.TryGetValue(body2, out var checkbox2)){
							checkbox2.IsChecked = checkbox.IsChecked;
						}
					}
				} else if(body.MaterialFlags != 0) {
					foreach(var materialId in body.ThingIds) {
						var body2 = TreeProvision.ForMaterial(materialId);
						if(nodeCheckboxes.TryGetValue(body2, out var checkbox2)) {
							checkbox2.IsChecked = checkbox.IsChecked;
						}
					}
				}
			}

			// The roots are recomputed from all leaves after every click, whichever branch ran
			// above.
			var allItemChecked = true;
			var anyItemChecked = false;
			for(ThingId itemId = ThingId.BalmDrink; itemId <= ThingId.Tripwire; itemId++) {
				var body2 = TreeProvision.ForItem(itemId);
				if(nodeCheckboxes.TryGetValue(body2,out var checkbox2)){
					allItemChecked = allItemChecked && checkbox2.IsChecked;
					anyItemChecked = anyItemChecked || checkbox2.IsChecked;
				}
			}
			nodeCheckboxes[allTree["Items"].Body].IsChecked = allItemChecked;
			nodeCheckboxes[allTree["Items"].Body].IsPartiallyChecked = !allItemChecked && anyItemChecked;

			var allMaterialChecked = true;
			var anyMaterialChecked = false;
			for(var materialId = ThingId.Wood; materialId <= ThingId.Shells; ++materialId) {
				var body2 = TreeProvision.ForMaterial(materialId);
				if(nodeCheckboxes.TryGetValue(body2, out var checkbox2)){
					allMaterialChecked = allMaterialChecked && checkbox2.IsChecked;
					anyMaterialChecked = anyMaterialChecked || checkbox2.IsChecked;
				}
			}
			nodeCheckboxes[allTree["Materials"].Body].IsChecked = allMaterialChecked;
			nodeCheckboxes[allTree["Materials"].Body].IsPartiallyChecked = !allMaterialChecked && anyMaterialChecked;

			// The ids go out with the clicked box's state; for a root this is just the root id.
			uiHandler.EnableStockpileItem(thingIds, checkbox.IsChecked, stockpileGuid);
		}

		/// <summary>
		/// Makes a focusable button with the atlas's default backgrounds; title may be null for
		/// icon-only buttons such as close.
		/// </summary>
		Button CreateButton(Rectangle frame, ButtonTriggerHandler action, string title){
			// IsFocusable means hitting Enter captures as single click
			var button = new Button(frame, action, title){ IsFocusable = true };
			button.SetDefaultBackgrounds(uiTextureAtlas);
			return button;
		}
	}
}
