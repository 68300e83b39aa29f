/*
 * Packed magazine status, red and blue shield data, and a fixed pre-match chat buffer.
 */
using System.Runtime.InteropServices;

namespace Light2020
{
    /// <summary>
    /// Two status bytes and four ushorts, 10 bytes in total.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MagazineStatus
    {
        public byte status;//弹舱状态
        public byte online;   
        public ushort curBullet;
        public ushort TotalBullet;
        public ushort priErrorCode;
        public ushort subErrorCode;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MagazineStatusSyncData
    {
        /// <summary>
        /// Two entries inline, 20 bytes; the array needs at least two elements when marshaled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public MagazineStatus[] magazineStatus;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SHIELDDATA
    {
        /// <summary>
        /// Both flags come ahead of the two int values.
        /// </summary>
        public bool redHasShield;
        public bool blueHasShield;
        public int redShield;
        public int blueShield;
    };

    /// <summary>
    /// 比赛前话题聊天消息结构体
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct chat_message
    {
        /// <summary>
        /// Fixed 64-byte buffer.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] messages;// 聊天消息内容
    }
}
