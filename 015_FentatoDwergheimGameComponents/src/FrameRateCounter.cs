/*
 * Measures three frame-rate figures and draws them in the top-left corner: a count of frames drawn
 * per second, an instant rate from the real time between updates, and the lowest instant rate over
 * a window of about ten seconds. Draw counts frames, and Update turns that count into the
 * per-second rate once a second of game time has built up. Other code can reach five public
 * stopwatches through the static Instance; once a second, Update converts each one's ticks into
 * whole milliseconds and resets it. Instance points to the most recently constructed counter.
 */
#region Using Statements
using System;
using System.Diagnostics;
using Fentato.Dwergheim.UI;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace Fentato.Dwergheim.GameComponents
{
    /// <summary>
    /// This is a game component that draws the current FPS (frames per second) to screen.
    /// </summary>
    public class FrameRateCounter : DrawableGameComponent
    {
        ContentManager content;
        SpriteBatch spriteBatch;
        SpriteFont spriteFont;

        /// <summary>
        /// frameRate holds the frames drawn over the last full second, and frameCounter counts
        /// draws since then.
        /// </summary>
        private int frameRate = 0;
        private int frameCounter = 0;
        private TimeSpan elapsedTime = TimeSpan.Zero;

        /// <summary>
        /// Derived from a single update interval and capped at 60.
        /// </summary>
        private int fastFrameRate = 60;
        private int lowestFrameRateInLastTenSeconds = 60;
        private TimeSpan elapsedTimeForLowestFrameRate = TimeSpan.Zero;

        Stopwatch stopWatch = new Stopwatch();
        static FrameRateCounter instance;

        public static FrameRateCounter Instance
        {
            get
            {
                return instance;
            }
        }

        public Stopwatch nonSunburnStopwatch;
        public Stopwatch gameplayStopwatch;
        public Stopwatch mainUpdateStopwatch;
        public Stopwatch update1Stopwatch;
        public Stopwatch update2Stopwatch;

        private int averageNonSunburn = 0;
        private int averageGameplay = 0;
        private int averageMainUpdate = 0;
        private int averageUpdate1 = 0;
        private int averageUpdate2 = 0;

        public FrameRateCounter(Game game)
            : base(game)
        {
            // A separate ContentManager lets UnloadContent release only the font loaded here.
            content = new ContentManager(game.Services, game.Content.RootDirectory);
            stopWatch = new Stopwatch();
            instance = this;

            nonSunburnStopwatch = new Stopwatch();
            gameplayStopwatch = new Stopwatch();

            mainUpdateStopwatch = new Stopwatch();
            update1Stopwatch = new Stopwatch();
            update2Stopwatch = new Stopwatch();
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            spriteFont = content.Load<SpriteFont>("Fonts/Item");

            stopWatch.Start();
        }

        protected override void UnloadContent()
        {
            content.Unload();
        }

        public override void Update(GameTime gameTime)
        {
            elapsedTime += gameTime.ElapsedGameTime;
            elapsedTimeForLowestFrameRate += gameTime.ElapsedGameTime;

            if (elapsedTime > TimeSpan.FromSeconds(1))
            {
                // Subtracting one second rather than zeroing keeps the remainder, so 1.02 s
                // carries 0.02 s into the next window.
                elapsedTime -= TimeSpan.FromSeconds(1);
                frameRate = frameCounter;
                frameCounter = 0;

                // Ticks divided by Stopwatch.Frequency give seconds, and multiplying by 1000 gives
                // the milliseconds accumulated over the past second; 3,000,000 ticks at 10,000,000
                // Hz give 300.
                averageNonSunburn = (int)(1000.0f * nonSunburnStopwatch.ElapsedTicks / Stopwatch.Frequency);
                nonSunburnStopwatch.Reset();
                averageGameplay = (int)(1000.0f * gameplayStopwatch.ElapsedTicks / Stopwatch.Frequency);
                gameplayStopwatch.Reset();

                averageMainUpdate = (int)(1000.0f * mainUpdateStopwatch.ElapsedTicks / Stopwatch.Frequency);
                mainUpdateStopwatch.Reset();
                averageUpdate1 = (int)(1000.0f * update1Stopwatch.ElapsedTicks / Stopwatch.Frequency);
                update1Stopwatch.Reset();
                averageUpdate2 = (int)(1000.0f * update2Stopwatch.ElapsedTicks / Stopwatch.Frequency);
                update2Stopwatch.Reset();
            }

            // stopWatch holds the real time since the last restart below; a zero reading skips the
            // division.
            float ticks = stopWatch.ElapsedTicks;
            if (ticks > 0)
            {
                float milliseconds = (1000.0f * ticks) / Stopwatch.Frequency;
                // An interval of 20 ms gives 50 fps; 10 ms gives 100, which the clamp cuts to 60.
                float fps = 1000 / milliseconds;

                fastFrameRate = (int)MathHelper.Clamp(fps, 0, 60);

                // Once more than ten seconds have passed, the minimum restarts from the current
                // value, so an old dip stops showing.
                if (elapsedTimeForLowestFrameRate > TimeSpan.FromSeconds(10))
                {
                    lowestFrameRateInLastTenSeconds = fastFrameRate;
                    elapsedTimeForLowestFrameRate = TimeSpan.Zero;
                }
                else if (fastFrameRate < lowestFrameRateInLastTenSeconds)
                    lowestFrameRateInLastTenSeconds = fastFrameRate;

                lowestFrameRateInLastTenSeconds = (int)MathHelper.Clamp(lowestFrameRateInLastTenSeconds, 0, 60);

                // Restarting here makes the next reading the interval up to the following Update.
                stopWatch.Reset();
                stopWatch.Start();
            }
        }

        public override void Draw(GameTime gameTime)
        {
            // Counting in Draw makes frameRate reflect frames actually drawn, which can be fewer
            // than updates when draws are skipped.
            frameCounter++;

            string fps = $"{frameRate}";
            string fastFps = $"{fastFrameRate}";
            string lowestFps = $"{lowestFrameRateInLastTenSeconds}";

            spriteBatch.Begin();

            // Each number is drawn in black one pixel down and right, then in white, to give a
            // drop shadow; the columns at x 32, 72 and 112 show the instant, per-second and lowest
            // rates.
            spriteBatch.DrawString(spriteFont, fastFps, new Vector2(33, 33), Color.Black);
            spriteBatch.DrawString(spriteFont, fastFps, new Vector2(32, 32), Color.White);

            spriteBatch.DrawString(spriteFont, fps, new Vector2(73, 33), Color.Black);
            spriteBatch.DrawString(spriteFont, fps, new Vector2(72, 32), Color.White);

            spriteBatch.DrawString(spriteFont, lowestFps, new Vector2(113, 33), Color.Black);
            spriteBatch.DrawString(spriteFont, lowestFps, new Vector2(112, 32), Color.White);

            spriteBatch.End();

            base.Draw(gameTime);
        }
    }
}
