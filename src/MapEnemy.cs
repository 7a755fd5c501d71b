/*
 * A serializable entry naming one enemy type by its EnemyTypeID.
 */
using System;

[Serializable]
public class MapEnemy
{
    public EnemyTypeID Id;
}
