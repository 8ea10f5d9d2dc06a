/*
 * A global locution contract and an empty MonoBehaviour implementing it.
 */
using UnityEngine;

namespace SimuZen.Services.Locutions {
  public interface IGlobalLocutionService {}
  public class GlobalLocutionService : MonoBehaviour, IGlobalService, IGlobalLocutionService {}
}
