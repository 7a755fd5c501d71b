using System;
using System.Collections.Generic;

/// <summary>
/// One stretch of a level. A section without a boss holds EnemyTypeID.E0 (or 0) in Boss.
/// </summary>
[Serializable]
public class MapSection
{
    public List<MapEnemy> Enemies = new List<MapEnemy>();
    public MapEnemy Boss = new MapEnemy { Id = EnemyTypeID.E0 };
}
