/*
 * Values index Music.MusicClip; MUSIK_NULL (-1) means no track.
 */
using UnityEngine;
public enum enumMusikType
{
	MUSIK_NULL = -0x1,
	MUSIK_MENU = 0x0,
	MUSIK_THEME_1 = 0x1,
	MUSIK_THEME_2 = 0x2,
	MUSIK_AMBIENT_01 = 0x3,
	MUSIK_LAST = 0x4
};
