/*
 * Declares a coroutine service contract and an empty MonoBehaviour that implements it.
 */
using UnityEngine;

namespace SimuZen.Services {
  public interface ICoroutineService {}
  public class CoroutineService : MonoBehaviour, ICoroutineService {}
}
