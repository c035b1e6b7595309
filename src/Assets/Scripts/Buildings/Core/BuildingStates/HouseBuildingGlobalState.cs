using Superstition.AI;
using Superstition.Core;

namespace Superstition.Buildings.BuildingStates
{
    public class HouseBuildingGlobalState : IState<HouseBuilding>
    {
        private const float HOUSE_HUNGRY_RATE = 0.5f;
        private const float HOUSE_COLD_RATE = 0.5f;
        
        private bool _sombodyFetchingFood = false;
        private bool _sombodyFetchingWood = false;
        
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
                if (!_sombodyFetchingFood)
                {
                    _sombodyFetchingFood = true;
                    if (!MessageDispatcher.Instance.BroadcastMessage(owner, (byte)GameMessagesType.HouseHungry))
                    {
                        _sombodyFetchingFood = false;
                    }
                }
            }
            else
            {
                _sombodyFetchingFood = false;
            }

            if (owner.BuildingStats.Wood < HOUSE_COLD_RATE)
            {
                if (!_sombodyFetchingWood)
                {
                    _sombodyFetchingWood = true;
                    if (!MessageDispatcher.Instance.BroadcastMessage(owner, (byte)GameMessagesType.HouseCold))
                    {
                        _sombodyFetchingWood = false;
                    }
                }
            }
            else
            {
                _sombodyFetchingWood = false;
            }

            if (owner.IsOnFire)
            {
                MessageDispatcher.Instance.BroadcastMessage(owner, (byte)GameMessagesType.HouseIsOnFire);
            }
        }

        public bool OnMessage(HouseBuilding owner, Message message)
        {
            var messageType = (GameMessagesType)message.MessageType;
            switch (messageType)
            {
                case GameMessagesType.PersonCannotFetchFood:
                    _sombodyFetchingFood = false;
                    return true;
                case GameMessagesType.PersonCannotFetchWood:
                    _sombodyFetchingWood = false;
                    return true;
            }
            
            return false;
        }
    }
}
