/*
 * A product service contract and an empty global MonoBehaviour implementing it.
 */
using UnityEngine;

namespace SimuZen.Services.ProductService {
  public interface IProductService {}
  public class ProductService : MonoBehaviour, IGlobalService, IProductService {}
}
