/*
 * Two integer constants, 1 and 2, name the busy and the not-busy line states.
 */
using UnityEngine;

public class SiloStateOnline
{
    //占线
    public const int Online = 1;
    //非占线
    public const int Offline = 2;
}
