/*
 * Moves the camera to an absolute level or by a relative difference.
 */
namespace Fentato.Dwergheim.Shared
{
	public interface LevelChanging
	{
		void MoveCameraToLevel(int level);
		void MoveCameraLevelBy(int difference);
	}
}
