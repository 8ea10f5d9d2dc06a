/*
 * Builds the four lists of global service types once, when the type loads. Every list has nine
 * entries in the same order. They differ only in the hardware service, third, and the training
 * manager service, eighth. The network list and the replay list hold the same types but are
 * separate List instances, and the tests tell them apart by reference.
 */
using System;
using System.Collections.Generic;
using SimuZen.Services.HardwareService;
using SimuZen.Services.Locutions;
using SimuZen.Services.Registry;
using SimuZen.Services.Telemetry;
using SimuZen.Services.TrainingManager;
using SimuZen.Services.VR;

namespace SimuZen.Services {
  // Los IGlobalService que los installers enlazan en cada modo, en el orden en que se inicializan
  public static class ServicesInitializationList {
    public static List<Type> GlobalInitializationOrder =
      Order(typeof(HardwareService.HardwareService), typeof(TrainingManagerGlobalService));
    public static List<Type> GlobalNetworkInitializationOrder =
      Order(typeof(PIHardwareService), typeof(TrainingManagerGlobalService));
    public static List<Type> GlobalTrainingManagerInitializationOrder =
      Order(typeof(PIHardwareService), typeof(TrainingManagerEditorGlobalService));
    public static List<Type> GlobalReplayInitializationOrder =
      Order(typeof(PIHardwareService), typeof(TrainingManagerGlobalService));

    /// <summary>
    /// Each call builds a new list, so changing one mode's list leaves the others as they are.
    /// </summary>
    private static List<Type> Order(Type hardwareService, Type trainingManagerService) {
      return new List<Type> {
        typeof(ProductService.ProductService), typeof(RegistryService), hardwareService, typeof(OutputService),
        typeof(GlobalTelemetryService), typeof(GlobalCameraService), typeof(GlobalVRService), trainingManagerService,
        typeof(GlobalLocutionService)
      };
    }
  }
}
