/*
 * Lists four bullet types, numbered zero to three in order.
 */
using UnityEngine;

public enum enumBulletType
{
	BULLET_TYPE_PUMPKIN = 0x0,
	BULLET_TYPE_WATERMELON = 0x1,
	BULLET_TYPE_APPLE = 0x2,
	BULLET_TYPE_04 = 0x3
};
