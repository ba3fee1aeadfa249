/*
 * Flower product asset type built on the generic ProductSo base.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ProductSoFlower", menuName = "GameMain/Factory/Product/ProductFlower", order = 1)]
public class ProductSoFlower : ProductSo<ProductSoFlower> { }
