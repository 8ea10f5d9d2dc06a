/*
 * One training manager contract with two memberless global-service classes; the editor one is
 * expected in Training Manager installs.
 */
namespace SimuZen.Services.TrainingManager {
  public interface ITrainingManagerGlobalService {}
  public class TrainingManagerGlobalService : IGlobalService, ITrainingManagerGlobalService {}
  public class TrainingManagerEditorGlobalService : IGlobalService, ITrainingManagerGlobalService {}
}
