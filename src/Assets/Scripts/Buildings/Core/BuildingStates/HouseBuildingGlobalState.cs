/*
 * Global state for a house that checks its stock on each update and asks for help by broadcast.
 * When food or wood drops below 0.5, it broadcasts HouseHungry or HouseCold once and sets a flag
 * so the request is not repeated. The flag clears when the stock recovers, when the broadcast
 * reports failure, or when a PersonCannotFetch message arrives, so the next Execute broadcasts
 * again. While the house is on fire, it broadcasts HouseIsOnFire on every Execute.
 */
using Superstition.AI;
using Superstition.Core;

namespace Superstition.Buildings.BuildingStates
{
    public class HouseBuildingGlobalState : IState<HouseBuilding>
    {
        private const float HOUSE_HUNGRY_RATE = 0.5f;
        private const float HOUSE_COLD_RATE = 0.5f;
        
        /// <summary>
        /// Per-instance flags; each house gets its own state object, so a pending request at one
        /// house does not block another.
        /// </summary>
        private bool _somebodyFetchingFood = false;
        private bool _somebodyFetchingWood = false;
        
        public void Enter(HouseBuilding owner)
        {
            
        }

        public void Exit(HouseBuilding owner)
        {
            
        }

        public void Execute(HouseBuilding owner)
        {
            if (owner.BuildingStats.Food < HOUSE_HUNGRY_RATE)
            {
                if (!_somebodyFetchingFood)
                {
                    _somebodyFetchingFood = true;
                    if (!MessageDispatcher.Instance.BroadcastMessage(owner, (byte)GameMessagesType.HouseHungry))
                    {
                        _somebodyFetchingFood = false;
                    }
                }
            }
            else
            {
                _somebodyFetchingFood = false;
            }

            if (owner.BuildingStats.Wood < HOUSE_COLD_RATE)
            {
                if (!_somebodyFetchingWood)
                {
                    _somebodyFetchingWood = true;
                    if (!MessageDispatcher.Instance.BroadcastMessage(owner, (byte)GameMessagesType.HouseCold))
                    {
                        _somebodyFetchingWood = false;
                    }
                }
            }
            else
            {
                _somebodyFetchingWood = false;
            }

            if (owner.IsOnFire)
            {
                MessageDispatcher.Instance.BroadcastMessage(owner, (byte)GameMessagesType.HouseIsOnFire);
            }
        }

        /// <summary>
        /// Returns true only for the two messages it consumes, and false for any other type.
        /// </summary>
        public bool OnMessage(HouseBuilding owner, Message message)
        {
            var messageType = (GameMessagesType)message.MessageType;
            switch (messageType)
            {
                case GameMessagesType.PersonCannotFetchFood:
                    _somebodyFetchingFood = false;
                    return true;
                case GameMessagesType.PersonCannotFetchWood:
                    _somebodyFetchingWood = false;
                    return true;
            }
            
            return false;
        }
    }
}
