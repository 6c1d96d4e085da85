/*
 * Serializable record of one placed prefab, holding its world position, Euler rotation and scale.
 */
using UnityEngine;

[System.Serializable]
public class LevelObject
{
    public GameObject prefab;
    public Vector3 position;
    public Vector3 rotation;
    public Vector3 scale;


    /// <summary>
    /// Position and rotation are read in world space and scale in local space; CreateInstance
    /// applies all three to an unparented instance.
    /// </summary>
    public static LevelObject Create(GameObject prefab, Transform data)
    {
        return new LevelObject
        {
            prefab = prefab,
            position = data.position,
            rotation = data.eulerAngles,
            scale = data.localScale
        };
    }

    public void CreateInstance()
    {
        GameObject go = GameObject.Instantiate(prefab);
        go.transform.position = position;
        go.transform.eulerAngles = rotation;
        go.transform.localScale = scale;
    }
}
