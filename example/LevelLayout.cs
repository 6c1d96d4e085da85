using System.Collections.Generic;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The maps "AssetsData/level 1" to "AssetsData/level 60", all alike: one long ground from
    /// x -5 to 160 with its top at y 0, WallBegin at x -5 and WallEnd at x 160; the start, three
    /// stars, a step, a checkpoint, a spike and a walking enemy within x 0 to 40; the other level
    /// objects (LevelObjects) within x 45 to 145; the destination at x 150.
    /// </summary>
    public static class LevelLayout
    {
        /// <summary>The ground and the step: the layer in the hero's playerMask.</summary>
        public const int GroundLayer = 8;
        /// <summary>The marks a walking enemy turns at: the layer of its enemyMask.</summary>
        public const int EnemyWallLayer = 9;

        public static void Register()
        {
            List<LevelObject> map = new List<LevelObject>();
            GameObject ground = Prefab("Ground", GroundLayer);
            ground.AddComponent<BoxCollider2D>();
            Put(map, ground, 77.5f, -0.5f, 165, 1);
            // The step, 1.5 high: the hero jumps onto it.
            Put(map, ground, 17, 0.75f, 8, 1.5f);

            // The walls are solid so the hero stays on the ground between them.
            GameObject wallBegin = Prefab("WallBegin");
            wallBegin.AddComponent<BoxCollider2D>();
            wallBegin.AddComponent<WallBegin>();
            Put(map, wallBegin, -5, 10, 1, 20);
            GameObject wallEnd = Prefab("WallEnd");
            wallEnd.AddComponent<BoxCollider2D>();
            wallEnd.AddComponent<WallEnd>();
            Put(map, wallEnd, 160, 10, 1, 20);

            GameObject start = Prefab("Start");
            start.AddComponent<GetPosPlayer>();
            Put(map, start, 2, 1);

            GameObject star = Prefab("Star");
            star.AddComponent<CircleCollider2D>().isTrigger = true;
            star.AddComponent<Animator>();
            star.AddComponent<Star>();
            Put(map, star, 6, 1);
            Put(map, star, 9, 1);
            Put(map, star, 17, 2.5f);

            GameObject checkpoint = Prefab("Checkpoint");
            checkpoint.AddComponent<BoxCollider2D>().isTrigger = true;
            checkpoint.AddComponent<GetPosHS>();
            Put(map, checkpoint, 23, 1, 1, 2);

            GameObject spike = Prefab("Spike");
            spike.AddComponent<BoxCollider2D>().isTrigger = true;
            spike.AddComponent<Spike>();
            Put(map, spike, 27, 0.25f, 1, 0.5f);

            // The enemy (on the default layer, not in the hero's playerMask) walks between two
            // marks it alone sees.
            GameObject turn = Prefab("EnemyWall", EnemyWallLayer);
            turn.AddComponent<BoxCollider2D>().isTrigger = true;
            Put(map, turn, 30, 1, 0.2f, 2);
            Put(map, turn, 39, 1, 0.2f, 2);
            GameObject enemy = Prefab("Enemy");
            enemy.AddComponent<Rigidbody2D>();
            enemy.AddComponent<BoxCollider2D>();
            EnyFire enyFire = enemy.AddComponent<EnyFire>();
            MovementEnemyConfig enemyConfig = ScriptableObject.CreateInstance<MovementEnemyConfig>();
            enemyConfig.force = 2;
            enemyConfig.mass = 1;
            enemyConfig.angularDrag = 0.05f;
            enemyConfig.gravityScale = 1;
            enyFire.defaultMovementEnemyConfig = enemyConfig;
            enyFire.enemyMask = 1 << EnemyWallLayer;
            enyFire.modeAtt = ModeAtt.NORMALL;
            enyFire.effect = EEffectType.NORMAL;
            Put(map, enemy, 34.5f, 0.5f);

            GameObject destination = Prefab("Destination");
            destination.AddComponent<BoxCollider2D>().isTrigger = true;
            destination.AddComponent<Destination>();
            Put(map, destination, 150, 1, 1, 2);

            for (int n = 1; n <= 60; n++)
            {
                AssetLevelData level = ScriptableObject.CreateInstance<AssetLevelData>();
                foreach (LevelObject o in map) level.Add(o);
                LevelObjects.Add(level);
                Host.RegisterResource("AssetsData/level " + n, level);
            }
        }

        /// <summary>A prefab with a sprite: out of the scene first, so that only its copies wake.</summary>
        static GameObject Prefab(string name, int layer = 0)
        {
            GameObject go = Host.MakePrefab(Make.Obj(name));
            go.layer = layer;
            go.AddComponent<SpriteRenderer>();
            return go;
        }

        /// <summary>A copy of the prefab at (x, y), w by h units.</summary>
        static void Put(List<LevelObject> map, GameObject prefab, float x, float y, float w = 1, float h = 1)
        {
            prefab.transform.position = new Vector3(x, y, 0);
            prefab.transform.localScale = new Vector3(w, h, 1);
            map.Add(LevelObject.Create(prefab, prefab.transform));
        }
    }
}
