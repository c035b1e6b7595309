/*
 * Gathering state for grain, telling the house when no field can be reached.
 */
using Superstition.AI;
using Superstition.Core;
using Superstition.GameResources;
using UnityEngine;

namespace Superstition.Population.PlainPersonStates {
  public class GoToGrain : BaseGoToResource<GrainField> {
    /// <summary>
    /// Sent to the connected house from Enter when no full field exists, and from Exit when the
    /// trip was abandoned.
    /// </summary>
    protected override void SendCannotGoMessage(PlainPerson owner) {
      MessageDispatcher.Instance.SendMessage(new Message {
        SenderId = owner.Id,
        ReceiverId = owner.ConnectedToHouseId,
        MessageType = (byte)GameMessagesType.PersonCannotFetchFood
      });
    }
  }
}
