/*
 * Tests that asking for a new world preview while one is still generating cancels the earlier
 * generation. The Generations stub stands in for world generation: it records each cancellation
 * token it is handed and finishes at once. The test then compares the token of the first run with
 * the token of the run started after a new seed.
 */
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.UI.Screens;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using Xunit;

namespace Fentato.Dwergheim.UI.Tests
{
    public class NewWorldScreenTests
    {
        private class Generations : NewWorldHandling
        {
            /// <summary>
            /// A blocking collection lets the test wait, up to a timeout, for each generation call
            /// to arrive.
            /// </summary>
            public readonly BlockingCollection<CancellationToken> Tokens = new BlockingCollection<CancellationToken>();

            public Task OnGenerateWorld(WorldSize worldSize, int seed, CancellationToken cancellationToken)
            {
                Tokens.Add(cancellationToken);
                return Task.CompletedTask;
            }

            public void OnNewWorldContinue() { }

            public void CleanUp() { }
        }

        /// <summary>
        /// A new seed asked for while a world is still generating: the running generation is told
        /// to drop its world, the new one is not.
        /// </summary>
        [Fact]
        public void ANewSeedCancelsTheGenerationStillRunning()
        {
            // These fonts are static fields on Layout, so they are set before the screen is built.
            Layout.TitleFont = Layout.MainFont = Layout.InformationFont = Layout.HeadingFont = Layout.ItemFont = Sheets.Font();
            var generations = new Generations();
            var screen = new NewWorldScreen(generations, new Point(1280, 720), new UserInterface(null, null, null, null, null), Sheets.Blank(), new NullDwergheimAudioPlayer());

            screen.UpdatePreview();
            // TryTake waits up to 10000 ms and returns false if no generation started, which fails
            // the test.
            Assert.True(generations.Tokens.TryTake(out var running, 10000));
            screen.GenerateNewSeed();
            screen.UpdatePreview();
            Assert.True(generations.Tokens.TryTake(out var newer, 10000));

            // Only the earlier token must be cancelled, so a new preview does not cancel itself.
            Assert.True(running.IsCancellationRequested);
            Assert.False(newer.IsCancellationRequested);
        }
    }
}
