namespace Fentato.Kit.Tests
{
    using System;
    using Xunit;

    public class BindingsTests
    {
        // A signature converts to a messenger through the native messenger, not through the
        // conversion operator again; the stand-in has no messenger, so the call may end at its
        // entry point lookup.
        [Fact]
        public void ASignatureConvertsToAMessengerWithoutRecursing()
        {
            var error = Record.Exception(() =>
            {
                Fentato.App.BMessenger messenger = "application/x-vnd.fentato";
            });
            Assert.True(error is null || error is EntryPointNotFoundException, error?.ToString());
        }

        // A null bounds is refused before any native memory is taken, so the wrapper's finalizer
        // has nothing to destroy.
        [Fact]
        public void ABitmapWithoutBoundsIsRefusedAndLeavesNothingToFinalize()
        {
            Assert.Throws<ArgumentNullException>(() => new Fentato.Interface.BBitmap(null, 0, Fentato.Interface.ColorSpace.NoColorSpace, 0, new Fentato.Interface.ScreenId()));
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }
}
