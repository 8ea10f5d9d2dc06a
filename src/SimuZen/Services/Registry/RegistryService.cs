/*
 * A registry contract and an empty global MonoBehaviour implementing it.
 */
using UnityEngine;

namespace SimuZen.Services.Registry {
  public interface IRegistryService {}
  public class RegistryService : MonoBehaviour, IGlobalService, IRegistryService {}
}
