/*
 * Declares the hook contracts for camera movement: changers and overriders for position and size
 * deltas, plus pre-move and post-move steps. Each hook exposes a settable integer order and takes
 * the frame's deltaTime. UpdateType picks whether the work runs in LateUpdate, in FixedUpdate or
 * on manual calls.
 */
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
	// Positions
	public interface IPositionDeltaChanger
	{
		int PDCOrder { get; set; }

		Vector3 AdjustDelta(float deltaTime, Vector3 originalDelta);
	}

	public interface IPositionOverrider
	{
		int POOrder { get; set; }

		Vector3 OverridePosition(float deltaTime, Vector3 originalPosition);
	}


	// Sizes
	public interface ISizeDeltaChanger
	{
		int SDCOrder { get; set; }

		float AdjustSize(float deltaTime, float originalDelta);
	}

	public interface ISizeOverrider
	{
		int SOOrder { get; set; }

		float OverrideSize(float deltaTime, float originalSize);
	}


	// General
	public interface IPreMover
	{
		int PrMOrder { get; set; }
		
		void PreMove(float deltaTime);
	}
	
	public interface IPostMover
	{
		int PMOrder { get; set; }
		
		void PostMove(float deltaTime);
	}

    public enum UpdateType
    {
        LateUpdate,
        FixedUpdate,
        ManualUpdate
    }
}
