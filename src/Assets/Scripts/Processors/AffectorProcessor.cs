/*
 * Applies timed world affectors to houses. Each Process call sets fire on every house inside each
 * fire affector's radius, and when an affector is destroyed it clears fire on the houses currently
 * in range and forgets the affector.
 */
using System.Collections.Generic;
using Superstition.Buildings;
using Superstition.Processors.Interfaces;
using Superstition.Scripts.GameAffectors;

namespace Superstition.Processors {
  public class AffectorProcessor : IProcessor {
    public readonly IList<IGameAffector> Affectors = new List<IGameAffector>();

    public bool ShouldProcess() {
      return true;
    }

    public void Setup() {
    }

    public void Process() {
      // Houses are gathered again on every call, so a house that enters the radius catches fire on
      // the next pass.
      foreach (var affector in Affectors) {
        var houses = affector.GetAllHouses();
        foreach (var house in houses) {
          switch (affector.AffectorType) {
            case AffectorType.Fire:
              house.IsOnFire = true;
              break;
          }
        }
      }
    }

    public void AddAffector(IGameAffector affector) {
      Affectors.Add(affector);
      // The affector removes itself through this subscription when its GameObject is destroyed.
      affector.AffectorDestroyedEvent += OnAffectorDestroyed;
    }

    public void OnAffectorDestroyed(IGameAffector gameAffector) {
      gameAffector.AffectorDestroyedEvent -= OnAffectorDestroyed;
      // Only houses in range at the moment of destruction are put out.
      var houses = gameAffector.GetAllHouses();
      foreach (var house in houses) {
        switch (gameAffector.AffectorType) {
            case AffectorType.Fire:
            house.IsOnFire = false;
            break;
        }
      }
      Affectors.Remove(gameAffector);
    }
  }
}
