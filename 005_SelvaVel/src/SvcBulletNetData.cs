/// <summary>
/// Bullet synced data, adding owner, parent, position and rotation quaternion fields filled from
/// the instantiation request.
/// </summary>
public class SvcBulletNetData : BulletNetData
{
    public int userId;
    public int parentId;
    public float x;
    public float y;
    public float z;
    public float rx;
    public float ry;
    public float rz;
    public float rw;
    public SvcBulletNetData()
    {

    }
}
