/*
 * Student and instructor contracts, each with one memberless base class.
 */
namespace SimuZen {
  public interface IStudent {}
  public class BaseStudent : IStudent {}

  public interface IInstructor {}
  public class BaseInstructor : IInstructor {}
}
