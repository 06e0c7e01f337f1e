/*
 * Lists potion effects; NONE is zero, so unset fields read as NONE.
 */
using UnityEngine;

public enum POTION_TYPE
{
  NONE,
  SMALL_HEAL,
  FULL_HEAL,
  POISON,
  SLOW,
  SPEED,
  MAGIC_AND_COOLDOWN,
  EXPLOSION,
  SEE_MORE,
  SEE_LESS,
  RES_ENEMIES,
  DIZZY,
  SPELL_POWER,
  SPELL_DRAIN,
  HALLUCINATE
}
