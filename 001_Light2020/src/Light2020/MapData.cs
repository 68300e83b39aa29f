/*
 * Packed per-robot map entries: join and alive flags plus position and heading, with a separate
 * single-float heading offset.
 */
using System.Runtime.InteropServices;

namespace Light2020 {
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RobotMapData {
        public bool joinstate;
        public bool isAlive;
        public float x;
        public float y;
        public float yaw;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MapAngleOffset {
        public float yawOffset;
    }
}
