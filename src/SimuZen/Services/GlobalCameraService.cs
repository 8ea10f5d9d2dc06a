/*
 * An empty camera MonoBehaviour that is also an IGlobalService, so it counts among the global
 * services.
 */
using UnityEngine;

namespace SimuZen.Services {
  public interface IGlobalCameraService {}
  public class GlobalCameraService : MonoBehaviour, IGlobalService, IGlobalCameraService {}
}
