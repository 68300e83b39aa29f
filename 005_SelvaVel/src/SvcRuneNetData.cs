/// <summary>
/// Data subclass adding nothing to RuneNetData; a rune's synced rdata.
/// </summary>
public class SvcRuneNetData : RuneNetData
{
    public SvcRuneNetData()
    {

    }
}
