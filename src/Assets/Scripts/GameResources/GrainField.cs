using Superstition.Core;
namespace Superstition.GameResources {
  public class GrainField : BaseResource {
    protected override void RegisterSelf() {
      Superstition.Core.BaseTypeManager<BaseResource, GameResourceManager>.Instance.RegisterTypeInstance<GrainField>(this);
    }
  }
}
