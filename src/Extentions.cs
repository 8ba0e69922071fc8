/*
 * Extension helpers return a Vector3, Vector2 or Color with one or more components replaced,
 * staging each result in shared static fields.
 */
using UnityEngine;

public static class Extentions
{
    public static Vector3 tmp_vect3;
    public static Vector2 tmp_vect2;
    public static Color tmp_color;

    public static Vector3 SetX(this Vector3 trans, float x)
    {
        // The vector is a struct passed by value, so the caller's variable is unchanged and only
        // the returned value carries the new component.
        tmp_vect3 = trans;
        tmp_vect3.x = x;
        return tmp_vect3;
    }
    public static Vector3 SetY(this Vector3 trans, float y)
    {
        tmp_vect3 = trans;
        tmp_vect3.y = y;
        return tmp_vect3;
    }
    public static Vector3 SetZ(this Vector3 trans, float z)
    {
        tmp_vect3 = trans;
        tmp_vect3.z = z;
        return tmp_vect3;
    }

    public static Vector2 SetX(this Vector2 trans, float x)
    {
        tmp_vect2 = trans;
        tmp_vect2.x = x;
        return tmp_vect2;
    }

    public static Vector2 SetY(this Vector2 trans, float y)
    {
        tmp_vect2 = trans;
        tmp_vect2.y = y;
        return tmp_vect2;
    }

    /// <summary>
    /// rgb needs at least three values or an IndexOutOfRangeException is thrown; alpha keeps its
    /// value.
    /// </summary>
    public static Color SetRGB(this Color color, params float[] rgb)
    {
        tmp_color = color;
        tmp_color.r = rgb[0];
        tmp_color.g = rgb[1];
        tmp_color.b = rgb[2];

        return tmp_color;
    }

    public static Color SetAlpha(this Color color, float a)
    {
        tmp_color = color;
        tmp_color.a = a;

        return tmp_color;
    }
}
