/*
 * Declares memberless factory types; POFactory is disposable, with an empty Dispose.
 */
using System;

namespace SimuZen.Factories {
  public interface IPOFactory {}

  public class POFactory : IPOFactory, IDisposable {
    public void Dispose() {}
  }

  public class FsmFactory {}
}
