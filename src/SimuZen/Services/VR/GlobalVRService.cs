/*
 * A global VR service that receives, by injection, the GameObject bound with id TrackedDevices.
 */
using UnityEngine;
using Zenject;

namespace SimuZen.Services.VR {
  public interface IGlobalVRService {}

  public class GlobalVRService : IGlobalService, IGlobalVRService {
    [Inject(Id = "TrackedDevices")] private GameObject trackedDevices;
  }
}
