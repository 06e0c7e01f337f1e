/*
 * Lists screen states; IN is zero, so unset fields default to IN, not NONE.
 */
using UnityEngine;

public enum SCREEN_STATE
{
  IN,
  OPEN,
  CLOSE,
  NONE,
}
