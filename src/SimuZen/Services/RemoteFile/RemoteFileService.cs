/*
 * A remote file manager, a remote file contract and its class, all memberless.
 */
namespace SimuZen.Services.RemoteFile {
  public class RemoteFileManager {}

  public interface IRemoteFileService {}
  public class RemoteFileService : IRemoteFileService {}
}
