/*
 * Binds the infraction service for the current mode and picks which Infractions prefab is bound
 * under the id infractions. It then registers a factory that creates Infractions through
 * InfractionFactory.
 */
using System;
using SimuZen.Services;
using SimuZen.Services.Infraction;
using UnityEngine;
using Zenject;


public class InfractionInstaller : SMKMonoInstaller {
  #region Installing methods
  public override void InstallBindings() {
    // Instructor mode gets PIInfractionService, replay mode gets ReplayInfractionService from its
    // prefab, and every other mode gets InfractionService, each under both ISceneService and
    // IInfractionService.
    if (SimMode.IsInstructorMode()) {
      Container.Bind<ISceneService>().To<PIInfractionService>().AsSingle();
      Container.Bind<IInfractionService>().To<PIInfractionService>().AsSingle();
    } else if (SimMode.IsReplayMode()) {
      Container.Bind<ISceneService>().To<ReplayInfractionService>()
        .FromPrefab(_replayInfractionService).AsSingle();
      Container.Bind<IInfractionService>().To<ReplayInfractionService>()
        .FromPrefab(_replayInfractionService).AsSingle();
    } else {
      Container.Bind<ISceneService>().To<InfractionService>().AsSingle();
      Container.Bind<IInfractionService>().To<InfractionService>().AsSingle();
    }

    // The prefab choice checks Mode rather than InstallationMode. In Simulation, Algorix_Enabled
    // true wins over Product_Has_DeformableMeshes true, which wins over the default prefab, and a
    // missing key counts as false. Every other mode gets the empty prefab.
    if (SimMode.Mode == SimuZen.SimulatorModes.Mode.Simulation) {
      if (Configuration.TryGetValue("Algorix_Enabled", out bool algoryxValue) && algoryxValue) {
        Container.BindInstance(settings.algoryxInfractionServicePrefab).WithId("infractions");
      } else {
        if (Configuration.TryGetValue("Product_Has_DeformableMeshes", out bool machineryValue) &&
            machineryValue) {
          Container.BindInstance(settings.machineryInfractionServicePrefab).WithId("infractions");
        } else {
          Container.BindInstance(settings.infractionServicePrefab).WithId("infractions");
        }       
      }
    } else {
      Container.BindInstance(settings.emptyInfractionServicePrefab).WithId("infractions");
    }

    Container.BindIFactory<Infractions>().FromFactory<InfractionFactory>();
  }
  #endregion

  #region Installer properties

  public Settings settings;

  [Serializable]
  public class Settings {
    public Infractions infractionServicePrefab;
    public Infractions algoryxInfractionServicePrefab;
    public Infractions machineryInfractionServicePrefab;
    public Infractions emptyInfractionServicePrefab;
  }

  [SerializeField] private GameObject _replayInfractionService;
  #endregion
}
