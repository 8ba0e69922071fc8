using System;
using UnityEngine;

/// <summary>
/// A plain serializable copy of Vector3. The implicit conversions allow assigning either type to
/// the other.
/// </summary>
[Serializable]
public class MyVector3
{
    public float x;
    public float y;
    public float z;

    public MyVector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static implicit operator MyVector3(Vector3 v3)
    {
        return new MyVector3(v3.x, v3.y, v3.z);
    }
    public static implicit operator Vector3(MyVector3 vec3)
    {
        return new Vector3(vec3.x, vec3.y, vec3.z);
    }
}

[Serializable]
public class PlayerSaveData
{
    public MyVector3 PlayerPosition;
    /// <summary>
    /// Rotation is stored as three components, not as a quaternion.
    /// </summary>
    public MyVector3 PlayerRotation;
    public float PlayerHP;
    public float PlayerSatiety;
    public float PlayerRadiation;
}
