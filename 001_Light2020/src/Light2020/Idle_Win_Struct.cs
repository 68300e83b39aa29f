/*
 * Packed, sequential layouts for a server's UI display state: a robot user id, panel visibility
 * flags, an exception box state and time, followed by connection-related logic flags.
 */
namespace Light2020 {
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ServerUIState {
        public int robotUsrid;
        public int uiRobotBkImgState;
        public bool uiTopbarState;
        public bool uiTriCricState;
        public bool uiBloodState;
        public bool uiBuffGridState;
        public bool uiSelfCheckLayerState;
        public int uiExceptionBoxState;
        public float uiExceptionTime;
        /// <summary>
        /// The nested struct is stored inline as the last field, so its two flags follow the float
        /// directly in memory.
        /// </summary>
        public ServerLogicState m_logicState;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ServerLogicState {
        public bool m_idConflict;//ID冲突
        public bool m_connectionState;//连线状态
    };
}
