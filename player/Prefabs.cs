// The prefab table: what Unity's prefab files would hold for the stage scenes. Resources "guns/Catapult" and
// "bullets/bullet0".."bullet5", and the prefabs that inspector fields hand to Instantiate: enemies (with the tags
// BulletHandler reads), item effects, particles, coins, treasure, wall debris, the warning UI and achievement bars.
// Every prefab is built once (SceneKit.Prefab); fields left out here get placeholders from SceneKit.Wire.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Prefabs
{
    public static void Register()
    {
        // Catapult and the bullets are registered under resource paths; the other prefabs are only
        // built here, each enemy by its row name.
        SceneKit.RegisterResource("guns/Catapult", Catapult());
        // i runs 0..5, giving six resources "bullets/bullet0".."bullets/bullet5".
        for (int i = 0; i < 6; i++) SceneKit.RegisterResource("bullets/bullet" + i, Bullet(i));
        foreach (EnemyRow e in enemies) Enemy(e.name);
        ReversCannon();
        Coin(); CoinParticle(); AchievementBar();
        // The three debris pictures are built by their names.
        WallCrack(); WallCrackHole(); foreach (string d in debris) Picture(d);
        Picture("Cloud"); Picture("Bat");
    }

    // ---- guns and bullets ----

    public static GameObject Catapult()
    {
        return SceneKit.Prefab("Catapult", p =>
        {
            // The gun script, Animator and an AudioSource with a blank clip sit on the root; the
            // stone sprite is the child Stone, placed at (-0.034, 4.33, -5).
            GunHandler gun = SceneKit.PrefabAdd<GunHandler>(p, "");
            // It fires after a 0.3 delay at power 1.
            gun.delayFireTime = 0.3f;
            gun.power = 1f;
            SceneKit.PrefabAdd<Animator>(p, "");                        // state "idle" until "fire"
            SceneKit.PrefabAdd<AudioSource>(p, "").clip = new AudioClip();
            gun.bulletSprite = SceneKit.PrefabAdd<SpriteRenderer>(p, "Stone");
            SceneKit.PrefabObj(p, "Stone").transform.localPosition = new Vector3(-0.034f, 4.33f, -5f);
            // the gauge: the power is 1.3 - |Arrow - Guide| (clamped to 1), the arrow's place when the second tap stops it
            GameObject gauge = SceneKit.PrefabObj(p, "Gauge");
            // Guide and Arrow start at the same height, with Arrow 0.4 to the right of Guide.
            gauge.transform.localPosition = new Vector3(-3f, 3f, -1f);
            SceneKit.PrefabAdd<GaugeHandler>(p, "Gauge").guagePower = 1f;
            SceneKit.PrefabAdd<Animator>(p, "Gauge");
            SceneKit.PrefabObj(p, "Gauge/Guide").transform.localPosition = new Vector3(0f, 1f, 0f);
            SceneKit.PrefabObj(p, "Gauge/Arrow").transform.localPosition = new Vector3(0.4f, 1f, 0f);
        });
    }

    // bullet0..5: the stone of each durability step (GameHandler picks it by the durability upgrade)
    public static GameObject Bullet(int n)
    {
        return SceneKit.Prefab("bullet" + n, p =>
        {
            p.tag = "bullet";                                                    // GroundHittestHandler looks for it
            // Scaled to 0.7, so the 1 x 1 box collider covers 0.7 x 0.7 world units.
            p.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
            SceneKit.PrefabAdd<BoxCollider2D>(p, "").size = new Vector2(1f, 1f);
            BulletHandler b = SceneKit.PrefabAdd<BulletHandler>(p, "");
            // The sound holder is added on the root and filled by Sounds before it is stored.
            b.bulletSound = Sounds(SceneKit.PrefabAdd<BulletSoundsHandler>(p, ""));
            b.body = SceneKit.PrefabObj(p, "Body");                                // first SpriteRenderer in the stone
            b.bulletSprite = SceneKit.PrefabAdd<SpriteRenderer>(p, "Body");
            // The sprite name follows the number, so bullet4 shows "stone4".
            b.bulletSprite.sprite = new Sprite { name = "stone" + n };
            SceneKit.PrefabAdd<Animator>(p, "Body");                            // "endMotion" ends in "end"
            b.bulletDestroyParticle = SceneKit.PrefabAdd<ParticleSystem>(p, "DestroyParticle");
            b.bulletLight = SceneKit.PrefabAdd<Light>(p, "Light");
            // Each effect field holds the BulletEffectHandler of its effect prefab, not the
            // GameObject.
            b.featherEffect = FeatherEffect().GetComponent<BulletEffectHandler>();
            b.fireEffect = FireEffect().GetComponent<BulletEffectHandler>();
            b.shieldEffect = ShieldEffect().GetComponent<BulletEffectHandler>();
            b.speedEffect = SpeedEffect().GetComponent<BulletEffectHandler>();
            b.explosion = Particle("Explosion");
        });
    }

    static BulletSoundsHandler Sounds(BulletSoundsHandler s)
    {
        // Fourteen AudioClip[] fields, named as strings, each get one blank clip from Clips; the
        // names must match the fields of BulletSoundsHandler.
        Clips(s, "hitSoundClips", "downSoundClips", "bombSoundClips", "impactSoundClips", "treasureSoundClips",
            "enemyBulletSoundClips", "itemSoundClips", "explosionSoundClips", "shieldHitSounds", "hammerSounds",
            "flierSounds", "orcHitSounds", "goblinHitSounds", "ogreHitSounds");
        return s;
    }

    // ---- item effects (BulletHandler.StartItemEffect) ----

    public static GameObject FeatherEffect()
    {
        return SceneKit.Prefab("FeatherEffect", p =>
        {
            FeatherEffectHandler f = SceneKit.PrefabAdd<FeatherEffectHandler>(p, "");
            // Two wings and a wheel, each stored as a transform together with the renderer of its
            // Sprite child.
            f.rightWing = SceneKit.PrefabObj(p, "RightWing").transform;
            f.leftWing = SceneKit.PrefabObj(p, "LeftWing").transform;
            f.wingWheel = SceneKit.PrefabObj(p, "WingWheel").transform;
            f.rightWingSprite = SceneKit.PrefabAdd<SpriteRenderer>(p, "RightWing/Sprite");
            f.leftWingSprite = SceneKit.PrefabAdd<SpriteRenderer>(p, "LeftWing/Sprite");
            f.wingWheelSprite = SceneKit.PrefabAdd<SpriteRenderer>(p, "WingWheel/Sprite");
        });
    }

    public static GameObject FireEffect()
    {
        return SceneKit.Prefab("FireEffect", p =>
        {
            // The handler's particle is the Fire child's ParticleSystem; the next line reads it
            // back with GetComponent to set a 0.5 lifetime.
            SceneKit.PrefabAdd<FireEffectHandler>(p, "").particle = SceneKit.PrefabAdd<ParticleSystem>(p, "Fire");
            SceneKit.PrefabObj(p, "Fire").GetComponent<ParticleSystem>().startLifetime = 0.5f;
        });
    }

    public static GameObject ShieldEffect()
    {
        return SceneKit.Prefab("ShieldEffect", p =>
            SceneKit.PrefabAdd<ShieldEffectHandler>(p, "").sprite = SceneKit.PrefabAdd<SpriteRenderer>(p, "Shield"));
    }

    public static GameObject SpeedEffect()
    {
        return SceneKit.Prefab("SpeedEffect", p =>
        {
            SpeedEffectHandler s = SceneKit.PrefabAdd<SpeedEffectHandler>(p, "");
            // A LineRenderer sits on the root; the handler's widths run from 1 at the start to 0.2
            // at the end, and the Wind particle lives 0.5.
            SceneKit.PrefabAdd<LineRenderer>(p, "");
            s.particle = SceneKit.PrefabAdd<ParticleSystem>(p, "Wind");
            s.particle.startLifetime = 0.5f;
            s.startWidth = 1f;
            s.endWidth = 0.2f;
        });
    }

    // ---- enemies (CreateScrollCharactorHandler picks its upgrade by the prefab's name) ----

    sealed class EnemyRow
    {
        /// <summary>
        /// One enemy's settings; y and type default to 0, so only rows that pass them differ.
        /// </summary>
        public string name, tag; public Type script; public float width, height, y; public int type;
        public EnemyRow(string name, Type script, string tag, float width, float height, float y = 0f, int type = 0)
        { this.name = name; this.script = script; this.tag = tag; this.width = width; this.height = height; this.y = y; this.type = type; }
    }

    // name (as the spawners know it), script, tag BulletHandler.OnTriggerEnter2D reads, collider width and height
    // above the feet, collider bottom above the feet, SupplyHandler type (1 fire, 2 shield, 3 speed)
    static readonly EnemyRow[] enemies =
    {
        new EnemyRow("Soldier",       typeof(SoldierHandler),      "soldierOBJ",     1.2f, 2.6f),
        new EnemyRow("Bomber",        typeof(BomberHandler),       "bomberOBJ",      1.2f, 2.6f),
        new EnemyRow("Deserter",      typeof(DeserterHandler),     "deserterOBJ",    1.2f, 2.6f),
        new EnemyRow("Shield",        typeof(ShieldHandler),       "shieldOBJ",      2.0f, 3.5f),
        new EnemyRow("Hammer",        typeof(HammerHandler),       "hammerOBJ",      2.0f, 3.5f),
        new EnemyRow("Supply_fire",   typeof(SupplyHandler),       "supplyOBJ",      1.2f, 2.6f, 0f, 1),
        new EnemyRow("Supply_shield", typeof(SupplyHandler),       "supplyOBJ",      1.2f, 2.6f, 0f, 2),
        new EnemyRow("Supply_speed",  typeof(SupplyHandler),       "supplyOBJ",      1.2f, 2.6f, 0f, 3),
        new EnemyRow("GoblinBird",    typeof(GoblinBirdHandler),   "birdOBJ",        1.5f, 1.5f, 3f),
        new EnemyRow("Rocket",        typeof(GoblinRocketHandler), "rocket",         1.5f, 1.5f, 2f),
        new EnemyRow("Crank",         typeof(CrankHandler),        "crank",          2.0f, 3.5f),
        new EnemyRow("EnemyCannon",   typeof(EnemyCannonHandler),  "enemyCannonOBJ", 1.0f, 1.0f, -0.5f),
    };

    public static GameObject Enemy(string name)
    {
        // The name must match a row; Array.Find returns null otherwise.
        EnemyRow e = Array.Find(enemies, r => r.name == name);
        return SceneKit.Prefab(name, p =>
        {
            p.tag = e.tag;
            BoxCollider2D box = SceneKit.PrefabAdd<BoxCollider2D>(p, "");
            box.size = new Vector2(e.width, e.height);
            // The collider's centre sits half its height above y, so it spans y to y + height:
            // Soldier 0 to 2.6 (offset 1.3), GoblinBird 3 to 4.5 (offset 3.75), EnemyCannon -0.5
            // to 0.5 (offset 0).
            box.offset = new Vector2(0f, e.y + e.height / 2f);
            // The row's script is added by Type and cast, so each script in the table must derive
            // from CharactorHandler; all get the same speed range, 0 to 0.2.
            CharactorHandler c = (CharactorHandler)p.AddComponent(e.script);
            c.minSpeed = 0f;
            c.maxSpeed = 0.2f;
            c.renderers = new[] { SceneKit.PrefabAdd<SpriteRenderer>(p, "Body") };
            Animator anim = SceneKit.PrefabAdd<Animator>(p, "Body");          // runs; "hit" ends in "end" (SoldierHandler waits for it)
            anim.defaultState = "run";
            // Every script but EnemyCannonHandler gets the Body animator through its "animator"
            // field, set by name.
            if (!(c is EnemyCannonHandler)) SceneKit.Set(c, "animator", anim);
            // The type checks run in order and at most one branch applies; Shield and GoblinBird
            // match none and keep only the common parts.
            if (c is SoldierHandler s)
            {
                s.bloodParticleSmall = Particle("BloodSmall");
                s.bloodParticleBig = Particle("BloodBig");
            }
            else if (c is BomberHandler b)
            {
                b.particle = Particle("BombParticle");
                b.smoke = BomberSmoke();
            }
            else if (c is DeserterHandler d) d.treasure = TreasureBox();
            else if (c is HammerHandler) anim.nextStates = new Dictionary<string, string> { { "hit", "run" } };   // runs on after the slash
            else if (c is SupplyHandler su)
            {
                // The supply type is copied from the row: 1, 2 or 3 for fire, shield or speed.
                su.type = e.type;
                su.bottleAnimator = SceneKit.PrefabAdd<Animator>(p, "Bottle");
                su.circle = SceneKit.PrefabObj(p, "Circle");
                // The circle sits at (0, 2, -1) and carries its own handler and a trail.
                su.circle.transform.localPosition = new Vector3(0f, 2f, -1f);
                SceneKit.PrefabAdd<MagicBottleCircleHandler>(p, "Circle");
                SceneKit.PrefabAdd<TrailRenderer>(p, "Circle");
            }
            else if (c is GoblinRocketHandler r)
            {
                // The rocket's body is the same Body object that holds the sprite and animator.
                r.body = SceneKit.PrefabObj(p, "Body").transform;
                r.explosionParticle = Particle("RocketExplosion").GetComponent<ParticleSystem>();
            }
            else if (c is CrankHandler k)
            {
                k.armJoint = SceneKit.PrefabObj(p, "ArmJoint").transform;
                // The arm joint sits at (0.5, 2.5); the hook is its child, so it moves with the
                // joint.
                k.armJoint.localPosition = new Vector3(0.5f, 2.5f, 0f);
                k.hook = SceneKit.PrefabObj(p, "ArmJoint/Hook").transform;
                k.lineR = SceneKit.PrefabAdd<LineRenderer>(p, "Rope");
                k.particle = SceneKit.PrefabAdd<ParticleSystem>(p, "Dust");
            }
            else if (c is EnemyCannonHandler ec) ec.hitParticle = Particle("CannonHit");
        });
    }

    // the reverse cannon of the last levels: aims with the warning UI, then shoots across the screen
    public static GameObject ReversCannon()
    {
        return SceneKit.Prefab("ReversCannon", p =>
        {
            // Tagged "reversCannon" with a 3 x 1.5 collider; the warning UI prefab becomes its
            // warnningUIObject.
            p.tag = "reversCannon";
            SceneKit.PrefabAdd<BoxCollider2D>(p, "").size = new Vector2(3f, 1.5f);
            ReversCannonHandler r = SceneKit.PrefabAdd<ReversCannonHandler>(p, "");
            r.warnningUIObject = WarnningUI();
            r.cannonSprite = SceneKit.PrefabAdd<SpriteRenderer>(p, "Cannon");
            r.explosionParticle = Particle("CannonExplosion");
            // A blank cannon clip, and one blank clip in warningSounds.
            r.cannonSound = new AudioClip();
            Clips(r, "warningSounds");
        });
    }

    public static GameObject WarnningUI()
    {
        return SceneKit.Prefab("WarnningUI", p =>
        {
            WarnningUI w = SceneKit.PrefabAdd<WarnningUI>(p, "");
            // The rect is on the root; UI adds a RectTransform before each Image.
            w.rect = SceneKit.PrefabAdd<RectTransform>(p, "");
            w.dotLineBasket = SceneKit.PrefabAdd<RectTransform>(p, "DotLineBasket");
            w.dotLine = UI<Image>(p, "DotLineBasket/DotLine");
            w.dotCircle = UI<Image>(p, "DotLineBasket/DotCircle");
            w.warnningIconBasket = SceneKit.PrefabAdd<RectTransform>(p, "IconBasket");
            // The icon's RectTransform is stored first, then UI adds its Image on the same path.
            w.warnningIcon = SceneKit.PrefabAdd<RectTransform>(p, "IconBasket/WarnningIcon");
            UI<Image>(p, "IconBasket/WarnningIcon");
        });
    }

    // ---- what enemies leave behind ----

    // a particle that removes itself (AutoRemoveParticleHandler)
    public static GameObject Particle(string name)
    {
        return SceneKit.Prefab(name, p =>
        {
            // Each of these particles has a duration of 1 and a lifetime of 0.5; the names used
            // are Explosion, BloodSmall, BloodBig, BombParticle, RocketExplosion, CannonHit and
            // CannonExplosion.
            ParticleSystem ps = SceneKit.PrefabAdd<ParticleSystem>(p, "");
            ps.duration = 1f;
            ps.startLifetime = 0.5f;
            SceneKit.PrefabAdd<AutoRemoveParticleHandler>(p, "");
        });
    }

    public static GameObject BomberSmoke()
    {
        return SceneKit.Prefab("BomberSmoke", p =>
            SceneKit.PrefabAdd<SmokeParticleHandler>(p, "").smoke = SceneKit.Prefab("SmokePuff", q =>
            {
                SceneKit.PrefabAdd<SpriteRenderer>(q, "");
                SceneKit.PrefabAdd<SizingObjectHandler>(q, "").sizingOffset = 0.95f;
                SceneKit.PrefabAdd<ScrollObjectHandler>(q, "").scrollOffset = 1f;
            }));
    }

    public static GameObject TreasureBox()
    {
        return SceneKit.Prefab("TreasureBox", p =>
        {
            SceneKit.PrefabAdd<SpriteRenderer>(p, "");
            // The Top child's transform becomes boxTop.
            SceneKit.PrefabAdd<TreasureBoxHandler>(p, "").boxTop = SceneKit.PrefabObj(p, "Top").transform;
        });
    }

    // GoldPanelHandler.coinParticle: coins that spread and fly into the stone
    public static GameObject CoinParticle()
    {
        return SceneKit.Prefab("CoinParticle", p =>
        {
            CoinParticleHandler c = SceneKit.PrefabAdd<CoinParticleHandler>(p, "");
            // A Coin child sprite serves as the coin object, with a blank clip for its sound.
            c.coinObject = SceneKit.PrefabObj(p, "Coin");
            SceneKit.PrefabAdd<SpriteRenderer>(p, "Coin");
            c.coinSoundClip = new AudioClip();
        });
    }

    // a coin alone (EarnCoinParticleHandler.coinObject of the menu's result panel)
    public static GameObject Coin() { return Picture("Coin"); }

    // AchievementHandler.achivementBar of the menu: the bar that pops up when an achievement is completed
    public static GameObject AchievementBar()
    {
        return SceneKit.Prefab("AchievementBar", p =>
        {
            // Five rects at the root level and two under shadowBasket are set by field name; the
            // title, content text and ring icon come through UI.
            AchievementBarHandler a = SceneKit.PrefabAdd<AchievementBarHandler>(p, "");
            a.rect = SceneKit.PrefabAdd<RectTransform>(p, "");
            foreach (string f in new[] { "mask", "ringCircle", "rectBG", "rightCircle", "shadowBasket" })
                SceneKit.Set(a, f, SceneKit.PrefabAdd<RectTransform>(p, f));
            foreach (string f in new[] { "leftShadow", "rightShadow" })
                SceneKit.Set(a, f, SceneKit.PrefabAdd<RectTransform>(p, "shadowBasket/" + f));
            a.title = UI<Text>(p, "Title");
            a.content = UI<Text>(p, "Content");
            a.icon = UI<RawImage>(p, "ringCircle/Icon");
            a.achievementButton = SceneKit.PrefabObj(p, "Button");
        });
    }

    // ---- walls ----

    static readonly string[] debris = { "Debris0", "Debris1", "Debris2" };

    /// <summary>
    /// Three pictures, in the order Debris0..Debris2.
    /// </summary>
    public static GameObject[] Debris() { return Array.ConvertAll(debris, Picture); }

    public static GameObject WallCrack() { return Picture("WallCrack"); }

    public static GameObject WallCrackHole() { return Picture("WallCrackHole"); }

    // a plain picture; scrolls off when it has ScrollObjectHandler (background) or AutoScrollObjectHandler
    public static GameObject Picture(string name)
    {
        return SceneKit.Prefab(name, p =>
        {
            // Only Cloud and Bat get a start place and a scroll script; any other name, such as
            // Coin or WallCrack, is a bare SpriteRenderer. Cloud sits at x 30, y 8, z 10 with
            // ScrollObjectHandler; Bat sits at x 30, y 12, z 5 with AutoScrollObjectHandler at
            // offset 0.2.
            SceneKit.PrefabAdd<SpriteRenderer>(p, "");
            if (name == "Cloud") { p.transform.localPosition = new Vector3(30f, 8f, 10f); SceneKit.PrefabAdd<ScrollObjectHandler>(p, ""); }
            if (name == "Bat") { p.transform.localPosition = new Vector3(30f, 12f, 5f); SceneKit.PrefabAdd<AutoScrollObjectHandler>(p, "").scrollOffset = 0.2f; }
        });
    }

    // ---- helpers ----

    static T UI<T>(GameObject prefab, string path) where T : Component
    {
        // The RectTransform goes on first, then T on the same path, and T is returned.
        SceneKit.PrefabAdd<RectTransform>(prefab, path);
        return SceneKit.PrefabAdd<T>(prefab, path);
    }

    // one blank clip in each AudioClip[] field (the scripts pick one at random)
    static void Clips(Component c, params string[] fields)
    {
        // Set gets the field names as strings, so each name must be kept in step with the script's
        // field.
        foreach (string f in fields) SceneKit.Set(c, f, new[] { new AudioClip() });
    }
}
