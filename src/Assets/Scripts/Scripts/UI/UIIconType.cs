/*
 * Power icons on the top bar, used to decide which action a ground click performs.
 */
namespace Superstition.Scripts.UI
{
    public enum UIIconType
    {
        Food,
        Lightning,
        Rain,
        Heal,
        Beer,
    }
}
