using System;

namespace Fentato.Mathematics
{
	/// <summary>
	/// Visits cells spiralling clockwise out from (width/2, height/2) over a square of side
	/// max(width, height) rounded up to odd, skipping offsets outside the grid. The action
	/// returns true to stop.
	/// </summary>
	public class Spiral
	{
		private readonly int width;
		private readonly int height;
		private readonly int maxI;
		private readonly Func<int, int, bool> action;
		private int progress;

		private int t;
		private int x;
		private int y;
		private int dx;
		private int dy;

		public Spiral(int width, int height, Func<int, int, bool> action)
		{
			this.width = width;
			this.height = height;
			this.action = action;

			// HACKS: https://stackoverflow.com/questions/398299/looping-in-a-spiral
			// An odd side reaches as far left and up as right and down, so an even grid's column
			// and row zero are visited too.
			t = Math.Max(width, height) | 1;
			maxI = t * t;
			x = y = dx = 0;
			dy = -1;
		}

		/// <summary>
		/// Resets only the step budget. Position and direction carry over, so a later call resumes
		/// where the spiral stopped.
		/// </summary>
		public void NewFrame()
		{
			progress = 0;
		}

		public bool LoopClockwise()
		{
			// The position isn't advanced after the action returns true, so the next call offers
			// the same cell first.
			while (progress < maxI)
			{
				if (-width / 2 <= x && x <= (width - 1) / 2 && -height / 2 <= y && y <= (height - 1) / 2)
				{
					if (action(x + width / 2, y + height / 2))
					{
						return true;
					}
				}

				// At each corner the direction rotates: (dx, dy) becomes (-dy, dx). After
				// construction, t serves only as a temporary.
				if (x == y || (x < 0 && x == -y) || (x > 0 && x == 1 - y))
				{
					t = dx;
					dx = -dy;
					dy = t;
				}

				x = x + dx;
				y = y + dy;
				progress++;
			}

			return false;
		}

		public static bool LoopClockwiseFromCentre(int width, int height, Func<int, int, bool> action)
		{
			var spiral = new Spiral(width, height, action);
			return spiral.LoopClockwise();
		}
	}
}
