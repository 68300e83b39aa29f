/*
 * Keeps a table from userid to SessionItem that holds each peer's UDP endpoint, TCP channel, login
 * state and lock flag. All dictionary access goes through m_lock. AddLockedSession creates or
 * updates a locked entry when a peer first connects. The gate's force sends can reach the entry
 * while it is locked, and UnlockSession then opens it to checked sends. Ids at or above GROUPID
 * are rejected throughout.
 */
using System.Collections.Generic;
using System.Net;
using DotNetty.Transport.Channels;

/// <summary>
/// locked is true from AddLockedSession until UnlockSession, and checked sends skip the session
/// while it is set. A state of Login makes AddLockedSession refuse the userid.
/// </summary>
public class SessionItem {
    public int userid;
    public bool locked;
    public IPEndPoint udpEndPoint;
    public IChannel tcpChannel;
    public LoginStatus state;
    public EventWaiter wait = new EventWaiter();
	public bool isBot;
}

/// <summary>
/// robot session
/// </summary>
public class GateSession {	
	object m_lock = new object();
	Dictionary<int, SessionItem> mUserId2Session = new Dictionary<int, SessionItem>();
	
	public GateSession() {
		
	}

    /// <summary>
    /// Returns null for a group id or an absent userid.
    /// </summary>
    public SessionItem GetSession(int userid) {
        if(userid >= UserID.GROUPID) {
            return null;
        }
        lock(m_lock) {
			SessionItem session = null;
			bool isBot = mUserId2Session.TryGetValue(userid, out session);
			if (!isBot) {
				session = null;
			}
            return session;
        }
    }

	/// <summary>
	/// True only when the session exists and its state is Login.
	/// </summary>
	public bool GetServicesLogin(int robotId) {
		if (robotId >= UserID.GROUPID) {
			return false;
		}
		lock (m_lock) {
			SessionItem item = null;
			bool isBot = mUserId2Session.TryGetValue(robotId, out item);
			if (!isBot) {
				return false;
			}
			if (item.state == LoginStatus.Login) {
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Marks only an existing session as logged in, and returns false when there is none.
	/// </summary>
	public bool SetServicesLogin(int robotId) {
		if (robotId >= UserID.GROUPID) {
			return false;
		}
		lock (m_lock) {
			SessionItem item = null;
			bool isBot = mUserId2Session.TryGetValue(robotId, out item);
			if (isBot) {
				item.state = LoginStatus.Login;
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Returns true for any id below GROUPID, even when no session existed.
	/// </summary>
	public bool RemoveSession(int userid) {
        if(userid >= UserID.GROUPID) {
            return false;
        }

        lock(m_lock) {
			mUserId2Session.Remove(userid);
            return true;
        }
    }

	/// <summary>
	/// Scans every entry, so the last session bound to the channel wins. It returns -1 when the
	/// channel matches none.
	/// </summary>
	public int RemoveSessionByTcpChannel(IChannel channel) {
		lock(m_lock) {
			int userid = -1;
            foreach(var item in mUserId2Session) {
				if (item.Value.tcpChannel == channel) {
					userid = item.Key;
				}
			}
			mUserId2Session.Remove(userid);
            return userid;
        }
    }

    /// <summary>
    /// Refuses when an existing session is already in Login, and otherwise reuses or creates the
    /// entry. The first non-null endpoint or channel locks the session and resets its state to
    /// Offline; later calls only replace the endpoint or channel. For example, UDP first and TCP
    /// later both land on the same item. With both arguments null, an unlocked empty entry is
    /// created and true is returned.
    /// </summary>
    public bool AddLockedSession(int userid, IPEndPoint endPoint, IChannel channel) {
        if(userid >= UserID.GROUPID) {
            return false;
        }

		lock(m_lock) {
			SessionItem session = null;
			bool isBot = mUserId2Session.TryGetValue(userid, out session);
			
			if(isBot) {
				if(session == null)
				{
					Shell.LogError_Game(LogType.Log_GameProc, 0, "发现一个session:第一次或者第n重登录 :uid is {0}", userid);
				}
				if(session.state == LoginStatus.Login) {
					return false;
				}
			}

			if(session == null) {
				session = new SessionItem();
				mUserId2Session[userid] = session;
			}

            if(endPoint != null) {
                if(!session.locked) {
                    session.userid = userid;
                    session.locked = true;
                    session.state = LoginStatus.Offline;
                }
                session.udpEndPoint = endPoint;
            }

            if(channel != null) {
                if(!session.locked) {
                    session.userid = userid;
                    session.locked = true;
                    session.state = LoginStatus.Offline;
                }
                session.tcpChannel = channel;
            }

            return true;
        }
    }

    public bool AddLockedSession(int userid, IPEndPoint endPoint) {
        return AddLockedSession(userid, endPoint, null);
    }

    /// <summary>
    /// Clears the flag after GetSession has released m_lock.
    /// </summary>
    public void UnlockSession(int userid) {
        SessionItem session = GetSession(userid);
        if(session != null) {
            session.locked = false;
        }
    }
}
