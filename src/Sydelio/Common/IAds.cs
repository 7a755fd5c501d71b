/*
 * Contract for an ad source: request an ad, check whether it is loaded or still requesting, show
 * it with delays and completion or skip-or-fail callbacks, and close it.
 */
using System;

namespace Sydelio.Common
{
    public interface IAds
    {
        void Request();
        void Close();
        void Show(string position, Action onAdCompleted, Action onSkipOrFailed, double delayOpen, double delayAction);
        bool IsLoaded(bool logIfNotLoaded = false);
        bool IsRequesting();
    }
}
