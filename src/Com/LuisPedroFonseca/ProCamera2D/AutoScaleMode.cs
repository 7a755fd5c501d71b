/*
 * Picks how an automatic scale value is rounded: not at all, floor, ceiling or nearest.
 */
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
	public enum AutoScaleMode
	{
		None,
		Floor,
		Ceil,
		Round
	}
}
