/*
 * Extension method building a Vector2 from a Vector3's x and y, dropping z.
 */
using UnityEngine;

public static class Vec3toVec2 {
    public static Vector2 toVector2(this Vector3 vec3)
    {
        return new Vector2(vec3.x, vec3.y);
    }
}
