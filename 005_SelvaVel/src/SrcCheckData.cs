/// <summary>
/// Plain holder pairing attack and damage record lists, which start null, with one hit's target
/// robot, time, type, hp change, direction and position.
/// </summary>
public class SrcCheckData
{
    public System.Collections.Generic.List<AttackSrcData>      listAtk = null;
    public System.Collections.Generic.List<DamageSrcData>      listDmg = null;
    public int                      targetRobotId;              //用于击打辅助判定的
    public float                    beHitTime = 0;
    public int                      hitType = 0;
    public int                      hpchange = 0;
    public int                      dir = 0;
    public GPS                      gps;
}
