/*
 * Keeps the gate's table of connected users, indexed directly by user id in a 200-slot array.
 * AddLockedSession fills a slot as locked until login completes, and UnlockSession and LockSession
 * toggle the flag. Removal by id closes the channel, posts a status-2 notice to the game service
 * and clears the slot. RemoveSessionByTcpChannel closes and clears but only returns the id, so the
 * caller must notify.
 */
using System.Net;
using DotNetty.Transport.Channels;

public class GateSession
{
    const int m_maxRoomSession = 200;
    const int m_maxTempSession = 200;
    SessionItem[] m_session = new SessionItem[200];

    /// <summary>
    /// 添加一条锁定的session，
    /// 在客户端登陆成功后解除锁定
    /// </summary>
    public bool AddLockedSession(int _userid, EndPoint _udpEndPoint, IChannel _tcpChannel)
    {
        SessionItem item = new SessionItem();
        item.locked = true;
        item.userid = _userid;
        item.udpEndPoint = _udpEndPoint;
        item.tcpChannel = _tcpChannel;

        // A free slot is taken at once. An occupied slot is replaced only when both entries have
        // TCP channels from the same remote IP address, ignoring the port. A different host gets
        // false.
        if (m_session[_userid] == null)
        {
            m_session[_userid] = item;
            return true;
        }
        else
        {
            if (_tcpChannel != null && m_session[_userid].tcpChannel != null)
            {
                if(((IPEndPoint)_tcpChannel.RemoteAddress).Address.Equals(((IPEndPoint)m_session[_userid].tcpChannel.RemoteAddress).Address))
                {
                    m_session[_userid] = item;
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 上锁一个Session
    /// </summary>
    public void LockSession(int _userid)
    {
        // Ids outside 1..199 are ignored here.
        if (_userid <= 0 || _userid >= m_maxRoomSession )
            return;

        if (m_session[_userid] == null)
            return;
        m_session[_userid].locked = true;
    }

    public SessionItem GetSession(int _userid)
    {
        return m_session[_userid];
    }

    /// <summary>
    /// 解锁一个Sessiion
    /// </summary>
    public void UnlockSession(int _userid)
    {
        if (m_session[_userid] == null)
            return;
        m_session[_userid].locked = false;
    }

    /// <summary>
    /// 移除一条Session
    /// </summary>
    public void RemoveSession(int _userid)
    {
        if (m_session[_userid] != null)
        {
            if (m_session[_userid].tcpChannel != null)
            {
                ClientStatusNotifyEvent e = new ClientStatusNotifyEvent(_userid);
                e.clientID = _userid;
                e.status = 2;
                GateManager.Instance.PostEvent(ServiceID.Game, e);

                m_session[_userid].tcpChannel.CloseAsync();
                m_session[_userid].tcpChannel = null;
            }
        }
        // The slot is cleared and logged even when it was already empty.
        m_session[_userid] = null;
        Shell.LogWarning_Game(LogType.Log_Robot, _userid, string.Format("清除User {0}的Session", _userid));
    }

    /// <summary>
    /// 根据TCPChanel来拿掉一条session
    /// </summary>
    public int RemoveSessionByTcpChannel(IChannel _channel)
    {
        int clientid = -1;
        if (_channel == null)
            return clientid;

        // The scan compares channel references and the first match wins. It returns -1 when no
        // session owns the channel.
        for (int i = 0; i < m_maxRoomSession; i++)
        {
            if (m_session[i] != null && _channel == m_session[i].tcpChannel)
            {
                clientid = i;
                m_session[i].tcpChannel.CloseAsync();
                m_session[i].tcpChannel = null;
                m_session[i] = null;
                break;
            }
        }

        return clientid;
    }

    /// <summary>
    /// 清理所有的RoomSession
    /// </summary>
    public void ClearSession()
    {
        // Slots are dropped without closing their channels or notifying the game service.
        for (int i = 0; i < m_maxRoomSession; i++)
        {
            m_session[i] = null;
        }
    }

    public int GetUserIdByChannel(IChannel channel)
    {
        int userid = -1;

        for (int i = 0; i < m_session.Length; i++)
        {
            if (m_session[i] != null && m_session[i].tcpChannel == channel)
            {
                userid = i;
                break;
            }
        }
        return userid;
    }
}

public class SessionItem
{
    public bool locked;
    public int userid;
    public uint robotIdentifier;
    public EndPoint udpEndPoint;
    public IChannel tcpChannel;
}
