/*
 * Defines pooling contracts: a factory that creates T, a pool that spawns T and returns a bool
 * from despawning, objects that despawn themselves, and poolables tracking spawn state.
 */
namespace Sydelio.Common
{
    public interface IObjectFactory<T>
    {
        T Create();
    }

    public interface IPoolType
    {
        void Despawn();
    }

    // A simple pool
    public interface IPool<T>
    {
        T Spawn();

        bool Despawn(T obj);
    }

    public interface IPoolable
    {
        void OnSpawned();

        bool IsSpawned { get; set; }
    }
}
