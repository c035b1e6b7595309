/*
 * A timed affector whose type, Fire, makes AffectorProcessor burn nearby houses.
 */
namespace Superstition.Scripts.GameAffectors {
  public class Fire : AbstractGameAffector {
    public override AffectorType AffectorType {
      get { return AffectorType.Fire;}
    }
  }
}
