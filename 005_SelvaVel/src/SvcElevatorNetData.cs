/// <summary>
/// Data subclass adding nothing to ElevatorNetData; the elevator's synced rdata.
/// </summary>
public class SvcElevatorNetData : ElevatorNetData
{
    public SvcElevatorNetData()
    {

    }
}
