/*
 * A network message contract and an empty MonoBehaviour implementing it.
 */
using UnityEngine;

namespace SimuZen.Services {
  public interface INetworkMessageService {}
  public class NetworkMessageService : MonoBehaviour, INetworkMessageService {}
}
