/*
 * Eight coordinate-system choices: screen or local space, each in four units.
 */
using UnityEngine;

public enum TouchCoordSys
{
	SCREEN_PX = 0, 
	SCREEN_NORMALIZED, 
	SCREEN_CM, 
	SCREEN_INCH, 
	LOCAL_PX, 
	LOCAL_NORMALIZED, 
	LOCAL_CM, 
	LOCAL_INCH
}
