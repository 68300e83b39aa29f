/// <summary>
/// Data subclass adding nothing to BaseStationNetData; a base station's synced rdata.
/// </summary>
public class SvcBaseStationNetData : BaseStationNetData
{
    public SvcBaseStationNetData()
    {

    }
}
