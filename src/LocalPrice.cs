/// <summary>
/// A product's price as the store shows it to the player: the amount and the currency symbol.
/// </summary>
public class LocalPrice
{
    public decimal localizedPrice;
    public string symbol;

    public LocalPrice(decimal localizedPrice, string symbol)
    {
        this.localizedPrice = localizedPrice;
        this.symbol = symbol;
    }
}
