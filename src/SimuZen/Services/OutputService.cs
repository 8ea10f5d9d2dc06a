/*
 * A global output MonoBehaviour that is disposable, with an empty Dispose.
 */
using System;
using UnityEngine;

namespace SimuZen.Services {
  public interface IOutputService {}

  public class OutputService : MonoBehaviour, IGlobalService, IOutputService, IDisposable {
    public void Dispose() {}
  }
}
