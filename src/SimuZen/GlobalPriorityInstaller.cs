/*
 * Declares an installer whose binding step adds nothing to the container.
 */
namespace SimuZen {
  using UnityEngine;
    
  using Zenject;

  public class GlobalPriorityInstaller : SMKMonoInstaller {

    #region Installing methods
    public override void InstallBindings() {
    }
    #endregion
  }
}
