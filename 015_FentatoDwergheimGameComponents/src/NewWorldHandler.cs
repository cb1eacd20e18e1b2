/*
 * Generates a new world on a background task, retrying until the receiver accepts one, then plays
 * a looping preview that moves a camera one depth layer at a time and draws each frame into an
 * offscreen render target. OnGenerateWorld cancels any earlier preview, awaits generation, keeps
 * the resulting state and queues ShowPreviewWhenReady on the update queue. The generation task
 * sets previewClient, and the queued callback re-queues itself until that field is set.
 * RenderWorld then schedules its own next frame after a delay, until CancelWorldPreview empties
 * the queue and cancels cancelCam. OnNewWorldContinue hands the kept state to the receiver, and
 * CleanUp stops the preview and releases the render target.
 */
using Fentato.Dwergheim.Client;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Dwergheim.UI.Screens;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Fentato.Dwergheim.GameComponents {
    /// <summary>
    /// Dependencies handed to NewWorldHandler's constructor; the handler only reads these fields.
    /// </summary>
    internal class NewWorldHandlerParameters {
        internal Fentato.Dwergheim.Shared.UpdateActioning UpdateActioner;
        internal Fentato.Dwergheim.Models.DwergDateTimeState StoryDate;
        internal string LocalPeerId;
        internal Fentato.Dwergheim.Shared.SimCreating SimFactory;
        internal Microsoft.Xna.Framework.Graphics.GraphicsDevice GraphicsDevice;
        internal Fentato.Dwergheim.Shared.UI.LogStoring LogStorage;
        internal NewWorldReceiving NewWorldReceiver;
        internal Microsoft.Xna.Framework.Graphics.SpriteBatch SpriteBatch;
        internal Microsoft.Xna.Framework.Graphics.Texture2D Tileset;
        internal Microsoft.Xna.Framework.Graphics.Texture2D ElevationTileset;
    }

    internal class NewWorldHandler : NewWorldHandling { 
        private readonly NewWorldHandlerParameters parameters;
        private readonly ClientRenderer clientRenderer;
        /// <summary>
        /// Every preview frame is drawn here and passed to ShowPreview; CleanUp sets it to null,
        /// and RenderWorld then returns without drawing.
        /// </summary>
        private RenderTarget2D previewRenderTarget;
        /// <summary>
        /// World from the last generation that finished without being cancelled; null until then,
        /// and what OnNewWorldContinue passes on.
        /// </summary>
        private SimState newWorldSimState;
        /// <summary>
        /// Set by the generation task once a world is accepted; read and then cleared by
        /// ShowPreviewWhenReady on the update queue.
        /// </summary>
        private DwergheimClient previewClient;
        /// <summary>
        /// Cancels the pending delay before the next preview frame; a new source is made for each
        /// frame.
        /// </summary>
        private CancellationTokenSource cancelCam;

        internal NewWorldHandler(NewWorldHandlerParameters parameters) {
            this.parameters = parameters;
            
            // The target uses 8 pixels per tile of the size at index 2, matching the tile size 8
            // given to CreateMinimalClient; a 100 by 50 size would give an 800 by 400 target.
            Models.Size worldSize = WorldSizeConfiguration.Sizes[2];
            int viewportWidth = worldSize.Width * 8;
            int viewportHeight = worldSize.Height * 8;

            previewRenderTarget = new RenderTarget2D(
                parameters.GraphicsDevice,
                viewportWidth,
                viewportHeight,
                false,
                parameters.GraphicsDevice.PresentationParameters.BackBufferFormat,
                DepthFormat.Depth24
            );

            clientRenderer = new ClientRenderer();
        }

        public async Task OnGenerateWorld(WorldSize worldSize, int seed, CancellationToken cancellationToken) {
            // Stops the previous request's frame loop and queued actions before generating again.
            CancelWorldPreview();

            Size sizeDetail = WorldSizeConfiguration.Sizes[(int)worldSize];
            DwergDateTime storyDate = new DwergDateTime(parameters.StoryDate);
            SimState generated = await GenerateWorld(sizeDetail, seed, storyDate);
            // A newer request cancelled this one, so its world must not replace the newer one.
            if (cancellationToken.IsCancellationRequested) {
                return;
            }
            newWorldSimState = generated;

            // show preview once generation is complete
            parameters.UpdateActioner.EnqueueUpdateAction(() => ShowPreviewWhenReady(worldSize));
        }

        /// <summary>
        /// Passes newWorldSimState as it stands, which is null if no generation has finished.
        /// </summary>
        public void OnNewWorldContinue() {
            parameters.NewWorldReceiver.OnNewWorldContinue(newWorldSimState);
        }

        /// <summary>
        /// Once the target is null, any frame still queued returns early without drawing.
        /// </summary>
        public void CleanUp() {
            CancelWorldPreview();

            previewRenderTarget?.Dispose();
            previewRenderTarget = null;
        }

        private Task<SimState> GenerateWorld(Models.Size worldSize, int seed, DwergDateTime storyDate) {
            Task<SimState> generationTask = Task.Run(() => {
                SimUpdating sim = null;

                // Loops until IsValidWorld accepts a sim; the seed is passed by ref, so the
                // receiver can change it between tries, and the seed it leaves is the one logged.
                // If no sim is ever accepted, the loop does not end.
                while (sim == null) {
                    SimUpdating proposedSim = parameters.SimFactory.CreateGeneratedSim(
                        parameters.LocalPeerId, 
                        worldSize, 
                        storyDate, 
                        seed, 
                        null, 
                        null
                    );

                    if (parameters.NewWorldReceiver.IsValidWorld(proposedSim, ref seed)) {
                        sim = proposedSim;

                        // Built on the generation thread with tile size 8, and framed on the
                        // world's horizontal center at the height of the highest peak.
                        previewClient = CreateMinimalClient(sim, 8);
                        Models.Location center = new Models.Location(
                            previewClient.WorldSize.Width/2, 
                            previewClient.WorldSize.Height/2,
                            ((SimReadable)sim).HighestPeakLocation.Z
                        );
                        previewClient.FrameCameraAround(new List<Models.Location>() {center}, true);
                        previewClient.UpdateViewModels();

                        parameters.LogStorage.AddWorld(seed, worldSize);
                    }
                }

                return ((SimReadable)sim).State();
            });
            generationTask.ConfigureAwait(true);

            return generationTask;
        }

        /// <summary>
        /// Re-queues itself on each update until the generation task has set previewClient;
        /// clearing the field afterwards means the next request waits for its own client.
        /// </summary>
        private void ShowPreviewWhenReady(WorldSize worldSize) {
            if (previewClient == null) {
                parameters.UpdateActioner.EnqueueUpdateAction(() => ShowPreviewWhenReady(worldSize));
                return;
            }
            
            // Frames start at the top layer, Depth-1, and move one step Below each time.
            Models.Location cameraPosition = new Models.Location(0, 0, previewClient.WorldSize.Depth-1);
            Models.Location direction = Directions.Below;
            RenderWorld(previewClient, cameraPosition, direction, worldSize);
            previewClient = null;
        }

        private void RenderWorld(DwergheimClient client, Models.Location cameraPosition, Models.Location direction, Models.WorldSize worldSize) {
            if (previewRenderTarget == null) {
                return;
            }
            // Adds half the width and height to center the view at the camera's depth; in a 64 by
            // 64 world, a camera at (0,0,z) frames (32,32,z).
            Models.Location center = cameraPosition + new Models.Location(client.WorldSize.Width/2, client.WorldSize.Height/2, 0);
            // Sets a fixed sunlight tint before every frame is drawn.
            clientRenderer.TintColorPaletteForSunlight(new Models.Sunlight(1f, 0f, 0f, 0f));
            client.FrameCameraAround(new List<Models.Location>() {center}, true);
            client.UpdateViewModels();
            DrawClientToTexture(client, previewRenderTarget);

            // This replaces cancelCam on every frame, before the preview is shown: showing it can
            // continue into the game, and CancelWorldPreview then cancels this frame's delay.
            cancelCam = new CancellationTokenSource();
            var cancelToken = cancelCam.Token;
            parameters.NewWorldReceiver.ShowPreview(previewRenderTarget);

            // After 464 ms, and only if the delay finished without cancellation, the next frame is
            // queued one step along direction. It restarts at layer Depth-1 when the next Z is
            // below 0 or more than three below DepthExtents.Item1; with Item1 at 5, a next Z of 1
            // fails (1 < 2) and the loop starts again at the top.
            Task.Delay(464, cancelToken).ContinueWith(task => {
                if (task.Status == TaskStatus.RanToCompletion) {
                    Models.Location nextCameraPosition = cameraPosition + direction;
                    Models.Location nextDirection = direction;
                    if (nextCameraPosition.Z < 0 || nextCameraPosition.Z < client.DepthExtents.Item1 - 3) {
                        nextCameraPosition = new Models.Location(0, 0, client.WorldSize.Depth-1);
                        parameters.UpdateActioner.EnqueueUpdateAction(() => RenderWorld(client, nextCameraPosition, nextDirection, worldSize));
                    } else {
                        parameters.UpdateActioner.EnqueueUpdateAction(() => RenderWorld(client, nextCameraPosition, nextDirection, worldSize));
                    }
                }
            });
        }

        /// <summary>
        /// Both steps are needed: CancelQueue drops frames already queued, and Cancel stops the
        /// delay that would queue the next one.
        /// </summary>
        private void CancelWorldPreview() {
            parameters.UpdateActioner.CancelQueue();
            cancelCam?.Cancel();
            cancelCam = null;
        }

        /// <summary>
        /// The client reads the given sim through a lambda and gets null controller and UI handlers
        /// and no key bindings; its size comes from the device viewport, not from the preview
        /// target.
        /// </summary>
        private DwergheimClient CreateMinimalClient(SimReadable sim, int tileSize) {
            DwergheimClient client = new DwergheimClient(
                () => sim,
                new NullGameController(),
                new NullUIEventHandler(),
                new Dictionary<ushort, KeyboardCommand>(),
                parameters.GraphicsDevice.Viewport.Width, parameters.GraphicsDevice.Viewport.Height,
                tileSize, tileSize,
                1);

            client.InitializeCamera();

            return client;
        }

        /// <summary>
        /// Draws with the depth buffer on over a black clear, then sets the target back to null so
        /// later drawing goes to the back buffer again.
        /// </summary>
        private void DrawClientToTexture(DwergheimClient client, RenderTarget2D renderTarget) {
            parameters.GraphicsDevice.SetRenderTarget(renderTarget);

            parameters.GraphicsDevice.DepthStencilState = new DepthStencilState() {
                DepthBufferEnable = true
            };

            parameters.GraphicsDevice.Clear(Color.Black);
            clientRenderer.Draw(
                parameters.SpriteBatch,
                client,
                parameters.Tileset,
                parameters.ElevationTileset
            );
            
            parameters.GraphicsDevice.SetRenderTarget(null);
        }
    }
}
