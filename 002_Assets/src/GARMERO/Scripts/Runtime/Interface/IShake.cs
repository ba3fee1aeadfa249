/*
 * Lists the two shake targets: the camera matrix or a local position.
 */
namespace GARMERO
{
    public enum ShakeType
    {
        CameraMatrix,
        LocalPosition
    }
}
