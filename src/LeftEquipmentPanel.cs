/*
 * Fills the pre-battle left panel with a zone and level heading and one row per level mission,
 * hiding the rows that are not used.
 */
using TMPro;
using UnityEngine;

public class LeftEquipmentPanel : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI label;


    [SerializeField] MonsterItemEquipment[] monsters;

    /// <summary>
    /// {0} is the zone number, {1} the zone name and {2} the level, with the level shown at 80%
    /// size.
    /// </summary>
    string formatLabel = "Zone {0} : {1}\n<size=80%>Level {2}</size>";

    public void SetUpDisplayPreBattle(SMLevelMission levelMission)
    {
        string zoneName = PrefData.GetZoneName(levelMission.zone).ToString();
        string levelName = levelMission.level.ToString();
        label.text = string.Format(formatLabel, levelMission.zone, zoneName, levelName);

        // Row i shows mission i, so monsters must have at least as many rows as there are
        // missions.
        for (int i = 0; i < levelMission.ListMission.Count; i++)
        {
            monsters[i].gameObject.SetActive(true);
            var mission = levelMission.ListMission[i];
            monsters[i].SetInfor(mission.GetDescription(), mission.GetQuantity(false), mission.GetTargetIcon(), mission.GetStar());
        }

        var amount = monsters.Length - levelMission.ListMission.Count;
        // Hides the trailing rows. With 4 rows and 2 missions, amount is 2 and rows 3 and 2 are
        // hidden.
        for (int i = monsters.Length - 1; i > monsters.Length - 1 - amount; i--)
        {
            monsters[i].gameObject.SetActive(false);
        }
    }
}
