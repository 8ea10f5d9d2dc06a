/*
 * Declares a global audio contract and an empty MonoBehaviour that implements it.
 */
using UnityEngine;

namespace SimuZen.Services.Audio {
  public interface IGlobalAudioService {}
  public class GlobalAudioService : MonoBehaviour, IGlobalAudioService {}
}
