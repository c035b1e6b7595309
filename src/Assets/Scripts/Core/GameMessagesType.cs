/*
 * Kinds of game message, stored as a byte so they can be cast straight into Message.MessageType
 * for dispatch.
 */
namespace Superstition.Core
{
    public enum GameMessagesType : byte
    {
        DayPassed,
        WeekPassed,
        HouseHungry,
        PersonCannotFetchFood,
        PersonCannotFetchWood,
        HouseCold,
        HouseIsOnFire,
        WeekEventEnded,
        FoodReplenished,
        WoodReplenished,
    }
}
