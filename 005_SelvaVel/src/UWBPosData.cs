/// <summary>
/// Plain field holder for one robot's position sample in a game, with yaw and RFID-related bytes.
/// </summary>
public class UWBPosData
{
    public float passTime;
    public long gameId;
    public byte robotId;
    public float x;
    public float y;
    public float z;
    public float yaw;

    public byte effect;
    public byte rfidType;
    public byte subType;
    public byte cardId;
}
