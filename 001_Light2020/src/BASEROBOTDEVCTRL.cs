/*
 * Control codes for a robot device: self-check, open and close.
 */
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;

public enum BASEROBOTDEVCTRL
{
    SELFCHECK = 0,
    OPEN = 1,
    CLOSE = 2
}
