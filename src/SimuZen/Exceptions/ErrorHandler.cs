/*
 * Declares three memberless types: a resolver class, and a handler interface with its class.
 */
namespace SimuZen.Exceptions {
  public class ErrorResolver {}

  public interface IErrorHandler {}
  public class ErrorHandler : IErrorHandler {}
}
