/*
 * Another Robot subtype; id, type and level pass unchanged to Robot's constructor.
 */
namespace SelvaVel
{
    public class EnvDeviceYRobot : Robot
    {
        public EnvDeviceYRobot(int id, int type, int level) : base(id, type, level) { }
    }
}
