/*
 * Defines the shared enumerations for buff ids, game status, team and entity kind, with each
 * member tagged by the protobuf OriginalName attribute that gives its upper-case proto name. The
 * numbers are the values written when these enums are serialized with Google.Protobuf, so
 * renumbering a member changes how existing data decodes. Every enum reserves 0 for an Invalid
 * member, which is also what an unassigned C# enum field or variable holds.
 */
using System;
using Google.Protobuf;
using System.Xml.Serialization;
namespace OB
{
    /// Buff Id
    public enum BuffId {
      [Google.Protobuf.Reflection.OriginalName("INVALID_BUFF_ID")] InvalidBuffId = 0,
      /// <summary>
      /// Each member's trailing digits match its numeric value, so members that share a prefix stay
      /// distinct ids, such as SubDefDebuff6 and SubDefDebuff7 or the several InvincibleBuff and
      /// SubAdPctBuff entries.
      /// </summary>
      [Google.Protobuf.Reflection.OriginalName("ADD_HP_CONT_PCT_BUFF1")] AddHpContPctBuff1 = 1,
      [Google.Protobuf.Reflection.OriginalName("RESTORE_PCT_BUFF2")] RestorePctBuff2 = 2,
      [Google.Protobuf.Reflection.OriginalName("ADD_HP_CONT_PCT_BUFF3")] AddHpContPctBuff3 = 3,
      [Google.Protobuf.Reflection.OriginalName("SUB_AD_PCT_BUFF4")] SubAdPctBuff4 = 4,
      [Google.Protobuf.Reflection.OriginalName("INVINCIBLE_BUFF5")] InvincibleBuff5 = 5,
      [Google.Protobuf.Reflection.OriginalName("SUB_DEF_DEBUFF6")] SubDefDebuff6 = 6,
      [Google.Protobuf.Reflection.OriginalName("SUB_DEF_DEBUFF7")] SubDefDebuff7 = 7,
      [Google.Protobuf.Reflection.OriginalName("BIG_RUNE_BUFF8")] BigRuneBuff8 = 8,
      [Google.Protobuf.Reflection.OriginalName("BIG_RUNE_BUFF9")] BigRuneBuff9 = 9,
      [Google.Protobuf.Reflection.OriginalName("ACC_COOL_RATE_PCT_BUFF10")] AccCoolRatePctBuff10 = 10,
      [Google.Protobuf.Reflection.OriginalName("DEATH_DURATION_BUFF11")] DeathDurationBuff11 = 11,
      [Google.Protobuf.Reflection.OriginalName("INVINCIBLE_BUFF12")] InvincibleBuff12 = 12,
      [Google.Protobuf.Reflection.OriginalName("SUB_AD_PCT_BUFF13")] SubAdPctBuff13 = 13,
      [Google.Protobuf.Reflection.OriginalName("ICRA_BIG_RUNE_BUFF14")] IcraBigRuneBuff14 = 14,
      [Google.Protobuf.Reflection.OriginalName("ICRA_SUB_DEF_DEBUFF15")] IcraSubDefDebuff15 = 15,
      [Google.Protobuf.Reflection.OriginalName("GIDDY_BUFF16")] GiddyBuff16 = 16,
      [Google.Protobuf.Reflection.OriginalName("INVINCIBLE_BUFF17")] InvincibleBuff17 = 17,
      [Google.Protobuf.Reflection.OriginalName("SUB_AD_PCT_BUFF18")] SubAdPctBuff18 = 18,
      [Google.Protobuf.Reflection.OriginalName("INVINCIBLE_BUFF19")] InvincibleBuff19 = 19,
      [Google.Protobuf.Reflection.OriginalName("SUB_AD_PCT_BUFF20")] SubAdPctBuff20 = 20,
      [Google.Protobuf.Reflection.OriginalName("SUB_AD_PCT_BUFF21")] SubAdPctBuff21 = 21,
      [Google.Protobuf.Reflection.OriginalName("SUB_AD_PCT_BUFF22")] SubAdPctBuff22 = 22,
      [Google.Protobuf.Reflection.OriginalName("INVINCIBLE_BUFF23")] InvincibleBuff23 = 23,
      [Google.Protobuf.Reflection.OriginalName("INVINCIBLE_BUFF24")] InvincibleBuff24 = 24,
      /// <summary>
      /// Ids run without gaps from 0 to 25, so a new buff takes 26 or above, because reusing a
      /// number would make earlier data decode as a different buff.
      /// </summary>
      [Google.Protobuf.Reflection.OriginalName("SUB_AD_PCT_BUFF25")] SubAdPctBuff25 = 25,
    }

    /// Game status
    /// 客户端和回放端所使用
    public enum GameStatus {
        /// <summary>
        /// Zero is kept apart from Free at 1, so an unset status reads as InvalidGameStatus rather
        /// than as any real phase.
        /// </summary>
        [Google.Protobuf.Reflection.OriginalName("INVALID_GAME_STATUS")]
        InvalidGameStatus = 0,
        [Google.Protobuf.Reflection.OriginalName("FREE")]
        Free = 1,
        [Google.Protobuf.Reflection.OriginalName("PREPARE")]
        Prepare = 2,
        [Google.Protobuf.Reflection.OriginalName("SELFCHECK")]
        Selfcheck = 3,
        [Google.Protobuf.Reflection.OriginalName("FREEZE")]
        Freeze = 4,
        [Google.Protobuf.Reflection.OriginalName("BATTLE")]
        Battle = 5,
        [Google.Protobuf.Reflection.OriginalName("BATTLE_VALIDATE")]
        BattleValidate = 6,
        [Google.Protobuf.Reflection.OriginalName("BATTLE_CONFIRM")]
        BattleConfirm = 7,
        [Google.Protobuf.Reflection.OriginalName("PAUSE")]
        Pause = 8,
    }

    /// <summary>
    /// Only 1 and 2 name a side, and 0 stands for no valid team.
    /// </summary>
    public enum TeamType
    {
        [Google.Protobuf.Reflection.OriginalName("INVALID_TEAM")] InvalidTeam = 0,
        [Google.Protobuf.Reflection.OriginalName("RED_TEAM")] RedTeam = 1,
        [Google.Protobuf.Reflection.OriginalName("BLUE_TEAM")] BlueTeam = 2,
    }

    /// The type of the entity.
    public enum Type {
        /// <summary>
        /// Inside namespace OB this Type takes precedence over System.Type. Code that imports both
        /// System and OB must qualify the name, or C# reports the bare Type as ambiguous.
        /// </summary>
        [Google.Protobuf.Reflection.OriginalName("INVALID_TYPE")] InvalidType = 0,
        [Google.Protobuf.Reflection.OriginalName("INFANTRY")] Infantry = 1,
        [Google.Protobuf.Reflection.OriginalName("HERO")] Hero = 2,
        ///工兵
        [Google.Protobuf.Reflection.OriginalName("SAPPER")] Sapper = 3,
        ///哨兵
        [Google.Protobuf.Reflection.OriginalName("GUARD")] Guard = 4,
        /// 飞机
        [Google.Protobuf.Reflection.OriginalName("AIRPLANE")] Airplane = 5,
        /// 基地机器人
        [Google.Protobuf.Reflection.OriginalName("BASEROBOT")] Baserobot = 6,
    }

}
