/*
 * Stores a level's background sprite and object list; Add creates the list on first use, and
 * GetAllObjects returns that same list rather than a copy.
 */
using System.Collections.Generic;
using UnityEngine;
public class AssetLevelData : ScriptableObject
{
	public Sprite background;
	[SerializeField]
	private List<LevelObject> levelObjects;
	public void Add(LevelObject levelObject)
	{
		if (levelObjects == null)
		{
			levelObjects = new List<LevelObject>();
		}
		levelObjects.Add(levelObject);
	}
	public List<LevelObject> GetAllObjects()
	{
		return this.levelObjects;
	}
}
