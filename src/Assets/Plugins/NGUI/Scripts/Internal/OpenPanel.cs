/*
 * Identifies which menu panel to open: default, options, market or level.
 */
using UnityEngine;

public enum enumOpenPanel
{
	PANEL_SELECT_DEFAULT = 0x0,
	PANEL_SELECT_OPTIONS = 0x1,
	PANEL_SELECT_MARKET = 0x2,
	PANEL_SELECT_LEVEL = 0x3
};
