/*
 * Holds a water-wave sprite and the wave, up, down and random-range values; its methods have empty
 * bodies.
 */
using UnityEngine;

public class ObstacleCanoeSlalom : MonoBehaviour {
  public PackedSprite sprWaterWave;
  public float wavePosY;
  public float upY;
  public float downY;
  public float randomRange;
  GameObject obstacleGFX;
  
  void GoUp() {
  }
  
  void GoDown() {
  }
  
  void Start () {
  }
}
