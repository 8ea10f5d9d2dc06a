/*
 * An empty component that the infraction factory copies.
 */
using UnityEngine;

namespace SimuZen.Services.Infraction {
  public class Infractions : MonoBehaviour {}
}
