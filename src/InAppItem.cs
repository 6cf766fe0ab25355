/// <summary>
/// A serializable catalog entry: product id, kind and rewarded coins.
/// </summary>
[System.Serializable]
public class InAppItem
{
    public enum IAP_Type
    {
        Consumable, Non_Consumable, Subscription
    }

    public string IAP_ID;
    public IAP_Type Type;
    public int Rewarded_Coins;
}
