/*
 * Makes a selectable group button for one LAN host, showing its name, address and port as three
 * labels side by side. The column widths are fractions of the inner width taken from
 * ClientLobbyScreen. Every row built this way therefore splits its width the same way. The labels
 * sit in a layout that is inset by the padding and centred vertically, and that layout does not
 * take input.
 */
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;

namespace Fentato.Dwergheim.UI
{
	internal class LanHostButton : GroupButton
	{
		internal const int Height = 44;  // 8 padding, 28 rowheight, 8 padding
		internal const int Spacing = 8;
		public readonly LanHostDisplay Display;

		public LanHostButton(LanHostDisplay display, int x, int width, ButtonTriggerHandler action, ButtonGrouping buttonGrouping)
			: base(new Rectangle(x, 0, width, Height), action, buttonGrouping)
		{
			Display = display;
			// Insets 8 px on every side; 8 + 28 + 8 gives the 44-px Height. A 300-px-wide button
			// gets a 284-px inner width.
			Rectangle innerFrame = new Rectangle(Spacing, Spacing, width - 2 * Spacing, 28);
			LinearLayout insideLayout = new LinearLayout(innerFrame, Orientation.Horizontal, Spacing);

			// Each portion is multiplied by the inner width and truncated to an int, so the
			// columns can fall a pixel or two short of filling the row.
			int firstColumnWidth = (int)(innerFrame.Width * Screens.ClientLobbyScreen.NameWidthPortion);
			int secondColumnWidth = (int)(innerFrame.Width * Screens.ClientLobbyScreen.AddressWidthPortion);
			int thirdColumnWidth = (int)(innerFrame.Width * Screens.ClientLobbyScreen.PortWidthPortion);

			Label name = CreateLabel(Display.Description.Name);
			// The frame is set after SizeToFit inside CreateLabel, so the column width and row
			// height replace the text's natural size.
			name.Frame = new Rectangle(0, 0, firstColumnWidth, innerFrame.Height);
			Label address = CreateLabel(Display.Address);
			address.Frame = new Rectangle(0, 0, secondColumnWidth, innerFrame.Height);
			Label port = CreateLabel(Display.Port.ToString());
			port.Frame = new Rectangle(0, 0, thirdColumnWidth, innerFrame.Height);

			insideLayout.AddChild(name);
			insideLayout.AddChild(address);
			insideLayout.AddChild(port);

			insideLayout.CenterYInParent();
			// Turning off interaction keeps the inner layout and labels from taking input that
			// should reach the button itself.
			insideLayout.InteractionEnabled = false;
			AddChild(insideLayout);
		}

		private Label CreateLabel(string text)
		{
			Label label = new Label(text)
			{
				Font = MainFont,
			};
			label.SizeToFit();
			return label;
		}
	}
}
