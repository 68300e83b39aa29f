/*
 * Bullet kinds numbered from 1, so GOLFBALL is 2 and STRIKE is 3.
 */
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;


public enum BULLET_TYPE
{
    NORMAL = 1,
    GOLFBALL,
    STRIKE,
}
