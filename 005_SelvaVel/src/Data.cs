
/// <summary>
/// Codes for silo door commands and silo floor states: open is 0 and close is 1.
/// </summary>
public class SiloCtrlCmd
{
    public const int OPEN_SILO = 0;
    public const int CLOSE_SILO = 1;
}

public class SiloFloorStatus
{
    public const int FLOOR_OPEN = 0;
    public const int FLOOR_CLOSE = 1;
}
