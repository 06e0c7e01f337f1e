/*
 * Lists swipe directions; NONE is zero, the default for unset values.
 */
using UnityEngine;

public enum POINTER_SWIPE
{
  NONE,
  LEFT,
  RIGHT,
  UP,
  DOWN
}
