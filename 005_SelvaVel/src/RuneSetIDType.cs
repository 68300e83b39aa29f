/// <summary>
/// Rune control ids for set-id, self-check and reset.
/// </summary>
public class RuneSetIDType
{

    public const int SETID = 1;				//set id
    public const int SelfCheck = 2;				    //self check
    public const int Reset = 3;				    //reset
}
