/*
 * Map obstacle that exposes a single float sphere size.
 */
namespace Superstition.Core
{
    public interface ISphereObstacle
    {
        float SphereSize { get; }
    }
}
