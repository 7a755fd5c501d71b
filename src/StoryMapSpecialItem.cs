using TMPro;
using UnityEngine;

/// <summary>
/// The special map of a zone on the story map, open once its zone is. A play costs one ticket:
/// the free one restored each server day or a purchased one, the purchased ones spent first
/// (Global.GoGameScene calls PrefData.MinusPlaySpecialTimes). With no ticket left it refuses to
/// start.
/// </summary>
public class StoryMapSpecialItem : StoryMapItem
{
    [SerializeField] private TextMeshProUGUI txtTicket;

    private ZoneName zone;

    public void UpdateData(ZoneName zone, bool locked)
    {
        this.zone = zone;
        UpdateLockStatus(locked);
        txtTicket.text = $"Tickets: {PrefData.GetTotalSpecialTicket(zone)}";
    }

    /// <summary>
    /// Sets special mode for this zone and opens the equipment panel, whose Start Battle spends the
    /// ticket.
    /// </summary>
    public override void OnClicked()
    {
        if (PrefData.GetTotalSpecialTicket(zone) <= 0)
        {
            NotificationText.Instance.Show("No ticket left for this special map!", NotificationText.NoticeType.Error);
            return;
        }

        Global.Instance.SetSpecialMode(zone);
        Menu.Instance.ShowEquipmentPanel(this);
    }
}
