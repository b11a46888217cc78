/*
 * Byte constants for the maximum player count, game kinds matching Game_Type, and gender codes 1
 * and 2.
 */
using UnityEngine;

public class gid : MonoBehaviour {

  public const byte Max_UserCnt=5;

  public const byte Baduk=0;
  public const byte Poker=1;
  public const byte Matgo=2;
  public const byte Stand=3;

  public const byte Male=1;
  public const byte Famale=2;
}
