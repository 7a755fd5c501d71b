// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): the network answers the game a
// frame after it is asked, through the frame loop, as the plug-in sends its events later on the main
// thread. A new scene drops what is still waiting.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    internal static class AdCallbacks
    {
        private static readonly List<Action> pending = new List<Action>();

        static AdCallbacks()
        {
            Engine.FrameUpdated += RunPending;
            Engine.Cleared += pending.Clear;
        }

        internal static void Post(Action action)
        {
            pending.Add(action);
        }

        private static void RunPending()
        {
            List<Action> due = pending.ToList();
            pending.Clear();
            foreach (Action action in due)
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
