/*
 * Marker interfaces that separate global services from scene services, several memberless
 * contracts with one class each, and a LoadFromSource enum with one value.
 */
namespace SimuZen.Services {
  public interface IGlobalService {}
  public interface ISceneService {}

  public interface IEventHUB {}
  public class EventHUB : IEventHUB {}

  public interface ISimFleetService {}
  public class SimFleetService : ISimFleetService {}

  public interface INitgenFingerprintService {}
  public class NitgenFingerprintService : INitgenFingerprintService {}

  public interface ILegacyProInteropService {}
  public class LegacyProInteropService : ILegacyProInteropService {}

  public interface IContextService {}
  public class ContextService : IContextService {}

  public enum LoadFromSource { Bundle }
}
