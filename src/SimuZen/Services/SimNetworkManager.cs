/*
 * A network manager contract and an empty MonoBehaviour implementing it.
 */
using UnityEngine;

namespace SimuZen.Services {
  public interface ISimNetworkManager {}
  public class SimNetworkManager : MonoBehaviour, ISimNetworkManager {}
}
