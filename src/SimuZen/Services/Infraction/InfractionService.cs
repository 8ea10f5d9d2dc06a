/*
 * Two memberless infraction services, both of them scene services.
 */
namespace SimuZen.Services.Infraction {
  public interface IInfractionService {}
  public class InfractionService : ISceneService, IInfractionService {}
  public class PIInfractionService : ISceneService, IInfractionService {}
}
