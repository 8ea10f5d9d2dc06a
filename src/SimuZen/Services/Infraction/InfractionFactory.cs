/*
 * Each Create returns a new copy of the Infractions object injected by id infractions.
 */
using UnityEngine;
using Zenject;

namespace SimuZen.Services.Infraction {
  public class InfractionFactory : IFactory<Infractions> {
    [Inject(Id = "infractions")] private Infractions infractions;

    public Infractions Create() {
      return Object.Instantiate(infractions);
    }
  }
}
