/*
 * Holds the type list that the container injects from the binding with id
 * globalInitializationOrder.
 */
using System;
using System.Collections.Generic;
using Zenject;

namespace SimuZen.Services {
  public class GlobalOrchestratorFromList {
    [Inject(Id = "globalInitializationOrder")] public List<Type> globalInitializationOrder;
  }
}
