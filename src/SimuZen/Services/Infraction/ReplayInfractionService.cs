/*
 * A memberless MonoBehaviour infraction service that is also a scene service.
 */
using UnityEngine;

namespace SimuZen.Services.Infraction {
  public class ReplayInfractionService : MonoBehaviour, ISceneService, IInfractionService {}
}
