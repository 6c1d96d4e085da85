using System.Collections.Generic;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The level objects the main layout lacks, one of each, placed along the hero's way
    /// (x 45 to 145) in every map. Their prefabs are built once and stay assets.
    /// </summary>
    public static class LevelObjects
    {
        static List<GameObject> prefabs;

        public static void Add(AssetLevelData level)
        {
            if (prefabs == null) prefabs = Build();
            foreach (GameObject prefab in prefabs) level.Add(LevelObject.Create(prefab, prefab.transform));
        }

        /// <summary>An object with a box; a solid one can be stood on, as ground.</summary>
        static GameObject Box(string name, Transform parent, float x, float y, float w, float h, bool trigger, string tag = "Untagged")
        {
            GameObject go = Make.Obj(name, parent, x, y);
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(w, h);
            box.isTrigger = trigger;
            go.tag = tag;
            if (!trigger) go.layer = LevelLayout.GroundLayer;
            return go;
        }

        static T Body<T>(GameObject go, RigidbodyType2D type) where T : Collider2D
        {
            go.AddComponent<Rigidbody2D>().bodyType = type;
            return go.GetComponent<T>() ?? go.AddComponent<T>();
        }

        /// <summary>The objects and their colliders first; the scripts are added once each is a
        /// prefab, so that only the copies a map makes wake up.</summary>
        static List<GameObject> Build()
        {
            GameObject button = Box("MovingPadButton", null, 46, 0.075f, 1, 0.15f, false);
            GameObject pad = Box("MovingPad", null, 51, 5.5f, 2, 0.3f, false, "movingpad");
            GameObject fireLeft = Box("FireLeft", pad.transform, -1.2f, 0, 0.4f, 0.6f, true);
            GameObject fireRight = Box("FireRight", pad.transform, 1.2f, 0, 0.4f, 0.6f, true);

            GameObject plate = Box("CheckVaCham", null, 58, 0.15f, 1, 0.3f, false);
            // The plate holds its fan, so that a map's plate switches on the fan of that map.
            GameObject fan = Box("Fan", plate.transform, 3, 1.85f, 2, 4, true);

            GameObject fireTimer = Make.Obj("FireController", null, 71, 0);
            GameObject fire = Box("Fire", fireTimer.transform, 0, 0.75f, 1, 1.5f, true);

            GameObject lines = Make.Obj("LineController", null, 76, 6);
            GameObject line = Box("Line", lines.transform, 0, 0, 2, 0.3f, false);
            GameObject line2 = Box("Line2", lines.transform, 8.9f, -1.4f, 2, 0.3f, false);
            GameObject turning = Make.Obj("LineRotation", null, 76, 8.3f);

            GameObject gearTrack = Make.Obj("GearTrack", null, 92, 0.5f);
            Box("ChanGear", gearTrack.transform, -4, 0, 0.2f, 1, true, "ChanGear");
            Box("ChanGear", gearTrack.transform, 4, 0, 0.2f, 1, true, "ChanGear");
            GameObject gear = Make.Obj("Gear", gearTrack.transform, -1, 0);
            Body<CircleCollider2D>(gear, RigidbodyType2D.Kinematic).isTrigger = true;

            GameObject enemyTrack = Make.Obj("EnemyTrack", null, 104, 0.5f);
            Box("Turn", enemyTrack.transform, -5, 0, 0.2f, 1, true).layer = LevelLayout.EnemyWallLayer;
            Box("Turn", enemyTrack.transform, 5, 0, 0.2f, 1, true).layer = LevelLayout.EnemyWallLayer;
            GameObject roller = Make.Obj("EnemyManager", enemyTrack.transform, 0, 0);
            Body<CircleCollider2D>(roller, RigidbodyType2D.Dynamic);

            GameObject rope = Box("Rope", null, 118, 4.25f, 0.1f, 3.5f, true, "rope");
            Body<BoxCollider2D>(rope, RigidbodyType2D.Kinematic);
            // At the origin: the swipe's points are world points.
            GameObject swipe = Make.Obj("SwipeCut");
            swipe.AddComponent<EdgeCollider2D>().isTrigger = true;

            GameObject wood = Box("Wood", null, 126, 1.5f, 1, 3, false);
            GameObject guide = Make.Obj("Guide", null, 126, 4);
            GameObject vuc = Box("VucController", null, 133, 0.2f, 1.5f, 0.4f, true);
            GameObject water = Box("Water", null, 139, 0.25f, 2, 0.5f, true, "warter");

            List<GameObject> all = new List<GameObject> { button, pad, plate, fireTimer, lines, turning, gearTrack, enemyTrack, rope, swipe, wood, guide, vuc, water };
            foreach (GameObject go in all) Host.MakePrefab(go);

            button.AddComponent<MovingPadButton>();
            MovingPad movingPad = pad.AddComponent<MovingPad>();
            movingPad.speed = 0.05f;
            movingPad.maxMovingDistance = 6;
            movingPad.fireLeft = fireLeft;
            movingPad.fireRight = fireRight;
            foreach (GameObject f in new[] { fireLeft, fireRight, fire })
            {
                f.AddComponent<Fire>();
                f.SetActive(false);
            }

            // The plate sinks flush with the ground; the fan's push beats the hero's weight (3 x 3 x 9.81).
            CheckVaCham check = Make.Set(plate.AddComponent<CheckVaCham>(), "kcY", 0.3f);
            check.fanController = Make.Set(fan.AddComponent<FanController>(), "forceFan", 120f);

            Make.Set(Make.Set(fireTimer.AddComponent<FireController>(), "goFire", fire), "timeFire", 1f);

            LineController lineController = lines.AddComponent<LineController>();
            lineController.line = line;
            lineController.line2 = line2;
            lineController.velocityRotation = 90;
            lineController.isRight = true;
            lineController.lLineR = new List<GameObject> { line, line2 };
            turning.AddComponent<LineRotation>();

            gear.AddComponent<MoveGear>();

            MovementEnemyConfig config = ScriptableObject.CreateInstance<MovementEnemyConfig>();
            config.force = 1;
            config.mass = 1;
            config.angularDrag = 2;
            config.gravityScale = 1;
            EnemyManager enemy = roller.AddComponent<EnemyManager>();
            enemy.defaultMovementEnemyConfig = config;
            enemy.enemyMask = 1 << LevelLayout.EnemyWallLayer;
            enemy.effect = EEffectType.NORMAL;

            swipe.AddComponent<SwipeCut>();
            wood.AddComponent<Wood>();
            guide.AddComponent<Guide>().eGuideType = GuideType.WOOD;
            vuc.AddComponent<VucController>();
            return all;
        }
    }
}
