/*
 * A GUI component whose HUD element list and descriptor map are injected by the container from the
 * bindings with the matching ids.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace SimuZen.HUD {
  public interface IGUIService {}

  public class PseudoSimescarGUIService : MonoBehaviour, IGUIService {
    [Inject(Id = "typeHudElements")] public List<Param> typeHudElements;
    [Inject(Id = "descriptorsToComponents")] public Dictionary<string, string> descriptorsToComponents;
  }
}
