/*
 * Builds the GamePlay scene's prefabs: eggs, birds, bosses and their parts, explosives, crates,
 * missiles and damage flashes. Each builder puts a plain object together, tags it, and gives it a
 * body, a collider, scripts and sounds before passing it to Prefab. Builders hand their results to
 * one another in a fixed order. EggPrefabs returns plain, split and motorized eggs, which
 * BirdPrefabs hands out by index. BossParts returns six pieces that BossPrefab reads by position.
 * Shared pieces, such as the puff and the coin, are built once and given to every user.
 */
using System.Collections.Generic;
using UnityEngine;
using static Host.Build;

namespace Host {

    // The GamePlay scene's prefabs: objects out of the scene, copied by Instantiate.
    public static partial class GamePlayScene {

        // The birds of T_BIRDS that fly in waves; MiniBoss and Boss have prefabs of their own.
        static readonly string[] birdNames = {
            "Bird", "Bird_Shooter", "Harley", "Bird_Ground", "Bird_Fast", "Bird_Kamikaze", "Bird_Mecha",
            "Truck", "Bird_AirKamikaze", "Plane_Small", "Plane_Large",
        };

        /// <summary>
        /// The tween is added disabled so it does not play until something enables it.
        /// </summary>
        static T Tween<T>(GameObject go, float duration) where T : UITweener {
            T t = go.AddComponent<T>();
            t.duration = duration;
            t.enabled = false;
            return t;
        }

        /// <summary>
        /// When the tween finishes, it calls the named method on the receiver.
        /// </summary>
        static T Tween<T>(GameObject go, float duration, GameObject receiver, string method) where T : UITweener {
            T t = Tween<T>(go, duration);
            t.eventReceiver = receiver;
            t.callWhenFinished = method;
            return t;
        }

        static GameObject Particle(string name, GameObject parent, bool active) {
            GameObject go = Obj(name, parent);
            go.AddComponent<ParticleSystem>();
            go.SetActive(active);
            return go;
        }

        /// <summary>
        /// A particle prefab is a parentless, active object.
        /// </summary>
        static GameObject ParticlePrefab(string name) {
            return Prefab(Particle(name, null, true));
        }

        static GameObject Tagged(string name, GameObject parent, string tag) {
            GameObject go = Obj(name, parent);
            go.tag = tag;
            return go;
        }

        static SphereCollider Sphere(GameObject go, float radius, bool trigger) {
            SphereCollider c = go.AddComponent<SphereCollider>();
            c.radius = radius;
            c.isTrigger = trigger;
            return c;
        }

        static Rigidbody Body(GameObject go, bool gravity) {
            Rigidbody r = go.AddComponent<Rigidbody>();
            r.useGravity = gravity;
            return r;
        }

        /// <summary>
        /// Clip names are numbered from 1: ("Boss_Hit", 3) gives Boss_Hit1, Boss_Hit2 and
        /// Boss_Hit3.
        /// </summary>
        static List<AudioClip> Clips(string prefix, int count) {
            List<AudioClip> clips = new List<AudioClip>();
            for (int i = 1; i <= count; i++) clips.Add(Clip(prefix + i));
            return clips;
        }

        // The eggs the birds throw: a plain one (hurts the player it reaches, bursts when shot), a
        // splitting one (two shell halves, hurts where it lands) and a motorized one.
        static GameObject[] EggPrefabs() {
            // One puff and one set of exploding and toxic objects are shared by all three eggs.
            GameObject puff = ParticlePrefab("Particle_Puff");
            GameObject exploding = Obj("ExplodingEgg", null);
            exploding.AddComponent<ExplodingEgg>().particlePuff = puff;
            Prefab(exploding);
            GameObject toxic = Prefab(Obj("Egg_Toxic", null));
            GameObject toxic2 = Prefab(Obj("Egg_Toxic2", null));

            // The plain egg gets no gravity, while the split and motorized eggs fall.
            GameObject plain = Egg("Egg", false, puff, exploding, toxic, toxic2);

            GameObject split = Egg("Egg_Split", true, puff, exploding, toxic, toxic2);
            EggHalves(split, split);
            Obj("Egg Indicator", split);

            // The motorized egg's halves sit under EggRotation/EggHolder but are jointed to the
            // motorized egg's own body.
            GameObject motorized = Egg("Motorized_Egg", true, puff, exploding, toxic, toxic2);
            motorized.AddComponent<Animator>();
            GameObject holder = Obj("EggHolder", Obj("EggRotation", motorized));
            EggHalves(holder, motorized);

            // The order is fixed: index 0 is the plain egg, 1 the split egg and 2 the motorized
            // egg.
            return new GameObject[] { Prefab(plain), Prefab(split), Prefab(motorized) };
        }

        /// <summary>
        /// Each egg gets the Egg tag, a body whose gravity follows falls, and a trigger sphere of
        /// radius 0.3.
        /// </summary>
        static GameObject Egg(string name, bool falls, GameObject puff, GameObject exploding, GameObject toxic, GameObject toxic2) {
            GameObject egg = Tagged(name, null, "Egg");
            Egg e = egg.AddComponent<Egg>();
            e.particlePuff = puff;
            e.explodingEgg = exploding;
            e.eggToxic = toxic;
            e.eggToxic2 = toxic2;
            Body(egg, falls);
            Sphere(egg, 0.3f, true);
            return egg;
        }

        // The first half is held to the egg by a joint that a shot or the ground breaks; the second
        // rides with the egg.
        static void EggHalves(GameObject parent, GameObject egg) {
            GameObject part1 = Obj("egg_Part1", parent);
            Body(part1, true);
            // Egg has already given the egg its Rigidbody, so the joint has a body to connect to.
            part1.AddComponent<FixedJoint>().connectedBody = egg.rigidbody;
            GameObject part2 = Obj("egg_Part2", parent);
            // The second half is kinematic, so physics leaves it where it is.
            Body(part2, true).isKinematic = true;
        }

        static List<GameObject> BirdPrefabs(GameObject[] eggs) {
            // All birds share one coin prefab, which carries its shine particle.
            GameObject coin = Obj("ChickenCoin", null);
            coin.AddComponent<ChickenCoin>().particleShine = ParticlePrefab("Particle_Shine");
            Prefab(coin);

            List<GameObject> birds = new List<GameObject>();
            foreach (string name in birdNames) {
                GameObject bird = Tagged(name, null, "Birds");
                Birds b = bird.AddComponent<Birds>();
                b.chickenCoin = coin;
                // Planes and the truck drop the heavier eggs.
                b.egg = name == "Truck" || name == "Plane_Small" ? eggs[2] : name == "Bird_Mecha" || name == "Plane_Large" ? eggs[1] : eggs[0];
                bird.AddComponent<Renderer>();
                // Birds have a solid sphere of radius 1 and a Model child that carries WaveMvt.
                Sphere(bird, 1f, false);
                Add<WaveMvt>("Model", bird);
                birds.Add(Prefab(bird));
            }
            return birds;
        }

        /// <summary>
        /// fire must hold BossParts' six pieces in their order.
        /// </summary>
        static GameObject BossPrefab(string name, GameObject[] fire) {
            GameObject boss = Tagged(name, null, "Boss");
            Boss b = boss.AddComponent<Boss>();
            boss.AddComponent<Animator>();
            boss.AddComponent<Renderer>();
            Body(boss, false);
            Sphere(boss, 2f, false);
            Particle("Vortex", boss, false);
            // The Vortex particle and the shield both start hidden.
            Add<BossShield>("BossShield", boss).gameObject.SetActive(false);
            float[] x = { -1.5f, 1.5f, -1f, 1f };
            // The cannons sit 2.5 ahead of the boss: Cannon1 at x -1.5 and Cannon2 at x 1.5, level
            // with the boss, then Cannon3 at x -1 and Cannon4 at x 1, one unit higher.
            for (int i = 0; i < 4; i++) Obj("Cannon" + (i + 1), boss).transform.localPosition = new Vector3(x[i], i < 2 ? 0f : 1f, 2.5f);

            b.bossEgg1 = fire[0];
            b.bossEgg2 = fire[1];
            b.particle_Hit = fire[2];
            b.particle_NVortex = fire[3];
            b.particle_Fire = fire[4];
            b.particle_ShieldUp = fire[5];
            GameObject fall = Obj("FallItem", null);
            Body(fall, true);
            fall.AddComponent<FallItems>();
            // The boss has a single falling-item prefab, which falls under gravity.
            b.fallingItems = new List<GameObject> { Prefab(fall) };
            b.Sound_Shield = Clip("Boss_Shield");
            b.Sound_BossEggs = Clip("Boss_Eggs");
            b.Sound_Explosions = Clip("Boss_Explosion");
            b.Sound_Hits = Clips("Boss_Hit", 3);
            b.Sound_Laught = Clip("Boss_Laugh");
            b.Sound_Command = Clip("Boss_Command");
            b.Sound_Die = Clip("Boss_Die");
            b.Sound_Leave = Clip("Boss_Leave");
            return Prefab(boss);
        }

        // What both bosses fire and leave behind: two boss eggs, then the hit, vortex, fire and
        // shield particles.
        static GameObject[] BossParts() {
            // Both boss eggs share one explosion prefab, and each egg has an ExplosionLocation
            // child.
            GameObject explosion = ParticlePrefab("Particle_BossEggExplosion");
            GameObject[] eggs = new GameObject[2];
            for (int i = 0; i < 2; i++) {
                GameObject egg = Tagged("BossEgg" + (i + 1), null, "BossEggs");
                BossEgg e = egg.AddComponent<BossEgg>();
                e.particle_explostion = explosion;
                e.explosionLocation = Obj("ExplosionLocation", egg);
                Body(egg, false);
                Sphere(egg, 0.5f, true);
                eggs[i] = Prefab(egg);
            }
            return new GameObject[] { eggs[0], eggs[1], ParticlePrefab("Particle_BossHit"), ParticlePrefab("Particle_NVortex"),
                ParticlePrefab("Particle_Fire"), ParticlePrefab("Particle_ShieldUp") };
        }

        static GameObject ExplosivePrefab() {
            GameObject go = Tagged("Explosive", null, "Explosive");
            Explosives e = go.AddComponent<Explosives>();
            e.explosionParticle = ParticlePrefab("Particle_Explosion");
            e.sound_Explosion = Clip("Explosion");
            go.AddComponent<BoxCollider>();
            return Prefab(go);
        }

        static GameObject CratePrefab() {
            GameObject panel = Obj("CratePanel", null);
            // A crate's panel holds four gift labels (Gems, Health, Clip, Coins), all hidden.
            foreach (string gift in new string[] { "Gems", "Health", "Clip", "Coins" }) Label(gift, panel, "").gameObject.SetActive(false);
            Prefab(panel);

            GameObject crate = Tagged("Crate", null, "Crate");
            Crate c = crate.AddComponent<Crate>();
            c.cratePanel = panel;
            c.particleCrate = ParticlePrefab("Particle_Crate");
            c.Sound_Destroy = Clip("Crate_Destroy");
            c.Sound_Gift = Clip("Crate_Gift");
            Body(crate, true);
            // A crate falls, has a trigger box, and is scaled to 1.5 on every axis.
            crate.AddComponent<BoxCollider>().isTrigger = true;
            crate.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            return Prefab(crate);
        }

        static GameObject MissilePrefab() {
            GameObject go = Obj("HomingMissle", null);
            // Each missile deals a damage of 10.
            go.AddComponent<HomingMissle>().damage = 10f;
            return Prefab(go);
        }

        // A red edge flash of one hit; it removes itself when its fade ends.
        static GameObject DamagePrefab(string name) {
            GameObject go = Sprite(name, null, name).gameObject;
            go.AddComponent<DestroyDamage>();
            TweenAlpha fade = go.AddComponent<TweenAlpha>();
            fade.from = 1f;
            fade.to = 0f;
            fade.duration = 0.5f;
            // The flash is its own event receiver, so RemoveDamage is called on its own scripts
            // after half a second.
            fade.eventReceiver = go;
            fade.callWhenFinished = "RemoveDamage";
            return Prefab(go);
        }
    }
}
