/*
 * A memberless class in the ZMS namespace.
 */
namespace SimuZen.ZMS {
  public class VehicleEnterInZone {}
}
