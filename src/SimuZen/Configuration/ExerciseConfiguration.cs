/*
 * Declares an empty interface and a class that implements it.
 */
namespace SimuZen.Configuration {
  public interface IExerciseConfiguration {}
  public class ExerciseConfiguration : IExerciseConfiguration {}
}
