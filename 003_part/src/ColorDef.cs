/*
 * Shared UI colors. The fields are static but not readonly, so any code can reassign them.
 */
using UnityEngine;

public class ColorDef
{
    public static Color Yellow = new Color(1, 1, 0, 1);
    public static Color LightGreen = new Color(0.5f, 1, 0.5f, 1);
}
