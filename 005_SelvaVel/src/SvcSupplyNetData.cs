/// <summary>
/// Data subclass adding nothing to SupplyNetData; a supply's synced rdata.
/// </summary>
public class SvcSupplyNetData : SupplyNetData
{
    public SvcSupplyNetData()
    {

    }
}
