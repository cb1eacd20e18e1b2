/*
 * Draws a small sky strip whose background tint, sun and moon follow a TimeDisplay's time of day
 * and progress. The constructor stacks a tinted background, sun, moon and horizon sprite and clips
 * them to the frame. Each Update call repositions the bodies for the current phase. Before dawn
 * the sun rises at the left while the moon sets at the right; by day the sun arcs across; in the
 * evening the reverse happens; at night the moon arcs across.
 */
using System;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using TexturePackerLoader;

namespace Fentato.Dwergheim.UI
{
	public class CelestialClock : Layout
	{
		public const int Width = 104;
		public const int Height = 32;

		const int HorizonWidth = Width;
		const int HorizonTextureHeight = 9;
		const int HorizonHeight = 7;
		const int CelestialSize = 16;
		const int Margin = 2;
		const int RiseDistance = 25;
		/// <summary>
		/// Horizontal travel for a body's left edge is 104 - 16 - 4 = 84 pixels, so x runs from 2
		/// to 86.
		/// </summary>
		const int EclipticWidth = HorizonWidth - CelestialSize - 2 * Margin;
		const int EclipticHeight = 7;

		readonly SpriteSheet uiTextureAtlas;
		readonly Panel background;
		readonly Panel sun;
		readonly Panel moon;
		readonly Panel horizon;
		readonly Color night, day;
		readonly Hsv nightHsv, dayHsv;

		public CelestialClock(Rectangle frame, SpriteSheet uiTextureAtlas)
			:base(frame)
		{
			this.uiTextureAtlas = uiTextureAtlas;

			night = new Color(0xFF300000);
			day = new Color(0xFFED8F5B);
			nightHsv = Hsv.FromColor(night);
			dayHsv = Hsv.FromColor(day);

			this.background = new Panel(frame.Width, frame.Height);
			this.sun = new Panel(CelestialSize);
			this.moon = new Panel(CelestialSize);
			this.horizon = new Panel(0, Height - HorizonTextureHeight, HorizonWidth, HorizonTextureHeight);

			background.Texture = uiTextureAtlas.NinePatch("BlackBorder");
			background.Tint = night;

			sun.Texture = uiTextureAtlas.Sprite("Sun");
			moon.Texture = uiTextureAtlas.Sprite("Moon");
			horizon.Texture = uiTextureAtlas.NinePatch("Horizon");

			AddChild(background);
			AddChild(sun);
			AddChild(moon);
			AddChild(horizon);

			sun.Visible = false;
			moon.Visible = false;

			// Bodies placed at y up to Height (32) sit below the strip; clipping hides them
			// instead of drawing them outside the frame.
			ClipsChildren = true;
		}

		public void Update(TimeDisplay display)
		{
			switch (display.TimeOfDay)
			{
				case TimeOfDay.PreDawn:
					// The tint is blended in HSV from night to day as progress goes from 0 to 1.
					background.Tint = nightHsv.Lerp(dayHsv, display.Progress).ToColor();
					sun.Visible = true;
					// y = 32 - 25 * progress, so the sun starts at 32, just below the strip, and
					// rises to 7 at progress 1; the moon uses 1 - progress and sinks the other
					// way.
					sun.Frame = new Rectangle(
						Margin, // x
						Height - (int)(RiseDistance * display.Progress), // y
						CelestialSize, CelestialSize);
					moon.Visible = true;
					moon.Frame = new Rectangle(Width - CelestialSize - Margin, // x
						Height - (int)(RiseDistance * (1 - display.Progress)), // y
						CelestialSize, CelestialSize);
					break;

				case TimeOfDay.Morning:
				case TimeOfDay.Midday:
				case TimeOfDay.Afternoon:
					background.Tint = day;
					// Worked values: progress 0 or 1 gives 1 and progress 0.5 gives 0, so y is 9
					// at the ends and 2, the top, at the midpoint.
					float tweenFraction = Math.Abs(display.Progress - 0.5f) * 2; // Goes from 0 to 1
					sun.Visible = true;
					// All three daytime phases share this arc; x is 2 at progress 0 and 86 at
					// progress 1.
					sun.Frame = new Rectangle(
						Margin + (int)(EclipticWidth * display.Progress), // x
						Margin + (int)(EclipticHeight * tweenFraction), // y
						CelestialSize, CelestialSize);
					moon.Visible = false;
					break;

				case TimeOfDay.Evening:
					// Mirror of PreDawn: the sun sinks at the right and the moon rises at the left
					// while the tint fades back to night.
					background.Tint = dayHsv.Lerp(nightHsv, display.Progress).ToColor();
					sun.Visible = true;
					sun.Frame = new Rectangle(Width - CelestialSize - Margin, // x
						Height - (int)(RiseDistance * (1 - display.Progress)), // y
						CelestialSize, CelestialSize);
					moon.Visible = true;
					moon.Frame = new Rectangle(
						Margin, // x
						Height - (int)(RiseDistance * display.Progress), // y
						CelestialSize, CelestialSize);
					break;

				case TimeOfDay.Night:
					background.Tint = night;
					sun.Visible = false;
					// Same arc as the daytime sun, now carried by the moon.
					tweenFraction = Math.Abs(display.Progress - 0.5f) * 2; // Goes from 0 to 1
					moon.Visible = true;
					moon.Frame = new Rectangle(
						Margin + (int)(EclipticWidth * display.Progress), // x
						Margin + (int)(EclipticHeight * tweenFraction), // y
						CelestialSize, CelestialSize);
					break;
			}
		}
	}
}
