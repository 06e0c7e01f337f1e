/*
 * Lists trigger modes; NONE is zero, the default for unset values.
 */
using UnityEngine;

public enum PROC_TYPE
{
  NONE,
  EVERY_X_SHOTS,
  EVERY_X_SECONDS,
  CONSTANTLY,
  RANDOMLY
}
