/// <summary>
/// Holds the fields of one bullet-release record sent with SupplyNotifyRecordEvent.
/// </summary>
public class SupplyRecord
{
    public long gameID;
    public float gametime;
    public int userId;
    public int supplyId;
    public int bullet;
    public int freedBox;
    public int orderBox;
}
