namespace Superstition.GameResources {
  public class TreeResource : BaseResource {
    protected override void RegisterSelf() {
      Superstition.Core.BaseTypeManager<BaseResource, GameResourceManager>.Instance.RegisterTypeInstance<TreeResource>(this);
    }
  }
}
