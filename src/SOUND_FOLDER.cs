/*
 * Lists sound categories; NONE is zero, the default for unset values.
 */
using UnityEngine;

public enum SOUND_FOLDER
{
  NONE,
  Music,
  Enemies,
  Gameplay,
  UI,
  Unused,
  voice,
  laughs
}
