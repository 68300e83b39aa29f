/*
 * Keeps a 16-bit buff mask per robot. AddBuffMask and RemoveBuffMask look the key up in the static
 * BuffMaskDic, then set or clear that key's bit. BuffMaskTrigger then sends the whole mask as a
 * RobotBuffAck for the owning robot's userid through service slot 2. A key that is not in the
 * dictionary changes nothing and sends nothing.
 */
using System.Collections.Generic;

/// <summary>
/// buff mask发生模块
/// </summary>
public class BuffMaskModule
{
    private Robot m_parent;	
    public ushort BuffMask;
    public BuffMaskModule(Robot _robot)
    {
        m_parent = _robot;
    }
    public void AddBuffMask(string buffKey)
    {
        if (BuffMaskDic.ContainsKey(buffKey))
        {
            BuffMask |= BuffMaskDic[buffKey];
            BuffMaskTrigger();
        }
    }

    public void RemoveBuffMask(string buffKey)
    {
        if(BuffMaskDic.ContainsKey(buffKey))
        {
            // The ~ operator promotes the ushort to int, so the result is cast back; for example,
            // removing 16 from mask 80 leaves 64. Keys with the same value, such as the two 2048
            // entries, share one bit, so removing either key clears it for both.
            BuffMask &= (ushort)(~BuffMaskDic[buffKey]);
            BuffMaskTrigger();
        }
    }

    void BuffMaskTrigger()
    {
        RobotBuffAck ack = new RobotBuffAck();
        ack.CmdID = (int)RefereeDef.Ref_Cli_RobotBuff;
        ack.BuffMask = BuffMask;
        SendProtoEvent ev = new SendProtoEvent(ProtoDef.RobotBuffAck, m_parent.m_rdata.userid);
        ev.proto = ack;
        ServiceManager.Instance.m_svcArr[2].PostProto(ev);//redis eventFall
    }


    public static Dictionary<string, ushort> BuffMaskDic = new Dictionary<string, ushort>
    {
        {"补血点回血符",            1    },
        {"工程车自身回血符",        2    },
        {"工程车提供回血符",        4    },
        {"资源岛防御符",            8    },
        {"大能量正符",              16   },
        {"大能量反符",              32   },
        {"小能量正符",              64   },
        {"小能量反符",              128  },
        {"加速冷却符",              256   },
        {"碉堡防御符",              512   },
        {"无敌符",                 1024   },
        {"基地永久无敌符",         2048  },
        {"基地临时无敌符",         2048  },
        {"基地永久防御符",         4096  },
        {"基地临时防御符",         4096  },
        /***** ICRA *******/
        {"ICRA小能量正符",         8192  },
        {"ICRA小能量反符",        16384  },
    };
}
