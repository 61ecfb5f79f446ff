/*
 * Kinds of hit effect: rabbit hit, wooden door hit, or explosion.
 */
using UnityEngine;

public enum EnumEffectType
{
	HIT_TO_RABBIT = 0x0,
	HIT_TO_WOOD_DOOR = 0x1,
	HIT_BOOM = 0x2
};
