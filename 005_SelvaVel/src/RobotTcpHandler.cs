/*
 * Holds no state and defines nothing beyond an empty constructor.
 */
using DotNetty.Buffers;
using DotNetty.Common.Utilities;
using DotNetty.Transport.Channels;

public class RobotTcpHandler
{
    public RobotTcpHandler()
    {

    }
}
