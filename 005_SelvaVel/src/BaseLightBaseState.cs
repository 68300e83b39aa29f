/*
 * Base for the robot light states: each holds its owning BaseRobotDevice and a logicState code
 * from the BaseLightState constants, which every subclass sets in its constructor before driving
 * the parent's color from Update.
 */
using System;


public class BaseLightBaseState : GameServiceObject {

    public BaseRobotDevice m_parent;

    public Byte logicState = BaseLightState.BaseLightState_Off;
    

    public BaseLightBaseState(BaseRobotDevice _parent) {
        m_parent = _parent;
    }
}

public class BaseLightState
{
    public const int BaseLightState_Off = 0;
    public const int BaseLightState_On = 1;
    public const int BaseLightState_Breathe = 2;
    public const int BaseLightState_Blink = 3;
    public const int BaseLightState_Red = 4;
    public const int BaseLightState_Blue = 5;
    public const int BaseLightState_RedBlink = 6;
    public const int BaseLightState_BlueBlink = 7;
}
