/// <summary>
/// The material bag: the owned materials and the extractor, opened on the extractor tab of the bag
/// page it was opened from.
/// </summary>
public class MaterialBagPanel : BagPanelBase
{
    public MaterialShowUpPanel showUpPanel;

    /// <param name="data">The InventoryPageType of the extractor tab to open on.</param>
    public override void Show(object data = null, bool animated = true)
    {
        base.Show(data, animated);
        showUpPanel.Show();
        ShowTab(data is InventoryPageType tab ? tab : InventoryPageType.Sword);
    }

    public void ShowTab(InventoryPageType tab)
    {
        InventoryPageType = tab;
        showUpPanel.ShowTab(tab);
    }
}
