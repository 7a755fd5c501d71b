/*
 * Exposes a read-only current count that others can observe.
 */
namespace Sydelio.Common
{
    public interface ICountObserveAble
    {
        int CurCount { get; }
    }
}
