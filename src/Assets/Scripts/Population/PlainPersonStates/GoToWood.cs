/*
 * Gathering state for wood, telling the house when no tree can be reached.
 */
using Superstition.AI;
using Superstition.Core;
using Superstition.GameResources;
using UnityEngine;

namespace Superstition.Population.PlainPersonStates {
  public class GoToWood : BaseGoToResource<TreeResource> {
    /// <summary>
    /// Sent to the connected house from Enter when no full tree exists, and from Exit when the trip
    /// was abandoned.
    /// </summary>
    protected override void SendCannotGoMessage(PlainPerson owner) {
      MessageDispatcher.Instance.SendMessage(new Message {
        SenderId = owner.Id,
        ReceiverId = owner.ConnectedToHouseId,
        MessageType = (byte)GameMessagesType.PersonCannotFetchWood
      });
    }
  }
}
