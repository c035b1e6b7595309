/*
 * A grain-producing resource that registers itself under its own subtype.
 */
using Superstition.Core;
namespace Superstition.GameResources {
  public class GrainField : BaseResource {
    protected override void RegisterSelf() {
      GameResourceManager.Instance.RegisterTypeInstance<GrainField>(this);
    }
  }
}
