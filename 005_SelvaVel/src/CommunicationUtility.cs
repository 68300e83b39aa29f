/*
 * Builds, on first use, a lookup table from communication IDs to CommunicationItem records for
 * every robot and client station of both teams. Lookups through the indexer or GetData return null
 * for unknown IDs instead of throwing.
 */
using System.Collections.Generic;


public class CommunicationUtility
{
    /// <summary>
    /// Created on first access to Instance and reused for every later access.
    /// </summary>
    private static CommunicationUtility self;
    private Dictionary<int, CommunicationItem> data;

    public static CommunicationUtility Instance
    {
        get
        {
            if (self == null)
                self = new CommunicationUtility();
            return self;
        }
    }

    /// <summary>
    /// Robot entries (type 1) use IDs 1–9 for red and 101–109 for blue, with userid equal to the
    /// ID. Client entries (type 2) use IDs 257–263 and 357–363 and map to userid 41–47 and 51–57,
    /// so 259, the red No.3 infantry client, maps to 43. Team is 1 for red and 2 for blue, matching
    /// the titles. Dictionary.Add throws on a repeated key, so each ID may appear only once.
    /// </summary>
    private CommunicationUtility()
    {
        data = new Dictionary<int, CommunicationItem>();
        data.Add(1, new CommunicationItem(1, 1, 1, 1, "[红方英雄机器人]"));
        data.Add(2, new CommunicationItem(2, 1, 1, 2, "[红方工程机器人]"));
        data.Add(3, new CommunicationItem(3, 1, 1, 3, "[红方3号步兵机器人]"));
        data.Add(4, new CommunicationItem(4, 1, 1, 4, "[红方4号步兵机器人]"));
        data.Add(5, new CommunicationItem(5, 1, 1, 5, "[红方5号步兵机器人]"));
        data.Add(6, new CommunicationItem(6, 1, 1, 6, "[红方飞机机器人]"));
        data.Add(7, new CommunicationItem(7, 1, 1, 7, "[红方哨兵机器人]"));
        data.Add(8, new CommunicationItem(8, 1, 1, 8, "[红方飞镖架]"));
        data.Add(9, new CommunicationItem(9, 1, 1, 9, "[红方雷达]"));
        data.Add(101, new CommunicationItem(101, 1, 2, 101, "[蓝方英雄机器人]"));
        data.Add(102, new CommunicationItem(102, 1, 2, 102, "[蓝方工程机器人]"));
        data.Add(103, new CommunicationItem(103, 1, 2, 103, "[蓝方3号步兵机器人]"));
        data.Add(104, new CommunicationItem(104, 1, 2, 104, "[蓝方4号步兵机器人]"));
        data.Add(105, new CommunicationItem(105, 1, 2, 105, "[蓝方5号步兵机器人]"));
        data.Add(106, new CommunicationItem(106, 1, 2, 106, "[蓝方飞机机器人]"));
        data.Add(107, new CommunicationItem(107, 1, 2, 107, "[蓝方哨兵机器人]"));
        data.Add(108, new CommunicationItem(108, 1, 2, 108, "[蓝方飞镖架]"));
        data.Add(109, new CommunicationItem(109, 1, 2, 109, "[蓝方雷达]"));
        data.Add(257, new CommunicationItem(257, 2, 1, 41, "[红方英雄客户端]"));
        data.Add(258, new CommunicationItem(258, 2, 1, 42, "[红方工程客户端]"));
        data.Add(259, new CommunicationItem(259, 2, 1, 43, "[红方3号步兵客户端]"));
        data.Add(260, new CommunicationItem(260, 2, 1, 44, "[红方4号步兵客户端]"));
        data.Add(261, new CommunicationItem(261, 2, 1, 45, "[红方5号步兵客户端]"));
        data.Add(262, new CommunicationItem(262, 2, 1, 46, "[红方飞机客户端]"));
        data.Add(263, new CommunicationItem(263, 2, 1, 47, "[红方哨兵客户端]"));
        data.Add(357, new CommunicationItem(357, 2, 2, 51, "[蓝方英雄客户端]"));
        data.Add(358, new CommunicationItem(358, 2, 2, 52, "[蓝方工程客户端]"));
        data.Add(359, new CommunicationItem(359, 2, 2, 53, "[蓝方3号步兵客户端]"));
        data.Add(360, new CommunicationItem(360, 2, 2, 54, "[蓝方4号步兵客户端]"));
        data.Add(361, new CommunicationItem(361, 2, 2, 55, "[蓝方5号步兵客户端]"));
        data.Add(362, new CommunicationItem(362, 2, 2, 56, "[蓝方飞机客户端]"));
        data.Add(363, new CommunicationItem(363, 2, 2, 57, "[蓝方哨兵客户端]"));
    }

    /// <summary>
    /// Same lookup as GetData; for example, this[10] returns null because 10 is not in the table.
    /// </summary>
    public CommunicationItem this[int id]
    {
        get
        {
            if (data.ContainsKey(id))
                return data[id];
            else
                return null;
        }
    }

    public CommunicationItem GetData(int id)
    {
        if (data.ContainsKey(id))
            return data[id];
        else
            return null;
    }
}

/// <summary>
/// Plain record: id is the table key, type 1 marks a robot and 2 a client, team 1 is red and 2
/// blue, userid is the mapped user ID, and title is the display label.
/// </summary>
public class CommunicationItem
{
    public int id;
    public int type;
    public int team;
    public int userid;
    public string title;

    public CommunicationItem(int _id, int _type, int _team, int _userid, string _title)
    {
        id = _id;
        type = _type;
        team = _team;
        userid = _userid;
        title = _title;
    }
}
