/*
 * Shows a year, season and day picker that moves a display date between a start date and today,
 * and reports each pick to a CalendarDelegate. The constructor builds a vertical stack: a year
 * row, a season row, and a grid of 15 day buttons plus a today button. Show or UpdateWithNewDates
 * must supply the three dates before the buttons mean anything. Every button goes through
 * ChangeDate, which clamps the new date, calls Refresh to re-enable buttons and relabel, and only
 * then notifies the delegate.
 */
using System;
using Fentato.Dwergheim.Shared;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using TexturePackerLoader;

namespace Fentato.Dwergheim.UI
{
	class CalendarPanel: Panel
	{
		internal const int Width = 142;
		internal const int Height = 222;

		const int Margin = 4;
		const int ButtonSize = 32;
		const int DaysPerRow = 4;

		readonly CalendarDelegate calendarDelegate;
		readonly SpriteSheet uiTextureAtlas;
		readonly ControlTip infoTip;

		readonly LinearLayout verticalLayout;
		readonly Button previousYearButton;
		readonly Button nextYearButton;
		readonly Button previousSeasonButton;
		readonly Button nextSeasonButton;
		readonly ButtonGroup dayButtonsGroup;
		readonly TextPanel yearLabel;
		readonly TextPanel seasonLabel;

		DwergDate today;
		DwergDate displayDate;
		DwergDate startDate;

		internal CalendarPanel(Rectangle frame, CalendarDelegate calendarDelegate, SpriteSheet uiTextureAtlas, ControlTip infoTip)
			: base(frame)
		{
			// The inner area is inset by Margin on every side from the Width and Height constants,
			// not from the frame argument: 142 - 8 = 134 wide and 222 - 8 = 214 high.
			var layoutRect = new Rectangle(Margin, Margin, 
			                               Width - 2 * Margin, Height - 2 * Margin);

			this.calendarDelegate = calendarDelegate;
			this.uiTextureAtlas = uiTextureAtlas;
			this.infoTip = infoTip;

			Texture = uiTextureAtlas.NinePatch("BlackBorder");
			Tint = new Color(0xFF849FA8);

			verticalLayout = new LinearLayout(layoutRect,
			                                  Orientation.Vertical,
			                                  Margin);

			previousYearButton = new Button(ButtonSize, ButtonSize);
			nextYearButton = new Button(ButtonSize, ButtonSize);
			previousSeasonButton = new Button(ButtonSize, ButtonSize);
			nextSeasonButton = new Button(ButtonSize, ButtonSize);
			dayButtonsGroup = new ButtonGroup(Rectangle.Empty);
			yearLabel = new TextPanel(Rectangle.Empty, "Year", ContentAlignment.Middle);
			seasonLabel = new TextPanel(Rectangle.Empty, "Season", ContentAlignment.Middle);

			// Rows are appended in this order, so the year row sits above the season row and the
			// day grid comes last.
			AddYearPanel();
			AddSeasonPanel();
			AddDaysPanel();

			AddChild(verticalLayout);
		}

		internal void Show(DwergDate today,
		                 DwergDate displayDate,
		                 DwergDate startDate)
		{
			this.today = today;
			this.displayDate = displayDate;
			this.startDate = startDate;

			Refresh();
		}

		internal void UpdateWithNewDates(DwergDate today,
		                   DwergDate displayDate,
		                   DwergDate startDate)
		{
			// Skips Show, and so Refresh, when all three dates equal the ones already held.
			if (today != this.today ||
				displayDate != this.displayDate ||
				startDate != this.startDate)
			{
				Show(today, displayDate, startDate);
			}
		}

		internal void UpdateForNewToday(DwergDate today)
		{
			// Leaves displayDate and startDate as they are; only the upper bound and the enabled
			// state of the buttons move.
			this.today = today;Refresh();
		}

		void AddYearPanel()
		{
			var panelRect = new Rectangle(0,
										  0,
										  verticalLayout.Frame.Width,
										  ButtonSize);
			var yearPanel = new LinearLayout(panelRect,
			                                 Orientation.Horizontal);

			InitializeButton(previousYearButton, "IconPrevious", "Previous Year", 
				                 date => date.AddingYears(-1));
			InitializeButton(nextYearButton, "IconNext", "Next Year", 
			                 date => date.AddingYears(1));

			// The label fills the row between the two buttons: 134 - 2 * 32 = 70 pixels wide.
			yearLabel.Frame = new Rectangle(0, 0, panelRect.Width - 2 * ButtonSize, ButtonSize);

			yearPanel.AddChild(previousYearButton);
			yearPanel.AddChild(yearLabel);
			yearPanel.AddChild(nextYearButton);

			verticalLayout.AddChild(yearPanel);
		}

		void AddSeasonPanel()
		{
			var panelRect = new Rectangle(0,
										  0,
										  verticalLayout.Frame.Width,
										  ButtonSize);
			var seasonPanel = new LinearLayout(panelRect,
											 Orientation.Horizontal);

			InitializeButton(previousSeasonButton, "IconPrevious", "Previous Season", 
				                 date => date.AddingSeasons(-1));
			InitializeButton(nextSeasonButton, "IconNext", "Next Season",  
				                 date => date.AddingSeasons(1));

			seasonLabel.Frame = new Rectangle(0, 0, panelRect.Width - 2 * ButtonSize, ButtonSize);

			seasonPanel.AddChild(previousSeasonButton);
			seasonPanel.AddChild(seasonLabel);
			seasonPanel.AddChild(nextSeasonButton);

			verticalLayout.AddChild(seasonPanel);
		}

		void AddDaysPanel()
		{
			var daysRect = new Rectangle(0,
										 0,
										 verticalLayout.Frame.Width,
			                             Frame.Height - verticalLayout.Frame.Height - 
			                                            2 * Margin);
			var daysPanel =  new Layout(daysRect);

			dayButtonsGroup.Frame = daysRect;
			dayButtonsGroup.BackgroundColor = Color.Transparent;

			// Buttons are added in day order 1 to 15, and Refresh relies on that order when it
			// reads Children[dayOfSeason - 1].
			for (int dayOfSeason = 1; dayOfSeason <= 15; dayOfSeason++)
			{
				var dayButton = new GroupButton(new Rectangle(0, 0, ButtonSize, ButtonSize),
				                              OnDayButton);
				InitializeDayButton(dayButton, dayOfSeason);
				dayButtonsGroup.AddChild(dayButton);
			}

			var toTodayButton = new Button(new Rectangle(0, 0, ButtonSize, ButtonSize));
			// Ignores the current display date and jumps straight to today; ChangeDate still
			// applies its clamps.
			InitializeButton(toTodayButton, "IconNow", "Today", _ => today);

			daysPanel.AddChild(dayButtonsGroup);
			daysPanel.AddChild(toTodayButton);

			verticalLayout.AddChild(daysPanel);
		}

		void Refresh()
		{
			var previousYear = displayDate.AddingYears(-1);
			var nextYear = displayDate.AddingYears(1);
			var previousSeason = displayDate.AddingSeasons(-1);
			var nextSeason = displayDate.AddingSeasons(1);

			// Year buttons compare years only, so a step can land on a season outside the allowed
			// range; ChangeDate pulls that back to startDate or today.
			EnableButton(previousYearButton, 
				         previousYear.Year >= startDate.Year);
			EnableButton(nextYearButton, 
				         nextYear.Year <= today.Year);
			// Going back a season is allowed when the target is in startDate's year and not before
			// its season, or in any later year; the next-season check mirrors this against today.
			EnableButton(previousSeasonButton,
				         (previousSeason.Season >= startDate.Season
				          && previousSeason.Year == startDate.Year) 
				         || previousSeason.Year > startDate.Year);
			EnableButton(nextSeasonButton,
				         (nextSeason.Season <= today.Season
				          && nextSeason.Year == today.Year)
				         || nextSeason.Year < today.Year);

			for (int dayOfSeason = 1; dayOfSeason <= 15; dayOfSeason++)
			{
				var dayButton = dayButtonsGroup.Children[dayOfSeason - 1] as GroupButton;
				var dayButtonDate = displayDate.SettingDayOfSeason(dayOfSeason);
				// A day outside startDate..today is drawn half transparent and ignores input.
				EnableButton(dayButton,
					         dayButtonDate <= today && dayButtonDate >= startDate);
			}

			dayButtonsGroup.SelectButton(displayDate.Day);

			yearLabel.Text = displayDate.Year.ToString();
			yearLabel.SizeToFit();
			seasonLabel.Text = displayDate.Season.ToString();
			seasonLabel.SizeToFit();
		}

		void EnableButton(Button button, bool enable)
		{
			button.InteractionEnabled = enable;
			// Disabled buttons stay in place at half opacity, so the grid keeps its shape.
			button.Alpha = enable ? 1 : 0.5f;
		}

		void InitializeButton(Button button,
		               string iconName,
		               string tipMessage,
		               Func<DwergDate, DwergDate> dateChangeFunc)
		{
			button.SetForeground(uiTextureAtlas.Sprite(iconName));
			button.SetDefaultBackgrounds(uiTextureAtlas);
			button.Tip = infoTip;
			button.TipMessage = tipMessage;
			// The button discards its argument and applies dateChangeFunc to whatever displayDate
			// is when it is pressed.
			button.Action = _ => ChangeDate(dateChangeFunc);
		}

		void OnDayButton(object obj)
		{
			var button = obj as GroupButton;
			// The day comes from the Tag set in InitializeDayButton.
			ChangeDate(date => date.SettingDayOfSeason(button.Tag));
		}

		void InitializeDayButton(GroupButton groupButton, int dayOfSeason)
		{
			var dayLabel = new Label(dayOfSeason.ToString(), Layout.HeadingFont)
			{
				TextColor = Color.White,
				ShadowColor = Color.Black,
				ShadowOffset = new Point(1, 1),
			};

			// Slots are numbered by day, which leaves slot 0 (top left) for the today button at
			// (0, 0). For day 5: row 5 / 4 = 1 and column 5 % 4 = 1, so the frame is at (34, 34),
			// since each cell is 32 pixels plus a 2-pixel gap.
			int row = dayOfSeason / DaysPerRow;
			int column = (dayOfSeason % DaysPerRow);
			var frame = new Rectangle(column * (ButtonSize + 2), 
			                          row * (ButtonSize + 2), 
			                          ButtonSize, 
			                          ButtonSize);

			groupButton.Frame = frame;
			groupButton.Tag = dayOfSeason;
			groupButton.SetForeground(dayLabel, ContentAlignment.Middle);
			groupButton.SetDefaultBackgrounds(uiTextureAtlas);
		}

		void ChangeDate(Func<DwergDate, DwergDate> dateChangeFunc)
		{
			// A step can move outside the range, for example a year forward from a late season;
			// the checks below snap it to the nearest bound.
			displayDate = dateChangeFunc(displayDate);

			// Fail safe to restrict the user from backing off too far.
			if (displayDate < startDate)
				displayDate = startDate;
			if (displayDate > today)
				displayDate = today;

			// Runs before the delegate is told, so the controls already show the clamped date when
			// the delegate reacts.
			Refresh();

			calendarDelegate.DidSelectDate(displayDate);
		}
	}
}
