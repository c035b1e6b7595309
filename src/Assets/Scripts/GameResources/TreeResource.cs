/*
 * A wood-producing resource that registers itself under its own subtype.
 */
namespace Superstition.GameResources {
  public class TreeResource : BaseResource {
    protected override void RegisterSelf() {
      GameResourceManager.Instance.RegisterTypeInstance<TreeResource>(this);
    }
  }
}
