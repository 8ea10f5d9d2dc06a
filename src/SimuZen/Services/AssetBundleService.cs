/*
 * Declares an asset bundle service contract and an empty MonoBehaviour that implements it.
 */
using UnityEngine;

namespace SimuZen.Services {
  public interface IAssetBundleService {}
  public class AssetBundleService : MonoBehaviour, IAssetBundleService {}
}
