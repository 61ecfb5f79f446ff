/*
 * Holds one level number shared program-wide, and two game modes.
 */
using UnityEngine;

internal struct structPlayerState
{
	public static int iLevel;
}

public enum enumGameMode
{
	GAME_MODE_NORMAL = 0x0,
	GAME_MODE_PUMPKIN = 0x1
};
