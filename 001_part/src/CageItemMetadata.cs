/*
 * Asset fields shared by cage items, including price and unlock level.
 */
using UnityEngine;

public class CageItemMetadata : ScriptableObject {
  public string type;
  public string id;
  public int number;
  public int price;
  public int unlockLevel;
}
