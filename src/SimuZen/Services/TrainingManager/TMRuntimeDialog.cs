/*
 * An empty dialog component that the container resolves by its class.
 */
using UnityEngine;

namespace SimuZen.Services.TrainingManager {
  public class TMRuntimeDialog : MonoBehaviour {}
}
