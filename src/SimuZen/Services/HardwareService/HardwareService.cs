/*
 * Three contracts, for hardware, force feedback and the motion platform, each with two memberless
 * implementations. The tests expect one class or the other depending on the mode and the devices
 * attached. Only the hardware pair are IGlobalService.
 */
namespace SimuZen.Services.HardwareService {
  public interface IHardwareService {}
  public class HardwareService : IGlobalService, IHardwareService {}
  public class PIHardwareService : IGlobalService, IHardwareService {}

  public interface IForceFeedbackService {}
  public class ForceFeedbackService : IForceFeedbackService {}
  public class FakeForcefeedbackService : IForceFeedbackService {}

  // El controlador de la plataforma 3DOF lo nombra Product_Platform_Controller
  public interface IPlatformService {}
  public class PlatformService : IPlatformService {}
  public class FakePlatformService : IPlatformService {}
}
