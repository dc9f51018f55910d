/*
 * Basket data: experience per wool is round(10 times expRate), so 1.5 gives 15.
 */
using UnityEngine;

public class BasketMetadata : CageItemMetadata {
  public float expRate = 1.0f;

  public int expPerWool {
    get { return Mathf.RoundToInt(10 * expRate); }
  }
}
