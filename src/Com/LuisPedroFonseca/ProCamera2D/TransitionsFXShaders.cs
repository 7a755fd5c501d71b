/*
 * Lists the shader styles a transition effect can use.
 */
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
	public enum TransitionsFXShaders
	{
		Fade,
		Circle,
		Shutters,
		Wipe,
		Blinds,
		Texture
	}
}
