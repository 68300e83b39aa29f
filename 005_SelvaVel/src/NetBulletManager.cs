/*
 * Lazily created singleton that owns the list of live bullets. InstantiateBullet builds a bullet
 * from a request and copies position, rotation, parent and owner into its synced data. It then
 * broadcasts an InstantiationAck carrying the new netId. DestroyBulletByUserId destroys every
 * bullet owned by one user.
 */
using System.Collections.Generic;
using SimulatorClientProto;
public class NetBulletManager : GameServiceObject
{
    private static NetBulletManager m_instance;
    public static NetBulletManager Instance
    {
        get
        {
            if (m_instance == null)
                m_instance = new NetBulletManager();
            return m_instance;
        }
    }
    //全局弹丸数据，可以通过这个访问在场的弹丸
    public List<BulletNetObject> bullets;

    private NetBulletManager()
    {
        bullets = new List<BulletNetObject>();
    }
    
    public void InstantiateBullet(InstantiationReq req)
    {
        BulletNetObject bullet = new BulletNetObject();
        // The netId already exists at this point, because the NetObject constructor assigned it.
        bullets.Add(bullet);
        bullet.RtData.x = req.Position.X;
        bullet.RtData.y = req.Position.Y;
        bullet.RtData.z = req.Position.Z;
        bullet.RtData.rx = req.Rotation.X;
        bullet.RtData.ry = req.Rotation.Y;
        bullet.RtData.rz = req.Rotation.Z;
        bullet.RtData.rw = req.Rotation.W;
        bullet.RtData.parentId = req.ParentId;
        bullet.RtData.userId = req.UserId;

        InstantiationAck ack = new InstantiationAck();
        ack.UserId = bullet.RtData.userId;
        ack.Position = req.Position;
        ack.Rotation = req.Rotation;
        ack.UserId = req.UserId;
        // Bullets are announced as object type 1, the same type each bullet sets on itself.
        ack.ObjectType = 1;
        ack.ParentId = req.ParentId;
        ack.NetWorkId = bullet.netId;
        PostProto(ProtoDef.InstantiationAck, ack, UserID.SIMULATOR_INDEX_ALL);

        Shell.LogInfo_Debug(LogType.Log_Other, 0, "网络对象[{0}]已创建", bullet.netId);
    }

    public void DestroyBulletByUserId(int userId)
    {
        List<BulletNetObject> removeArray = new List<BulletNetObject>();
        foreach (var bullet in bullets)
        {
            if (bullet.RtData.userId == userId)
            {
                removeArray.Add(bullet);
            }
        }
        // Destruction happens in a second pass so the first foreach never sees the bullets list
        // change, since a bullet's OnDestroy removes it from that list.
        foreach (var item in removeArray)
        {
            ServiceObject.Destroy(item);
        }
    }
}
