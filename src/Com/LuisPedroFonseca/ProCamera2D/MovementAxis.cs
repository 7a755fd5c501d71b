/*
 * Picks the pair of world axes that camera movement runs on.
 */
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
	public enum MovementAxis
	{
		XY,
		XZ,
		YZ
	}
}
