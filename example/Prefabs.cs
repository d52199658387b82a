// The editor's part, written as data: the ManagerVarsContainer asset, the prefabs and their clips.
// In Unity these are files the editor makes; here they are objects outside every scene.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Game
    {
        /// <summary>
        /// RegisterScenes names these layers Ground, EnemyBody, Player and Bottom, so lookups of a
        /// layer by name resolve to these numbers.
        /// </summary>
        public const int GroundLayer = 8, EnemyBodyLayer = 9, PlayerLayer = 12, BottomLayer = 14;

        /// <summary>
        /// With a parent, x and y are local to it; without one the node sits at the root and z is
        /// always 0.
        /// </summary>
        static GameObject Node(string name, Transform parent = null, float x = 0, float y = 0)
        {
            GameObject go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = new Vector3(x, y, 0);
            return go;
        }

        /// <summary>
        /// set runs after AddComponent; while a scene is being built Awake waits until the builder
        /// finishes, and prefabs outside every scene are not woken, so the values set here are in
        /// place before Awake.
        /// </summary>
        static T Add<T>(GameObject go, Action<T> set = null) where T : Component, new()
        {
            T c = go.AddComponent<T>();
            set?.Invoke(c);
            return c;
        }

        /// <summary>
        /// Each name gives a new Sprite, in the order given.
        /// </summary>
        static Sprite[] Sprites(params string[] names) => names.Select(n => new Sprite(n)).ToArray();

        /// <summary>
        /// AddEvent keeps the events sorted by time, so the order of the tuples passed does not
        /// matter.
        /// </summary>
        static AnimationClip Clip(string name, float length, params (float time, string function)[] events)
        {
            AnimationClip clip = new AnimationClip(name, length);
            foreach (var (time, function) in events) clip.AddEvent(new AnimationEvent { time = time, functionName = function });
            return clip;
        }

        /// <summary>A clip that switches a hit box on for the middle of its length.</summary>
        static AnimationClip HitClip(string name, float length, string hitBox, params (float, string)[] events)
        {
            // For example, a 0.6 s clip turns its hit box on at 0.06 s and off at 0.48 s.
            AnimationClip clip = Clip(name, length, events);
            clip.SetCollider(length * 0.1f, hitBox, true);
            clip.SetCollider(length * 0.8f, hitBox, false);
            return clip;
        }

        /// <summary>The event of a skill's clip at half its length, if the skill has one.</summary>
        static (float, string)[] Halfway(float length, string function) =>
            function == null ? new (float, string)[0] : new[] { (length / 2, function) };

        /// <summary>
        /// Colliders are solid and enabled unless told otherwise.
        /// </summary>
        static BoxCollider2D Box(GameObject go, float w, float h, bool trigger = false, bool on = true) =>
            Add<BoxCollider2D>(go, c => { c.size = new Vector2(w, h); c.isTrigger = trigger; c.enabled = on; });

        static Rigidbody2D Body(GameObject go, float gravity, float drag) =>
            Add<Rigidbody2D>(go, rb => { rb.gravityScale = gravity; rb.drag = drag; });

        static GameObject TextPrefab(string name)
        {
            GameObject go = Node(name);
            Add<Text>(go);
            return go;
        }

        /// <summary>
        /// The hero lists (photographs, icons, prefabs, skill three backgrounds) are filled in the
        /// same order, xiaobu, dali, yida, diaochan, so one index lines up across them.
        /// </summary>
        static ManagerVars BuildAsset()
        {
            ManagerVars vars = ScriptableObject.CreateInstance<ManagerVars>();
            vars.name = "ManagerVarsContainer";
            for (int i = 0; i < 2; i++)
            {
                GameObject figure = Node("Figure" + i);
                // The lambda runs inside Add during this pass of the loop, so it reads i at once
                // and the sprites are figure0 and figure1.
                Add<SpriteRenderer>(Node("Sprite", figure.transform), r => r.sprite = new Sprite("figure" + i));
                vars.main_Figure.Add(figure);
            }
            vars.player_photograph.AddRange(Sprites("photo_xiaobu", "photo_dali", "photo_yida", "photo_diaochan"));
            vars.player_icon.AddRange(Sprites("icon_xiaobu", "icon_dali", "icon_yida", "icon_diaochan"));
            // The four numbers are the lengths in seconds of the attack, skill one, skill two and
            // skill three clips.
            vars.player.Add(Hero<PlayerXiaobu>("Xiaobu", 0.292f, 0.917f, 0.875f, 2.125f));
            vars.player.Add(Hero<PlayerDali>("Dali", 0.458f, 0.792f, 0.708f, 1.292f));
            // Only Yida's skill two clip sends SkTwo at half its length, and only Diaochan's skill
            // three clip sends SkThree.
            vars.player.Add(Hero<PlayerYida>("Yida", 0.542f, 0.792f, 0.958f, 2.125f, skTwo: "SkTwo"));
            vars.player.Add(Hero<PlayerDiaochan>("Diaochan", 0.458f, 0.708f, 0.875f, 1.042f, skThree: "SkThree"));
            vars.enemy.Add(Enemy<EnemyDumplings>("Dumplings", 2f));
            vars.enemy.Add(Enemy<EnemyPillow>("Pillow", 2f));
            // BoomPepper slides further than the other enemies, with drag 1.5 against the default
            // 3.
            vars.enemy.Add(Enemy<EnemyBoomPepper>("BoomPepper", 5f, drag: 1.5f));
            vars.enemy.Add(Enemy<EnemyShoes>("Shoes", 3f));
            vars.enemy.Add(Enemy<EnemyPen>("Pen", 1.5f));
            vars.boss.Add(Boss());
            vars.bossIcon.AddRange(Sprites("icon_pepperking"));
            // The two rooms differ only in the x of the totem, the Dian trap and the platform.
            vars.room_num.Add(Room("Room1", totemX: 5, dianX: -14, platformX: -4));
            vars.room_num.Add(Room("Room2", totemX: -5, dianX: 11, platformX: 4));
            GameObject hurt = Node("HurtText");
            Add<TextMesh>(Node("Text", hurt.transform));
            vars.hurtText.Add(hurt);
            // Each prop's tag is its name, with a gravity 1 body and a solid 0.5 box.
            foreach (string tag in new[] { "Gold", "Soda", "Drug", "Pill" })
            {
                GameObject prop = Node(tag);
                prop.tag = tag;
                Body(prop, 1, 1);
                Box(prop, 0.5f, 0.5f);
                vars.Prop.Add(prop);
            }
            vars.SkillThreeBG.AddRange(Sprites("bg_xiaobu", "bg_dali", "bg_yida", "bg_diaochan"));
            // Twelve skill icons, named skill0 to skill11.
            vars.SkillIcon.AddRange(Enumerable.Range(0, 12).Select(i => new Sprite("skill" + i)));
            // BossBall index 0 is the pepper and index 1 the red envelope; PlayerBall indices 0 to
            // 3 follow the order below.
            vars.BossBall.Add(Pepper());
            vars.BossBall.Add(Envelope());
            vars.PlayerBall.Add(Excavator());
            vars.PlayerBall.Add(Ball("YidaBall"));
            vars.PlayerBall.Add(Ball("YidaSkillTwoBall"));
            vars.PlayerBall.Add(Ball("DiaochanBall"));
            return vars;
        }

        /// <summary>
        /// Every hero gets four trigger hit boxes, one unit ahead of it and switched off, which its
        /// clips switch on and off by child name.
        /// </summary>
        static GameObject Hero<T>(string name, float attack, float one, float two, float three, string skTwo = null, string skThree = null) where T : PlayerFather, new()
        {
            GameObject hero = Node(name);
            hero.tag = "Player";
            hero.layer = PlayerLayer;
            Body(hero, 1, 2);
            Add<CapsuleCollider2D>(hero, c => c.size = new Vector2(1, 2));
            Animator anim = Add<Animator>(hero);
            Add<T>(hero);
            // CastPoint sits one unit below the hero's centre.
            Node("CastPoint", hero.transform, 0, -1);
            foreach (string box in new[] { "attackColl", "skillOneColl", "skillTwoColl", "skillThreeColl" })
            {
                GameObject hit = Node(box, hero.transform, 1, 0);
                Box(hit, 2.5f, 2, trigger: true, on: false);
                Add<PlayerAttack>(hit);
            }
            // For example, Xiaobu's 0.292 s attack turns attackColl on at about 0.029 s and off at
            // about 0.234 s.
            anim.AddClip("attacking", HitClip(name + "_attack", attack, "attackColl"));
            anim.AddClip("skill_one", HitClip(name + "_skill_one", one, "skillOneColl"));
            // Halfway adds no event when skTwo is null; for Yida it sends SkTwo at 0.958 / 2 =
            // 0.479 s.
            anim.AddClip("skill_two", HitClip(name + "_skill_two", two, "skillTwoColl", Halfway(two, skTwo)));
            anim.AddClip("skill_three", HitClip(name + "_skill_three", three, "skillThreeColl", Halfway(three, skThree)));
            // The die clip has no events and switches no collider.
            anim.AddClip("dieing", Clip(name + "_die", 1f));
            return hero;
        }

        static GameObject Enemy<T>(string name, float speed, float drag = 3) where T : EnemyFather, new()
        {
            GameObject enemy = Node(name);
            enemy.tag = "Enemy";
            enemy.layer = EnemyBodyLayer;
            Body(enemy, 2, drag);
            Box(enemy, 1, 1.5f);
            Animator anim = Add<Animator>(enemy);
            // moveSpeed is set on the prefab, outside every scene, so no Awake has run before it.
            Add<T>(enemy, e => e.moveSpeed = speed);
            GameObject attack = Node("EnemyAttack", enemy.transform, 1, 0);
            // The attack area is a trigger, switched off until the attacking clip turns it on.
            Add<PolygonCollider2D>(attack, c => { c.points = new[] { new Vector2(-1, -1), new Vector2(1, 1) }; c.isTrigger = true; c.enabled = false; });
            Add<EnemyAttack>(attack);
            // On at 0.06 s and off at 0.48 s, then AttackTimer at the clip's end, 0.6 s.
            AnimationClip attacking = HitClip(name + "_attack", 0.6f, "EnemyAttack", (0.6f, "AttackTimer"));
            // Pen also sends Attack at 0.1 s; AddEvent re-sorts it between the collider's on and
            // off events.
            if (name == "Pen") attacking.AddEvent(new AnimationEvent { time = 0.1f, functionName = "Attack" });
            anim.AddClip("attacking", attacking);
            anim.AddClip("hurting", Clip(name + "_hurt", 0.3f, (0.3f, "HurtTimer")));
            anim.AddClip("isDie", Clip(name + "_die", 0.5f, (0.5f, "DieTimer")));
            // Every enemy gets this 1.792 s clip, with the area on from about 0.179 s to 1.434 s
            // and no AttackTimer event.
            anim.AddClip("BoomPapper_attack", HitClip("BoomPapper_attack", 1.792f, "EnemyAttack"));
            return enemy;
        }

        /// <summary>
        /// The boss has no hit box child; its attack clip only sends AttackTimer at its end, 1.458
        /// s.
        /// </summary>
        static GameObject Boss()
        {
            GameObject boss = Node("PepperKing");
            boss.tag = "Boss";
            boss.layer = EnemyBodyLayer;
            Body(boss, 2, 2);
            Box(boss, 2, 3);
            Animator anim = Add<Animator>(boss);
            // The boss's speed and idle time are set on the prefab before any scene uses it.
            Add<BossPepperKing>(boss, b => { b.moveSpeed = 4; b.idleTime = 2; });
            anim.AddClip("idleing", Clip("PepperKing_idle", 1f));
            anim.AddClip("attacking", Clip("PepperKing_attack", 1.458f, (1.458f, "AttackTimer")));
            anim.AddClip("hurting", Clip("PepperKing_hurt", 0.3f, (0.3f, "HurtTimer")));
            anim.AddClip("isDie", Clip("PepperKing_die", 1f, (1f, "DieTimer")));
            return boss;
        }

        /// <summary>
        /// The pepper has no gravity and no drag and only touches things through its trigger
        /// circle.
        /// </summary>
        static GameObject Pepper()
        {
            GameObject pepper = Node("Pepper");
            Body(pepper, 0, 0);
            Add<CircleCollider2D>(pepper, c => { c.radius = 0.4f; c.isTrigger = true; });
            Add<Pepper>(pepper);
            return pepper;
        }

        static GameObject Envelope()
        {
            GameObject red = Node("Redenvelopes");
            // Gravity 0.5 makes the envelope fall at half the usual rate.
            Body(red, 0.5f, 0);
            Box(red, 0.6f, 0.4f, trigger: true);
            Add<Redenvelopes>(red);
            return red;
        }

        /// <summary>
        /// The excavator has no Rigidbody2D and is scaled to 0.8 in x and y.
        /// </summary>
        static GameObject Excavator()
        {
            GameObject excavator = Node("Excavator");
            excavator.transform.localScale = new Vector3(0.8f, 0.8f, 1);
            Add<PolygonCollider2D>(excavator, c => { c.points = new[] { new Vector2(-2, -1.5f), new Vector2(2, 1.5f) }; c.isTrigger = true; });
            Add<Excavator>(excavator);
            return excavator;
        }

        static GameObject Ball(string name)
        {
            GameObject ball = Node(name);
            Add<PolygonCollider2D>(ball, c => { c.points = new[] { new Vector2(-0.4f, -0.4f), new Vector2(0.4f, 0.4f) }; c.isTrigger = true; });
            Add<PlayerBall>(ball);
            return ball;
        }

        /// <summary>A room: playerPoint, ground, walls and a platform above the enemies' heads, a floor
        /// below that removes what falls, the two traps, and the EnemyManager with its three points.</summary>
        static GameObject Room(string name, float totemX, float dianX, float platformX)
        {
            // Every part below is placed relative to the room's root, with playerPoint at its
            // origin.
            GameObject room = Node(name);
            Node("playerPoint", room.transform, 0, 0);
            // The ground is centred at y -3 and 2 high, so its top is at y -2 and it spans x -18
            // to 18; the walls at x ±17 reach from y -2 to 12; the platform's top is about y 0.3.
            foreach (var (part, x, y, w, h) in new[] { ("ground", 0f, -3f, 36f, 2f), ("leftWall", -17f, 5f, 2f, 14f), ("rightWall", 17f, 5f, 2f, 14f), ("platform", platformX, 0.2f, 3f, 0.2f) })
            {
                GameObject wall = Node(part, room.transform, x, y);
                wall.layer = GroundLayer;
                Box(wall, w, h);
            }
            // The bottom sits at y -7, below the ground, and at 60 wide it is wider than the
            // room's walls.
            GameObject bottom = Node("bottom", room.transform, 0, -7);
            bottom.layer = BottomLayer;
            Box(bottom, 60, 2);
            // The totem floats at y 0.3 on a body with no gravity and touches things only through
            // its trigger.
            GameObject totem = Node("Totem", room.transform, totemX, 0.3f);
            Body(totem, 0, 0);
            Add<CircleCollider2D>(totem, c => { c.radius = 0.6f; c.isTrigger = true; });
            Add<Totem>(totem);
            // At y -1.75 with half-height 0.25 the trap's bottom edge is at y -2, the top of the
            // ground.
            GameObject dian = Node("Dian", room.transform, dianX, -1.75f);
            Box(dian, 1, 0.5f, trigger: true);
            Add<Dian>(dian);
            GameObject manager = Node("EnemyManager", room.transform);
            // EnemyData is added before EnemyManager on the same object.
            Add<EnemyData>(manager);
            Add<EnemyManager>(manager);
            // The three points are children of the manager, at x -10, 10 and 12 relative to the
            // room.
            Node("point1", manager.transform, -10, 0);
            Node("point2", manager.transform, 10, 0);
            Node("point3", manager.transform, 12, 0);
            return room;
        }
    }
}
