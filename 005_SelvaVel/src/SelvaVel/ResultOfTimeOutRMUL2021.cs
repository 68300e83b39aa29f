/*
 * Picks the winner when time runs out by comparing three measures in order and stopping at the
 * first one that differs. First it compares base HP (robot 10 vs robot 110), then sentry HP (robot
 * 7 vs robot 107), then total team damage (RedHits vs BlueHits). Winner 1 goes to the side with
 * the higher value in robot 10, robot 7 or RedHits, and Winner 2 to the other side. If all three
 * are equal, Winner is set to 3, a draw.
 */
using System.CodeDom.Compiler;
using System.Runtime;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Net.Sockets;
using System.Timers;

using DotNetty.Buffers;
using DotNetty.Common.Internal.Logging;
using DotNetty.Transport.Channels;
using DotNetty.Transport.Channels.Sockets;
using DotNetty.Common;
using DotNetty.Transport.Bootstrapping;

using Newtonsoft.Json;
using Google.Protobuf;
using Google.Protobuf.Collections;

using ClosedXML.Excel;

using MySql.Data.MySqlClient;

using System.Xml.Serialization;

using System.Data.SQLite;

using System.Reflection.Emit;

namespace SelvaVel
{
	public class ResultOfTimeOutRMUL2021 : BaseResultCondition
	{
		/// <summary>
		/// The order of the three checks is the priority order. For example, base HP of 500 against
		/// 300 decides the match even if sentry HP and damage favour the other side.
		/// </summary>
		public override void ExcCalculateGameResult()
		{
            if (IsWinByBaseHp())
                return;

            if (IsWinByGuardHp())
                return;

            if (IsWinByTeamDamage())
                return;

            //都推平了，平局
            m_data.Winner = 3;
            m_data.WinReason = "双方基地剩余血量、哨兵血量、全队伤害血量一致，平局";
        }

        /// <summary>
        /// Both branches set the same reason ID, 5, and differ only in Winner. Equal HP returns
        /// false and leaves m_data untouched.
        /// </summary>
        bool IsWinByBaseHp()
        {
            //基地血量优先
            if (m_data.robots[10].curhp > m_data.robots[110].curhp)
            {
                m_data.Winner = 1;
                m_data.winReasonID = 5;
                m_data.WinReason = "时间到、按基地血量判定";
                return true;
            }
            else if (m_data.robots[10].curhp < m_data.robots[110].curhp)
            {
                m_data.Winner = 2;
                m_data.winReasonID = 5;
                m_data.WinReason = "时间到、按基地血量判定";
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Reached only when base HP is tied. Either branch sets reason ID 16.
        /// </summary>
        bool IsWinByGuardHp()
        {
            //哨兵血量
            if (m_data.robots[7].curhp > m_data.robots[107].curhp)
            {
                m_data.Winner = 1;
                m_data.winReasonID = 16;
                m_data.WinReason = "时间到、双方基地剩余血量一致，哨兵血量剩余高的一方获胜";
                return true;
            }
            else if (m_data.robots[7].curhp < m_data.robots[107].curhp)
            {
                m_data.Winner = 2;
                m_data.winReasonID = 16;
                m_data.WinReason = "时间到、双方基地剩余血量一致，哨兵血量剩余高的一方获胜";
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Both totals are read as float before comparing. A tie returns false and leads to the
        /// draw set in ExcCalculateGameResult.
        /// </summary>
        bool IsWinByTeamDamage()
        {
            //全队伤害血量
            float red = m_data.RedHits;
            float blue = m_data.BlueHits;
            if (red > blue)
            {
                m_data.winReasonID = 17;
                m_data.WinReason = "双方基地剩余血量、哨兵血量一致，全队伤害血量高的一方获胜";
                m_data.Winner = 1;
                return true;
            }
            else if (red < blue)
            {
                m_data.winReasonID = 17;
                m_data.WinReason = "双方基地剩余血量、哨兵血量一致，全队伤害血量高的一方获胜";
                m_data.Winner = 2;
                return true;
            }
            else
                return false;
        }
    }
}
