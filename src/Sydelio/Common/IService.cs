namespace Sydelio.Common
{
    /// <summary>
    /// Dependencies between services should be resolved in OnAwake, once every service exists.
    /// </summary>
    public interface IService
    {
        // Call it after all of services are awaked
        void OnAwake();
    }
}
