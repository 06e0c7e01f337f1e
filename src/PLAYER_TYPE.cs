/*
 * Lists player kinds; NONE is zero, so any unset field of this type reads NONE.
 */
using UnityEngine;

public enum PLAYER_TYPE
{
  NONE, //0
  SCAR, //1
  SEEKER, //2
  PRIEST, //3
  BRAWLER, //4
  EMBALMER, //5
  EYE, //6
  SCIENTIST, //7
  SKELETON_KING, //8
  SLIME, //9
  STARCREEP, //10
  SUCCUBUS, //11
  PUMPKIN, //12
  DEMON_RED,  //13
  DEMON_BLUE, //14
  HORROR  //15
}
