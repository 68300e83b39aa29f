
/// <summary>
/// 屏幕录制控制
/// </summary>
public class ScreenRecorder : GameServiceObject
{
    public ScreenRecorder()
    {
        AddEvent(ProtoDef.ScreenHeartTick, OnHeartTick);
    }



    /// <summary>
    /// 心跳没有失联统一发送screen开始录制
    /// </summary>
    /// <param name="ev"></param>
    private void OnHeartTick(RecvProtoEvent ev)
    {
        // Echoes each received heartbeat with state set to 2 to both named screen clients and to
        // ids 180 through 189, twelve sends per heartbeat.
        Screen_Heart_Tick heart = (Screen_Heart_Tick)ev.proto;
        heart.state = 2;
        PostProto(ProtoDef.ScreenHeartTick, heart, UserID.ScreenVideoClient1);
        PostProto(ProtoDef.ScreenHeartTick, heart, UserID.ScreenVideoClient12);
        for (int i = 180; i <= 189; i++)
        {
            PostProto(ProtoDef.ScreenHeartTick, heart, i);
        }
    }
}
