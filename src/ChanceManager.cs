using System.Collections.Generic;
using UnityEngine;

public class ChanceManager {
    //Get chance %
    public static bool GetChance(int percent) {
        // Range(0,100) with ints returns 0..99, so 50 gives 50 winners out of 100, and 100 always
        // wins.
        int factor = UnityEngine.Random.Range(0, 100);
        return factor < percent;
    }
}

public static class Yielder {
    /// <summary>
    /// Caches one WaitForSeconds per exact float key, so nearby values such as 0.3 and 0.30001 each
    /// get their own entry.
    /// </summary>
    private static Dictionary<float, WaitForSeconds> timeInterval = new Dictionary<float, WaitForSeconds>();

    public static WaitForSeconds Get(float time) {
        if (!timeInterval.ContainsKey(time))
            timeInterval.Add(time, new WaitForSeconds(time));
        return timeInterval[time];
    }
}
