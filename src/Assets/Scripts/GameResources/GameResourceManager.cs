/*
 * Registry of every BaseResource, queried per resource subtype by gathering states.
 */
using Superstition.Core;

namespace Superstition.GameResources {
  public class GameResourceManager : BaseTypeManager<BaseResource, GameResourceManager> {}
}
