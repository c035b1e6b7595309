/*
 * Carries an optional Handler value; null means none has been assigned.
 */
namespace Superstition.Buildings.Data
{
    public class HouseHungryData
    {
        public int? Handler;
    }
}
