/*
 * Applies area effects every Process call to agents, resources and affectors within range. Rain
 * marks agents as in rain, refills grain fields and destroys fire affectors, while healing cures
 * sick villagers. When an effect is destroyed it clears the rain flag on agents still in its area
 * and drops the effect.
 */
using System;
using System.Collections.Generic;
using Superstition.AreaEffects;
using Superstition.Buildings;
using Superstition.GameResources;
using Superstition.Processors.Interfaces;
using Superstition.Scripts.GameAffectors;

namespace Superstition.Processors {
  public class AreaProcessor : IProcessor {
    public readonly IList<IAreaEffect> Effects = new List<IAreaEffect>();

    public bool ShouldProcess() {
      return true;
    }

    public void Setup() {
    }

    public void Process() {
      foreach (var effect in Effects) {
        // Agents
        var agents = effect.GetAllAffectedAgents();
        foreach (var agent in agents) {
          switch (effect.EffectType) {
            case EffectType.Rain:
              agent.IsInRain = true;
              break;
            case EffectType.Heal:
              // Only PlainPerson agents carry a sickness flag, so other agents are skipped.
              var person = agent as Population.PlainPerson;
              if (person != null) {
                person.IsSick = false;
              }
              break;
          }
        }
        // Resources
        var resources = effect.GetAllAffectedResources();
        foreach (var resource in resources) {
          switch (effect.EffectType) {
            case EffectType.Rain:
              // Exact type comparison: only GrainField itself refills, and TreeResource or any
              // subclass is skipped.
              if (resource.GetType() == typeof(GrainField)) {
                  resource.SetFull();
                }
              break;
          }
        }

        var affectors = effect.GetAllAffectedAffectors();
        foreach (var affector in affectors) {
          switch (effect.EffectType) {
            case EffectType.Rain:
                if(affector.AffectorType == AffectorType.Fire) {
                  // Destroying the GameObject runs the affector's OnDestroy, which raises
                  // AffectorDestroyedEvent so AffectorProcessor puts out the houses.
                  UnityEngine.Object.Destroy(affector.gameObject);
                }
              break;
          }
        }
      }
    }

    public void AddEffect(AbstractEffect effect) {
      Effects.Add(effect);
      // The effect removes itself through this handler when it is destroyed.
      effect.EffectDestroyedEvent += EffectDestroyedEvent;
    }

    public void EffectDestroyedEvent(IAreaEffect areaEffect) {
      var agents = areaEffect.GetAllAffectedAgents();
      foreach (var agent in agents) {
        switch (areaEffect.EffectType) {
          case EffectType.Rain:
            // Only agents inside the area at this moment are cleared.
            agent.IsInRain = false;
            break;
        }
      }
      Effects.Remove(areaEffect);
    }
  }
}
