/*
 * Declares an audio manager class that has no members.
 */
namespace Superstition.Scripts.Sounds
{
    public class AudioManager
    {
        
    }
}
