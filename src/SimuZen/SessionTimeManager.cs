/*
 * An empty MonoBehaviour; the start hands one to GlobalInstaller.
 */
using UnityEngine;

namespace SimuZen {
  public class SessionTimeManager : MonoBehaviour {}
}
