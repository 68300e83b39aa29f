/// <summary>
/// Declares one ServiceObject subclass per service kind. Each parameterless constructor only passes
/// its ServiceType value, cast to uint, to the base class. Deriving from one of these, as
/// RecordManager does from GameServiceObject, fixes that object's service type.
/// </summary>
public class ChatServiceObject : ServiceObject
{
    public ChatServiceObject()
        : base((uint)ServiceType.ChatObject)
    {
    }
}

public class DataSyncServiceObject : ServiceObject
{
    public DataSyncServiceObject()
        : base((uint)ServiceType.DataSyncObject)
    {

    }
}

public class GameServiceObject : ServiceObject
{
    public GameServiceObject()
        : base((uint)ServiceType.GameObject)
    {
    }
}

public class GateServiceObject : ServiceObject
{
    public GateServiceObject()
        : base((uint)ServiceType.GateObject)
    {
    }
}

public class OBServiceObject : ServiceObject
{
    public OBServiceObject()
       : base((uint)ServiceType.OBServeObject)
    {
    }
}

public class LoginServiceObject : ServiceObject
{
    public LoginServiceObject()
        : base((uint)ServiceType.LogionObject)
    {
    }
}

public class SQLServiceObject : ServiceObject
{
    public SQLServiceObject()
        : base((uint)ServiceType.SQLObject)
    {
    }
}
