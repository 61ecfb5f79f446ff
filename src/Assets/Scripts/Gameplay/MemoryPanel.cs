/*
 * Lists memory panel levels, where zero means no level.
 */
using UnityEngine;

public enum enumMemoryPanel
{
	PANEL_MEMORY_LEVEL_NONE = 0x0,
	PANEL_MEMORY_LEVEL_01 = 0x1,
	PANEL_MEMORY_LEVEL_02 = 0x2
};
