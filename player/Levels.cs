using System;
using System.Collections.Generic;
using Telranex;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
    // The two game scenes, Main (summer) and Winter: one flat world around the squirrel's start at
    // (0, 0, 0) facing +z, with the objects the scripts find by name or get from the inspector.
    // Places are listed in the README; both scenes share them, and each adds its own season's parts.
    public static class Levels
    {
        static readonly List<GameObject> roots = new List<GameObject>();
        static PlayerScript player;
        static GameObject backPos, nestPos;

        public static void BuildMain()
        {
            World(false);
            Wives();
            GoldCorns();
            Child();
            Finish();
        }

        public static void BuildWinter()
        {
            World(true);
            Finish();
        }

        static void World(bool winter)
        {
            // The tree before the ground: a probe ray that meets both counts the trunk first.
            Tree(5, 8);
            GameObject ground = Root("Ground", 0, -1, 0, 8);
            Box(ground, 400, 2, 400, false);
            Add<MeshRenderer>(ground);
            Transform squirrel = Squirrel();
            Cameras(squirrel);
            Root("SlotToDrop");
            Houses(winter);
            Billboards();
            Items(winter);
            GameObject water = Root("Water", 0, 0, -8);
            Add<WaterScript>(water);
            Foot(water, 4, 1, 4, true);
            Add<MeshRenderer>(water);
            Creatures();
            Regions();
            if (winter) Snowflakes(squirrel);
        }

        // Every root gets the editor's blank values; then the object reference that the editor
        // leaves empty (None) until the game sets it is emptied again.
        static void Finish()
        {
            foreach (GameObject root in roots) Fill(root);
            roots.Clear();
            player.pickedItemObj.SetActive(false);
            UnityEngine.Object.Destroy(player.pickedItemObj);
            player.pickedItemObj = null;
            player = null;
        }

        static GameObject Root(string name, float x = 0, float y = 0, float z = 0, int layer = 0)
        {
            GameObject go = Obj(name, null, x, y, z, layer);
            roots.Add(go);
            return go;
        }

        // A box standing on the object's feet: its bottom at the object's height.
        static BoxCollider Foot(GameObject go, float sx, float sy, float sz, bool trigger)
        {
            BoxCollider box = Box(go, sx, sy, sz, trigger);
            box.center = new Vector3(0, sy / 2, 0);
            return box;
        }

        // A point on the ground at that distance from the start, the angle counted from +x toward +z.
        static Vector3 Ring(float radius, float degrees)
        {
            double a = degrees * Math.PI / 180;
            return new Vector3((float)Math.Round(radius * Math.Cos(a), 3), 0, (float)Math.Round(radius * Math.Sin(a), 3));
        }

        // A character placeholder: Animator on the object, a skinned body and, if asked, an icon mesh.
        static GameObject Figure(string name, Transform parent, float x, float y, float z, bool icon)
        {
            GameObject go = Obj(name, parent, x, y, z);
            Add<Animator>(go);
            Child<SkinnedMeshRenderer>("Body", go.transform);
            if (icon) Child<MeshRenderer>("Icon", go.transform, 0, 1.5f, 0);
            return go;
        }

        // The engine's halo has no public type; GetComponent("Halo") finds it by name.
        static void Halo(GameObject go)
        {
            Type halo = typeof(GameObject).Assembly.GetType("UnityEngine.Halo");
            if (halo != null) Add(go, halo);
        }

        static void Tree(float x, float z)
        {
            GameObject trunk = Root("Tree", x, 0, z, 14);
            // 1 m thick: a squirrel passing at x = 6 (house A's exit) just clears it.
            Foot(trunk, 1, 10, 1, false);
            Add<MeshRenderer>(trunk);
            GameObject crown = Obj("Crown", trunk.transform, 0, 8, 0, 10);
            // The leaves stop no one (a trigger), but rays still meet them.
            Foot(crown, 6, 6, 6, true);
            Add<MeshRenderer>(crown);
        }

        static Transform Squirrel()
        {
            GameObject go = Root("Squirrel");
            PlayerScript script = player = Add<PlayerScript>(go);
            PlayerMove move = Add<PlayerMove>(go);
            CharacterController cc = Add<CharacterController>(go);
            cc.radius = 0.5f;
            cc.height = 1;
            cc.center = new Vector3(0, 0.5f, 0);
            Add<Animator>(go);
            RotationCorrector corrector = Add<RotationCorrector>(go);
            Transform t = go.transform;

            Transform center = Obj("Center", t, 0, 0.5f, 0).transform;
            script.center = center;
            Set(move, "center", center);
            Set(corrector, "center", center);
            Set(corrector, "steps", new[] {
                Obj("StepFront", t, 0, -0.2f, 1), Obj("StepBack", t, 0, -0.2f, -1),
                Obj("StepLeft", t, -1, -0.2f, 0), Obj("StepRight", t, 1, -0.2f, 0) });

            move.wingsObj = Child<MeshRenderer>("wings", t, 0, 0.6f, 0).gameObject;
            Child<SkinnedMeshRenderer>("PlayerBody", t);
            Obj("SlotToPick", t, 0, 0.4f, 0.6f);
            backPos = Obj("BackPos", t, 0, 1, 0);
            // Jumps and falls are distances per physics step: a 0.3 jump rises about 2.5 m, and a
            // fall or glide sinks at most 0.1 per step (5 m/s).
            move.moveSpeed = 5;
            move.jumpSpeed = 0.3f;
            move.terminalVelocity = -0.1f;
            return t;
        }

        static void Cameras(Transform squirrel)
        {
            GameObject target = Obj("CameraTarget", squirrel, 0, 2, -5);
            target.transform.localEulerAngles = new Vector3(15, 0, 0);

            GameObject main = Root("Main Camera", 0, 2, -5);
            main.tag = "MainCamera";
            main.transform.localEulerAngles = new Vector3(15, 0, 0);
            Add<Camera>(main);
            Add<AudioSource>(main);
            Add<OrbitCamera>(main).target = target.transform;

            // The cinematic camera (LerpCamera keys) flies from one side of the start to the other.
            // Tagged too, so that Camera.main is this one while it plays in place of the other.
            GameObject cine = Root("CinematicCamera", -20, 10, -20);
            cine.tag = "MainCamera";
            Add<Camera>(cine).enabled = false;
            LerpCamera lerp = Add<LerpCamera>(cine);
            // Its path stays apart from it, since the camera moves.
            Transform path = Root("CinematicPath").transform;
            lerp.startPos = Obj("LerpStart", path, -20, 10, -20).transform;
            lerp.endPos = Obj("LerpEnd", path, 20, 10, -20).transform;
            lerp.lookAtObj = squirrel;
        }

        // Two houses, A (id 0) at (10, 0, 0) and B (id 1) at (-10, 0, 0). Each has an entry trigger,
        // an exit point 4 m toward the start and, 20 m above it, the inside facing +z: a floor, the
        // entry point in the exit zone (so the special button turns to "exit" on entering), the nest
        // 3 m ahead, the wife 6 m ahead, the food heap and the kid.
        static void Houses(bool winter)
        {
            Transform houses = Root("Houses").transform;
            for (int id = 0; id < 2; id++)
            {
                float side = id == 0 ? 1 : -1;
                GameObject go = Obj(id == 0 ? "HouseA" : "HouseB", houses, 10 * side, 0, 0);
                House house = Add<House>(go);
                house.houseId = id;
                house.completeNest = 5;
                Foot(go, 5, 4, 5, true);
                Child<MeshRenderer>("Model", go.transform);
                house.houseExit = Obj("Exit", go.transform, -4 * side, 0, 0);

                Transform inside = Child<HouseIndside>("Inside", go.transform, 0, 20, 0).transform;
                GameObject floor = Obj("Floor", inside, 0, -1, 2, 8);
                Foot(floor, 10, 1, 16, false);
                house.houseEnter = Obj("Enter", inside);
                GameObject exit = Obj("ExitZone", inside);
                Add<HouseExitScript>(exit);
                Foot(exit, 2, 2, 2, true);

                GameObject nest = Obj("Nest", inside, 0, 0, 3);
                Add<NestScript>(nest);
                Foot(nest, 2, 2, 2, true);
                MeshRenderer nestMesh = Add<MeshRenderer>(nest);
                nestMesh.enabled = false;
                Set(house, "nestObj", nest);
                Set(house, "nestMesh", nestMesh);
                if (id == 0) nestPos = Obj("ChildNestPos", inside, 1.5f, 0, 3);

                GameObject heap = Obj("FoodHeap", inside, 2.5f, 0, 0);
                Add<MeshRenderer>(heap);
                heap.SetActive(false);
                Set(house, "foodHeapObj", heap);

                GameObject wife = Figure("Wife", inside, 0, 0, 6, true);
                Add<HouseWife>(wife);
                Foot(wife, 2, 2, 2, true);
                GameObject kid = Figure("Kid", inside, -1.5f, 0, 6, true);
                if (winter)
                {
                    Add<HouseWinterFamily>(wife);
                    Add<HouseWinterFamily>(kid);
                }
                else
                {
                    Add<FamilyHideScript>(wife);
                    Add<FamilyHideScript>(kid);
                }
                wife.SetActive(false);
                kid.SetActive(false);
                house.wifeObj = wife;
                Set(house, "kidObj", kid);
            }

            // The screen markers of the Find Home quest, one per house.
            GameObject images = Root("HomeImages");
            Add<RectTransform>(images);
            for (int id = 0; id < 2; id++)
            {
                GameObject image = Obj("HomeImage" + id, images.transform);
                Add<RectTransform>(image);
                Add<Image>(image);
            }
        }

        static void Billboards()
        {
            Add<MeshRenderer>(Root("WifeBillboard", 0, 23, 0));
            GameObject food = Root("FoodHeapBillboard", 0, 22, 0);
            Add<MeshRenderer>(food);
            GameObject text = Obj("FoodHeapText", food.transform);
            Add<RectTransform>(text);
            Add<Text>(text);
        }

        static ItemScript Item(string name, Transform parent, float x, float z, ItemScript.ItemResource id, int quality)
        {
            GameObject go = Obj(name, parent, x, 0, z);
            ItemScript item = Add<ItemScript>(go);
            item.itemId = id;
            item.quality = quality;
            item.points = 10;
            item.isFood = id != ItemScript.ItemResource.BRANCH;
            Foot(go, 1, 1, 1, true);
            Add<MeshRenderer>(go);
            return item;
        }

        // Under "Items" (ItemManager keeps winter flags by their order): a row 3 m apart straight
        // ahead of the start, whose items always come (back) about a second after the scene starts
        // or spawnInterval after use; a second row at x = -4 that comes back by chance, as items do;
        // in winter the ice acorns and snow heaps.
        static void Items(bool winter)
        {
            Transform items = Root("Items").transform;
            Item("Acorn", items, 0, 3, ItemScript.ItemResource.CORN, 10).spawnChance = 1;
            Item("Berry", items, 0, 6, ItemScript.ItemResource.BERRY, 8).spawnChance = 1;
            Item("Mushroom", items, 0, 9, ItemScript.ItemResource.MUSHROOM, 15).spawnChance = 1;
            Item("Toadstool", items, 0, 12, ItemScript.ItemResource.BAD_FOOD, -10).spawnChance = 1;
            Item("Branch", items, 0, 15, ItemScript.ItemResource.BRANCH, 10).spawnChance = 1;
            Item("Acorn2", items, -4, 3, ItemScript.ItemResource.CORN, 10);
            Item("Acorn3", items, -4, 6, ItemScript.ItemResource.CORN, 10);
            Item("Branch2", items, -4, 9, ItemScript.ItemResource.BRANCH, 10);
            Item("Branch3", items, -4, 12, ItemScript.ItemResource.BRANCH, 10);
            if (!winter) return;

            // 17 ice acorns on a ring of 25 m, from (0, 0, 25) on; 3 more under snow heaps.
            for (int i = 0; i < 17; i++)
            {
                Vector3 p = Ring(25, 90 + 18 * i);
                IceCorn("IceCorn" + i, items, p.x, p.z);
            }
            float[,] heaps = { { -4, -4 }, { 4, -4 }, { 8, -8 }, { -8, -8 }, { 12, -12 }, { -12, -12 } };
            for (int i = 0; i < 6; i++)
            {
                GameObject group = Obj("SnowHeap" + i, items, heaps[i, 0], 0, heaps[i, 1]);
                GameObject heap = Obj("Heap", group.transform);
                Add<SnowHeapScript>(heap);
                Foot(heap, 2, 1.5f, 2, true);
                Child<MeshRenderer>("Mesh", heap.transform);
                if (i < 3)
                {
                    ItemScript.ItemResource[] kinds = { ItemScript.ItemResource.CORN, ItemScript.ItemResource.BERRY, ItemScript.ItemResource.MUSHROOM };
                    Item("Buried", group.transform, 0, 0, kinds[i], 10).isBurried = true;
                }
                else IceCorn("BuriedIceCorn", group.transform, 0, 0).isBurried = true;
            }
        }

        static IceCornScript IceCorn(string name, Transform parent, float x, float z)
        {
            GameObject go = Obj(name, parent, x, 0, z);
            IceCornScript corn = Add<IceCornScript>(go);
            Add<MeshRenderer>(go);
            Foot(go, 1, 1, 1, true);
            Halo(go);
            return corn;
        }

        // One creature of each kind on layer 9, each patrolling two waypoints 30 m or more from the
        // start, beyond its aggression range of every place near the start.
        static void Creatures()
        {
            Transform parent = Root("Creatures").transform;
            Creature(parent, AIid.MOUSE, "Mouse", false, 20, 2, 5, 15, 2, 5, 10, 20, 0, 32, 4, 36);
            Creature(parent, AIid.SNAKE, "Snake", true, 40, 6, 8, 20, 1.5f, 4, 20, 30, 28, 28, 32, 24);
            Creature(parent, AIid.SQUIRREL, "EnemySquirrel", true, 50, 5, 10, 25, 3, 7, 20, 30, -28, 28, -32, 24);
            Creature(parent, AIid.WOLF, "Wolf", true, 150, 15, 15, 40, 3, 8, 50, 60, 0, -45, 6, -50);
            Creature(parent, AIid.BADGER, "Badger", true, 100, 10, 10, 30, 2, 6, 35, 45, 40, -10, 40, -18);
        }

        static void Creature(Transform parent, AIid id, string name, bool aggressive, int health, int damage,
            float onRange, float offRange, float walk, float pursuit, int exp, float respawn, float x1, float z1, float x2, float z2)
        {
            GameObject go = Obj(name, parent, x1, 0, z1, 9);
            AIScript ai = Add<AIScript>(go);
            ai.AIid = id;
            ai.aggressive = aggressive;
            ai.maxHealth = ai.curHealth = health;
            ai.attackDamage = damage;
            ai.aggressionOnRange = onRange;
            ai.aggressionOffRange = offRange;
            ai.walkSpeed = walk;
            ai.pursuitSpeed = pursuit;
            ai.expGain = exp;
            ai.respawnInterval = respawn;
            Add<NavMeshAgent>(go);
            Add<Animator>(go);
            Foot(go, 1, 1, 1, false);
            Child<SkinnedMeshRenderer>("Body", go.transform);
            GameObject way = Obj(name + "Way", parent);
            Child<WayPoint>("Point1", way.transform, x1, 0, z1);
            Child<WayPoint>("Point2", way.transform, x2, 0, z2);
            Set(ai, "wayPointsParentObj", way);
        }

        // The twelve regions of the explorer achievement, 60 m out, every 30 degrees from +x.
        static void Regions()
        {
            string[] ids = { "Eg", "Ew", "Fg", "Fw", "GA", "GQ", "Gg", "Gw", "HA", "HQ", "Hg", "Hw" };
            Transform parent = Root("Regions").transform;
            for (int i = 0; i < ids.Length; i++)
            {
                Vector3 p = Ring(60, 30 * i);
                GameObject go = Obj("Region" + (i + 1), parent, p.x, 0, p.z);
                Add<ExploreRegion>(go).achieveId = "CgkImMuKmtgNEAIQ" + ids[i];
                Foot(go, 10, 6, 10, true);
            }
        }

        static void Snowflakes(Transform squirrel)
        {
            GameObject go = Root("Snowflakes");
            SnowflakesScript flakes = Add<SnowflakesScript>(go);
            Set(flakes, "target", squirrel.gameObject);
            Set(flakes, "snowflakesParticle", Child<ParticleSystem>("Particles", go.transform));
        }

        // Outside wives (layer 13 triggers) 7 m behind the start, to the left and right.
        static void Wives()
        {
            Transform wives = Root("wifes").transform;
            for (int i = 0; i < 2; i++)
            {
                GameObject wife = Figure("Wife" + i, wives, i == 0 ? 5 : -5, 0, -5, false);
                wife.layer = 13;
                Add<OutsideWife>(wife);
                Foot(wife, 3, 2, 3, true);
            }
        }

        // The 30 gold acorns on a ring of 20 m, every 12 degrees from (0, 0, 20).
        static void GoldCorns()
        {
            Transform parent = Root("GoldCorns").transform;
            for (int i = 0; i < 30; i++)
            {
                Vector3 p = Ring(20, 90 + 12 * i);
                GameObject go = Obj("GoldCorn" + i, parent, p.x, 0, p.z);
                Add<GoldCorn>(go);
                Add<MeshRenderer>(go);
                Foot(go, 1, 1, 1, true);
                Halo(go);
            }
        }

        // The child waits by the nest of house A; ChildManager binds it and its UI by name. Its
        // CharacterController stands in for the body that lets its trigger meet the water.
        static void Child()
        {
            GameObject go = Root("Child");
            go.transform.position = nestPos.transform.position;
            ChildScript child = Add<ChildScript>(go);
            ChildNeedsScript needs = Add<ChildNeedsScript>(go);
            needs.childNeedChance = new float[] { 0.5f, 0.5f, 0.5f, 0.3f, 0.3f, 0.3f, 0f, 0.3f };
            NavMeshAgent agent = Add<NavMeshAgent>(go);
            Animator animator = Add<Animator>(go);
            Foot(go, 1, 1, 1, true);
            CharacterController cc = Add<CharacterController>(go);
            cc.radius = 0.3f;
            cc.height = 1;
            cc.center = new Vector3(0, 0.5f, 0);
            Set(child, "_navAgent", agent);
            Set(child, "_animator", animator);
            Set(child, "_mesh", Child<SkinnedMeshRenderer>("Body", go.transform));
            Set(child, "nestPosObj", nestPos);
            Set(child, "backPosObj", backPos);
            Obj("ChildSlotToPick", go.transform, 0, 0.4f, 0.4f);

            GameObject icon = Obj("ChildIconBillboard", go.transform, 0, 1.5f, 0);
            GameObject iconImage = Obj("ChildIconImage", icon.transform);
            Add<RectTransform>(iconImage);
            Add<Image>(iconImage);

            GameObject bar = Obj("ChildBarInside", go.transform, 0, 1.8f, 0);
            Add<RectTransform>(bar);
            UI_Bar ui = Add<UI_Bar>(bar);
            ui.mainFillImage = Bar("Fill", bar.transform);
            ui.animFillImage = Bar("AnimFill", bar.transform);
            ui.mainFillImage.fillAmount = ui.animFillImage.fillAmount = 0f;
        }

        static Image Bar(string name, Transform parent)
        {
            GameObject go = Obj(name, parent);
            Add<RectTransform>(go);
            return Add<Image>(go);
        }
    }
}
