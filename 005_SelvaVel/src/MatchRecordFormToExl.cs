/*
 * Collects per-round results of a two-team match from DataManager and writes them into a copy of
 * an Excel template using ClosedXML. One lazily created instance keeps the data across rounds.
 * StartWriteMatchRecordFormToExl stores the current round's figures in slot roundNumber of
 * six-entry arrays, then calls WriteMatchRecordFormToExl, which fills every round from 1 up to the
 * current one. Data is wiped when a new match id appears or the id is 0, so rounds of one match
 * accumulate in one sheet. The output folder comes from MatchRecordConfig when its first path is
 * non-empty, otherwise from a folder on the desktop.
 */
using ClosedXML.Excel;
using System;
using System.Collections.Generic;
using System.IO;

public class MatchRecordFormToExl
{
    /// <summary>
    /// Each array is indexed by round number 0 to 5, but only indices 1 to roundNumber are written
    /// to the sheet.
    /// </summary>
    public struct teamData     //记录一只队伍全场的数据
    {
        public string name;                     //队伍名称
        public int[] baseRemainingHP;            //基地剩余血量
        public int[] totalDamageOutput;         //伤害输出量
        public int[] GuardRemainingHP;          //前哨战血量
        public int[] outputRemainingHP;         //输出血量
        public int[] teamRemainingHP;           //队伍血量             
        public int[] numberOfViolationsLevel1;  //一级违规边数
        public int[] numberOfViolationsLevel2;  //二级违规边数
        public int[] numberOfViolationsLevel3;  //三级违规边数
        public int[] numberOfViolationsLevel4;  //四级违规边数

    }

    long matchID = 0;
    string matchFormat;                     //比赛赛制
    /// <summary>
    /// Six slots, indexed by round like the team arrays.
    /// </summary>
    public int[] winner = new int[6];                     //获胜方
    public string[] reasonToWin = new string[6];           //获胜原因
    string date;                            //比赛日期
    int endTIme;                          //比赛时长
    string judge;                           //裁判

    teamData redTeam;
    teamData blueTeam;

    int roundNumber;//回合数

    /// <summary>
    /// Private so that the only instance comes from Instance. Allocates all eighteen arrays, which
    /// StartWriteMatchRecordFormToExl and clearAllData index without null checks.
    /// </summary>
    private MatchRecordFormToExl()
    {
        //初始化数组
        redTeam.baseRemainingHP = new int[6];
        redTeam.totalDamageOutput = new int[6];
        redTeam.GuardRemainingHP = new int[6];
        redTeam.outputRemainingHP = new int[6];
        redTeam.teamRemainingHP = new int[6];
        redTeam.numberOfViolationsLevel1 = new int[6];
        redTeam.numberOfViolationsLevel2 = new int[6];
        redTeam.numberOfViolationsLevel3 = new int[6];
        redTeam.numberOfViolationsLevel4 = new int[6];

        blueTeam.baseRemainingHP = new int[6];
        blueTeam.totalDamageOutput = new int[6];
        blueTeam.GuardRemainingHP = new int[6];
        blueTeam.outputRemainingHP = new int[6];
        blueTeam.teamRemainingHP = new int[6];
        blueTeam.numberOfViolationsLevel1 = new int[6];
        blueTeam.numberOfViolationsLevel2 = new int[6];
        blueTeam.numberOfViolationsLevel3 = new int[6];
        blueTeam.numberOfViolationsLevel4 = new int[6];
    }

    /// <summary>
    /// The reset check runs before matchID is overwritten. If the stored id differs from webID, or
    /// webID is 0, all rounds are cleared, so a match with id 0 never keeps earlier rounds.
    /// </summary>
    public void StartWriteMatchRecordFormToExl()
    {
        //当webID不一样，说明不是一场比赛，如果有成绩单导出队伍名就会变成编号
        if (DataManager.Instance.webID != matchID||DataManager.Instance .webID==0)
        {
            //清除对象成员
            clearAllData();
        }

        matchID = DataManager.Instance.webID;
        matchFormat = "BO" + DataManager.Instance.totalRound;   //比赛赛制
        date = DateTime.Now.ToString("D");                          //比赛日期
        endTIme = DataManager.Instance.gameLast;                 //比赛时长

        roundNumber = DataManager.Instance.currentRound;
        // Rounds 6 and above are stored in slot 5 and overwrite it, because the arrays hold six
        // entries; for example, currentRound 7 stores into index 5.
        if (roundNumber >= 6)
            roundNumber = 5;               //回合数

        winner[roundNumber] = DataManager.Instance.Winner;                    //获胜方
        reasonToWin[roundNumber] = DataManager.Instance.WinReason;           //获胜原因

        redTeam.name = DataManager.Instance.teamInfo[0].team_name;           //队伍名称
        // Base, outpost and output HP come from robots entries 10, 7 and 11 for red and 110, 107
        // and 111 for blue. Team totals and violation counts come from teamInfo 0 and 1.
        redTeam.baseRemainingHP[roundNumber] = DataManager.Instance.robots[10].curhp;  //基地剩余血量
        redTeam.totalDamageOutput[roundNumber] = DataManager.Instance.teamInfo[0].totalHurt;//总伤害输出量
        redTeam.GuardRemainingHP[roundNumber] = DataManager.Instance.robots[7].curhp;//前哨战血量
        redTeam.outputRemainingHP[roundNumber] = DataManager.Instance.robots[11].curhp;//输出血量
        redTeam.teamRemainingHP[roundNumber] = DataManager.Instance.teamInfo[0].totalHP;         //队伍血量             
        redTeam.numberOfViolationsLevel1[roundNumber] = DataManager.Instance.teamInfo[0].warning1Count;  //一级违规边数
        redTeam.numberOfViolationsLevel2[roundNumber] = DataManager.Instance.teamInfo[0].warning2Count;  //二级违规边数
        redTeam.numberOfViolationsLevel3[roundNumber] = DataManager.Instance.teamInfo[0].warning3Count;  //三级违规边数
        redTeam.numberOfViolationsLevel4[roundNumber] = DataManager.Instance.teamInfo[0].warning4Count;  //四级违规边数

        blueTeam.name = DataManager.Instance.teamInfo[1].team_name;           //队伍名称
        blueTeam.baseRemainingHP[roundNumber] = DataManager.Instance.robots[110].curhp;  //基地剩余血量
        blueTeam.totalDamageOutput[roundNumber] = DataManager.Instance.teamInfo[1].totalHurt;//总伤害输出量
        blueTeam.GuardRemainingHP[roundNumber] = DataManager.Instance.robots[107].curhp;//前哨战血量
        blueTeam.outputRemainingHP[roundNumber] = DataManager.Instance.robots[111].curhp;//输出血量
        blueTeam.teamRemainingHP[roundNumber] = DataManager.Instance.teamInfo[1].totalHP;         //队伍血量             
        blueTeam.numberOfViolationsLevel1[roundNumber] = DataManager.Instance.teamInfo[1].warning1Count;  //一级违规边数
        blueTeam.numberOfViolationsLevel2[roundNumber] = DataManager.Instance.teamInfo[1].warning2Count;  //二级违规边数
        blueTeam.numberOfViolationsLevel3[roundNumber] = DataManager.Instance.teamInfo[1].warning3Count;  //三级违规边数
        blueTeam.numberOfViolationsLevel4[roundNumber] = DataManager.Instance.teamInfo[1].warning4Count;  //四级违规边数
        
        // Each call rewrites the whole output file, so the sheet carries all rounds stored so far.
        WriteMatchRecordFormToExl();
    }

    /// <summary>
    /// Builds the output path, checks that the template can be opened, fills its first worksheet
    /// and saves it under a new name. A template or output file that can't be opened is logged
    /// through Shell and ends the method.
    /// </summary>
    public void WriteMatchRecordFormToExl()
    {
        //写数据到成绩单

        string fpath1 = Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);
        string fpath0 = "./Config/RoboMasterMatchExl5.xlsx";

        List<MatchRecordConfigItem> itemList = MatchRecordConfig.GetConfig();
        string fpath2;
        string dirpath;

        string matchRandomID;
        // With no match id, a random number keeps repeated exports from sharing a name.
        // Next(1000000) gives 0 to 999999, and adding 233 yields 233 to 1000232. The id cell in
        // the sheet still receives matchID, which is 0 here.
        if (matchID == 0)
        {
            Random ran = new Random();
            int randKey = ran.Next(1000000);
            matchRandomID = (randKey + 233).ToString();
        }
        else
        {
            matchRandomID = matchID.ToString();
        }
     

        // Falls back to a RoboMaster成绩结算 folder on the desktop when no config is loaded, the
        // config has no rows, or its first path is empty. The file name joins the prefix, the date
        // as yyMMdd, the text matchID and the id.
        if ((itemList == null || itemList.Count == 0 ) || itemList[0].matchRecordPath == "")
        {
            fpath2 = Path.Combine(fpath1, "RoboMaster成绩结算", "RoboMaster成绩结算表" + DateTime.Now.ToString("yyMMdd") + "matchID" + matchRandomID + ".xlsx");
            dirpath = Path.Combine(fpath1, "RoboMaster成绩结算");
        }
        else
        {
            fpath2 = Path.Combine(itemList[0].matchRecordPath, "RoboMaster成绩结算表" + DateTime.Now.ToString("yyMMdd") + "matchID" + matchRandomID + ".xlsx");
            dirpath = itemList[0].matchRecordPath;
        }

        // CreateDirectory also creates any missing parent folders.
        if (!Directory.Exists(dirpath))
        {
            Directory.CreateDirectory(dirpath);
        }

        FileStream fs = null;

        try
        {
            // Opening the template first turns a missing or locked file into a logged message and
            // an early return. The stream is closed in finally either way, and the workbook opens
            // the file separately below.
            fs = new FileStream(fpath0, FileMode.Open, FileAccess.Read, FileShare.None);
        }
        catch
        {
            Shell.LogSuc_Game(LogType.Log_Other,0, "成绩单模板没有找到，请检查config文件夹里成绩单模板文件");
            return;
        }
        finally
        {
            if (fs != null) fs.Close();
        }


        using (var wb0 = new XLWorkbook(fpath0))
        {
            if (wb0 == null)
            {
                Shell.LogSuc_Game(LogType.Log_Other,0, "输入文件未找到，请检查输入文件");
                return;
            }
            var wsin = wb0.Worksheet(1);


            // Fixed template cells: the id and date go in row 2, the team names in row 5 and the
            // duration in row 23.
            wsin.Cell(2, 3).Value = matchID;
            wsin.Cell(2, 9).Value = date;

            wsin.Cell(5, 3).Value = redTeam.name;
            wsin.Cell(5, 9).Value = blueTeam.name;
            wsin.Cell(23, 3).Value = endTIme;
            // Round i uses column 1+2i for red and 2+2i for blue, so round 1 fills columns C and D
            // and round 5 fills K and L. Winner and reason use the red column only, in rows 8 and
            // 9.
            for (int i = 1; i <= roundNumber; i++)
            {
                wsin.Cell(8, 1 + 2 * i).Value = winner[i];
                wsin.Cell(9, 1 + 2 * i).Value = reasonToWin[i];


                wsin.Cell(11, 1 + 2 * i).Value = redTeam.baseRemainingHP[i];
                wsin.Cell(11, 2 + 2 * i).Value = blueTeam.baseRemainingHP[i];
                wsin.Cell(12, 1 + 2 * i).Value = redTeam.totalDamageOutput[i];
                wsin.Cell(12, 2 + 2 * i).Value = blueTeam.totalDamageOutput[i];
                wsin.Cell(13, 1 + 2 * i).Value = redTeam.GuardRemainingHP[i];
                wsin.Cell(13, 2 + 2 * i).Value = blueTeam.GuardRemainingHP[i];
                wsin.Cell(14, 1 + 2 * i).Value = redTeam.outputRemainingHP[i];
                wsin.Cell(14, 2 + 2 * i).Value = blueTeam.outputRemainingHP[i];
                wsin.Cell(15, 1 + 2 * i).Value = redTeam.teamRemainingHP[i];
                wsin.Cell(15, 2 + 2 * i).Value = blueTeam.teamRemainingHP[i];

                // Rows 17 to 20 hold violation counts for levels 1 to 4.
                wsin.Cell(17, 1 + 2 * i).Value = redTeam.numberOfViolationsLevel1[i];
                wsin.Cell(17, 2 + 2 * i).Value = blueTeam.numberOfViolationsLevel1[i];
                wsin.Cell(18, 1 + 2 * i).Value = redTeam.numberOfViolationsLevel2[i];
                wsin.Cell(18, 2 + 2 * i).Value = blueTeam.numberOfViolationsLevel2[i];
                wsin.Cell(19, 1 + 2 * i).Value = redTeam.numberOfViolationsLevel3[i];
                wsin.Cell(19, 2 + 2 * i).Value = blueTeam.numberOfViolationsLevel3[i];
                wsin.Cell(20, 1 + 2 * i).Value = redTeam.numberOfViolationsLevel4[i];
                wsin.Cell(20, 2 + 2 * i).Value = blueTeam.numberOfViolationsLevel4[i];
            }

            FileStream fs2 = null;
            try
            {
                // FileMode.Create truncates an existing export with the same name. If the file
                // can't be created, the failure is logged and nothing is saved.
                fs2 = new FileStream(fpath2, FileMode.Create, FileAccess.Write, FileShare.None);
            }
            catch
            {
                Shell.LogSuc_Game(LogType.Log_Other, 0, "输出地址未找到，请检查输出地址");
                return;

            }
            finally
            {
                if (fs2 != null) fs2.Close();
            }
            wb0.SaveAs(fpath2);
            if (wsin != null)
                wsin.Delete();

            Shell.LogSuc_Game(LogType.Log_Other, 0, "成绩单已经输出");
        }

    }
    /// <summary>
    /// Zeroes every round slot, including index 0, and empties the reasons. Team names and matchID
    /// are left untouched; the next store overwrites them.
    /// </summary>
    public void clearAllData()
    {
        for (int i = 0; i <= 5; i++)
        {
            winner[i] = 0;                    //获胜方
            reasonToWin[i] = "";           //获胜原因

            redTeam.baseRemainingHP[i] = 0;  //基地剩余血量
            redTeam.totalDamageOutput[i] = 0;//总伤害输出量
            redTeam.GuardRemainingHP[i] = 0;//前哨战血量
            redTeam.outputRemainingHP[i] = 0;//输出血量
            redTeam.teamRemainingHP[i] = 0;         //队伍血量             
            redTeam.numberOfViolationsLevel1[i] = 0;  //一级违规边数
            redTeam.numberOfViolationsLevel2[i] = 0;  //二级违规边数
            redTeam.numberOfViolationsLevel3[i] = 0;  //三级违规边数
            redTeam.numberOfViolationsLevel4[i] = 0;  //四级违规边数


            blueTeam.baseRemainingHP[i] = 0;  //基地剩余血量
            blueTeam.totalDamageOutput[i] = 0;//总伤害输出量
            blueTeam.GuardRemainingHP[i] = 0;//前哨战血量
            blueTeam.outputRemainingHP[i] = 0;//输出血量
            blueTeam.teamRemainingHP[i] = 0;         //队伍血量             
            blueTeam.numberOfViolationsLevel1[i] = 0;  //一级违规边数
            blueTeam.numberOfViolationsLevel2[i] = 0;  //二级违规边数
            blueTeam.numberOfViolationsLevel3[i] = 0;  //三级违规边数
            blueTeam.numberOfViolationsLevel4[i] = 0;  //四级违规边数
        }
    }

    static MatchRecordFormToExl m_instance;

    /// <summary>
    /// Created on first access and kept afterwards, so stored rounds persist between calls.
    /// </summary>
    public static MatchRecordFormToExl Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new MatchRecordFormToExl();
            }
            return m_instance;
        }
    }
}
