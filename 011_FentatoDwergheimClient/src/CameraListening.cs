/*
 * Declares the callback that objects implement to be told when the camera moves.
 */
namespace Fentato.Dwergheim.Client
{
    interface CameraListening
    {
        void OnCameraMoved();
    }
}
