/*
 * Open and close states, and door or fence kinds, for hiding obstacles.
 */
using UnityEngine;

public enum HidingObstacleState
{
	OBSTACLE_IDLE = 0x0,
	OBSTACLE_OPEN = 0x1,
	OBSTACLE_OPENED = 0x2,
	OBSTACLE_CLOSE = 0x3
};

public enum HidingObstacleType
{
	OBSTACLE_NONE = 0x0,
	SINGLE_DOOR = 0x1,
	DOUBLE_DOOR = 0x2,
	OBSTACLE_FENCE = 0x3
};
