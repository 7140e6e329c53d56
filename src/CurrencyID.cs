/// <summary>
/// Currency names that key the amount and cap maps in Currencies.
/// </summary>
public enum CurrencyID
{
    Energy,
    Premium
}
