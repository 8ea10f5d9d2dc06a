/*
 * A telemetry contract and a memberless class that is also a global service.
 */
namespace SimuZen.Services.Telemetry {
  public interface IGlobalTelemetryService {}
  public class GlobalTelemetryService : IGlobalService, IGlobalTelemetryService {}
}
