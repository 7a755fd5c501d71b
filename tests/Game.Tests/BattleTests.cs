/*
 * Drives the game through its own buttons and commands, with no server and ten levels unlocked, to
 * check combat in the story levels. It covers the level 1-10 boss from its announcement through
 * sword hits, death, loot and the finish gate, and revival during that fight. It also covers the
 * boss's thrown ball and crutch, sword debuffs, breakables and the ad box built in front of the
 * hero, section gates, and the pet. The helpers start a level from the home screen with an
 * optional sword, walk the hero by holding a direction for a computed time, and clear sections by
 * damaging enemies directly.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Host;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class BattleTests : GameTest
    {
        public BattleTests() : base(server: false)
        {
            PrefData.UnlockedLevel = 10;
        }

        private static PlayerController Hero => PlayerController.Instance;

        private static string Text(string path) => Session.Find(path).GetComponent<TMP_Text>().text;

        /// <summary>
        /// The bar reads "current/full", so the part before the slash is the current HP: "120/300"
        /// gives 120.
        /// </summary>
        private static int BossHp() => int.Parse(Text("BossHPBar/txtHP").Split('/')[0]);

        /// <summary>
        /// This counter is a UI Text, not a TMP text, so it is read through a different component
        /// than the boss bar.
        /// </summary>
        private static int Coins() => int.Parse(Session.Find("CollectUI/_txtValue").GetComponent<Text>().text);

        /// <summary>
        /// Objects that have no T drop out because the missing component tests false.
        /// </summary>
        private static List<T> Active<T>() where T : Component =>
            Engine.AllObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).Where(c => c).ToList();

        /// <summary>From the home screen: the zone's level on the story map, an optional sword in slot 1, Start Battle.</summary>
        private void Play(int zone, int level, string sword = null)
        {
            game.Start();
            // Each tap of the next-zone button moves one zone on from zone 1, so zone 3 takes two
            // taps.
            for (int z = 1; z < zone; z++)
            {
                game.Execute("tap btnNextZone");
            }
            game.Execute($"tap Level{zone}-{level}/mainButton");
            if (sword != null)
            {
                // Weapons 5, 7 and 10 are marked as owned so the sword list offers them. The sword
                // is then chosen through the main button that sits under the same parent as the
                // label showing its name.
                new[] { 5, 7, 10 }.ToList().ForEach(id => DataManager.instance.SaveWeaponOwned(id));
                game.Execute("tap btnEquiptSword1");
                GameObject label = Session.Find("name", g => g.GetComponent<TMP_Text>()?.text == sword);
                label.transform.parent.Find("mainButton").GetComponent<Button>().Tap();
                game.Execute("tap btnEquip");
            }
            game.Execute("tap btnStartBattle");
        }

        /// <summary>Runs (tap, wait, tap) until the hero stands at x.</summary>
        private void MoveTo(float x)
        {
            // The run lasts |dx| / 5 seconds, which assumes a speed of 5 units a second: going
            // from x 0 to x 28 holds the button for 5.6 seconds. The second tap of the same button
            // ends the run, and the short wait lets the hero settle.
            float dx = x - Hero.transform.position.x;
            string button = dx > 0 ? "btnRight" : "btnLeft";
            game.Tap(button);
            Engine.Run(Mathf.Abs(dx) / 5f, Session.Frame);
            game.Tap(button);
            game.Execute("wait 0.2");
        }

        /// <summary>One tap on attack 1, and the rest of its cooldown.</summary>
        private void Swing()
        {
            game.Execute("tap btnAttack1");
            game.Execute("wait 0.1");
        }

        /// <summary>
        /// Bosses are left out so the boss fight keeps its boss. Every other active enemy takes
        /// 1000 damage directly rather than through the hero's attacks.
        /// </summary>
        private static void KillEnemies() => Active<Enemy>().Where(e => !e.GetComponent<Boss>()).ToList().ForEach(e => e.TakeDamage(1000));

        /// <summary>The section's enemies die (as to the pet), the hero walks to its gate and taps the enter button.</summary>
        private void ClearSectionAndGoOn(float start)
        {
            KillEnemies();
            game.Execute("wait 1");
            // A section's gate is 28 units past the section's start, so it is at 28 for the
            // section starting at 0 and at 128 for the one starting at 100.
            MoveTo(start + 28f);
            // Tap gives false when the enter button cannot be tapped, as happens before a
            // section's enemies are dead.
            Assert.True(game.Tap("GetInsideButton"));
            game.Execute("wait 1");
        }

        /// <summary>Level 1-10's third section: one enemy (killed here) and the zone's boss at x 222 before the finish gate at 228.</summary>
        private Boss ReachTheBoss(string sword = null)
        {
            Play(1, 10, sword);
            ClearSectionAndGoOn(0f);
            ClearSectionAndGoOn(100f);
            // Killing the third section's ordinary enemy leaves the boss as the only active Enemy,
            // and Single fails unless there is exactly one Boss.
            KillEnemies();
            return Active<Boss>().Single();
        }

        /// <summary>A breakable as a level's art holds one, in level 1-10 just in front of the hero, in place of the art's own: built inactive, shown by the caller.</summary>
        private GameObject PlaceInFrontOfTheHero(string name, bool trigger)
        {
            Play(1, 10);
            // The level art's own breakables are switched off so that swings in front of the hero
            // can land only on the object built here.
            foreach (Transform artBreakable in Session.Find("Z1BG(Clone)").transform)
            {
                artBreakable.gameObject.SetActive(false);
            }
            GameObject thing = new GameObject(name);
            // The object stays inactive while the caller adds and configures its components, and
            // only turns on when the caller activates it.
            thing.SetActive(false);
            thing.transform.SetParent(Session.Find("Section 1").transform);
            thing.transform.position = new Vector3(4.5f, 0.5f, 0f);
            thing.AddComponent<BoxCollider2D>().isTrigger = trigger;
            return thing;
        }

        private void WalkOverTheLoot()
        {
            // Walking to x 1 and then to x 8 sweeps the ground on both sides of the object at 4.5.
            MoveTo(1f);
            MoveTo(8f);
        }

        private static GameObject Asset(string name)
        {
            // The object is taken out of the engine's objects so it serves as an asset to copy.
            // Its spawned copies appear under its name plus "(Clone)".
            GameObject g = new GameObject(name);
            Engine.Unregister(g);
            return g;
        }

        [Fact]
        public void BossIsAnnouncedTakesSwordHitsWithNumbersAndOnDeathDropsLootAndOpensTheFinishGate()
        {
            Boss boss = ReachTheBoss();
            Assert.Equal("Grumpy Bear", Text("CanvasAppear/bossContent/_txtBossName"));
            // The finish gate only appears after the boss dies, and the announcement canvas is
            // gone two seconds after it shows.
            Assert.Null(Session.Find("Section 3/FinishGate"));
            game.Execute("wait 2");
            Assert.Null(Session.Find("CanvasAppear"));
            int full = boss.info.Hp;
            Assert.Equal("Grumpy Bear", Text("BossHPBar/txtName"));
            Assert.Equal($"{full}/{full}", Text("BossHPBar/txtHP"));

            // At 219.5 the hero stands 2.5 units left of the boss at 222, within sword reach.
            MoveTo(219.5f);
            int coins = Coins();
            Swing();
            int lost = full - BossHp();
            // One sword hit removes between 28 and 48 HP, and that same number must appear on a
            // damage text under the effects area.
            Assert.InRange(lost, 28, 48);
            Assert.Contains(lost, GameManager.Instance.TextEffectAreaTran.GetComponentsInChildren<TextDamage>().Select(t => t.number));

            // The loop is capped at 30 swings, so a boss that never dies fails the checks that
            // follow instead of looping forever.
            for (int i = 0; i < 30 && !boss.IsDead; i++)
            {
                Swing();
            }
            game.Execute("wait 2");
            Assert.Null(Session.Find("BossHPBar"));
            Assert.NotNull(Session.Find("Section 3/FinishGate"));
            MoveTo(228f);
            // Walking through the gate at 228 wins the level. The win panel's coins must equal the
            // coins held before the first hit plus the boss's coin value, so no other coins may be
            // picked up along the way.
            Assert.Equal(coins + boss.info.CoinValue, int.Parse(Session.Find("GameWinPanel/txtCoin").GetComponent<TMP_Text>().text));
            Assert.Equal(GameState.WinGame, Global.Instance.GameState);
            Assert.DoesNotContain("error", output.ToString());
        }

        [Fact]
        public void RevivedHeroFindsTheBossStillInTheFight()
        {
            int full = ReachTheBoss().info.Hp;
            // The hero waits next to the boss at 221.5 for nine seconds without attacking, and
            // must be dead by the end.
            MoveTo(221.5f);
            game.Execute("wait 9");
            Assert.True(Hero.IsDead);

            // Reviving through the video ad button must put play back into the Playing state, with
            // the boss still at full HP and still able to take hits.
            game.Execute("tap btnVideoAds");

            Assert.Equal(GameState.Playing, Global.Instance.GameState);
            Assert.Equal($"{full}/{full}", Text("BossHPBar/txtHP"));
            Swing();
            Assert.True(BossHp() < full);
        }

        [Fact]
        public void BossBallAndCrutchFlyAtTheHeroAndHurtHimByTheBossDamage()
        {
            Boss boss = ReachTheBoss();
            MoveTo(210f);
            int hp = Hero.HP;
            // The ball is built in code with a trigger collider, a broken-effect asset and its own
            // transform as the effect's spawn point. It is launched from (216, 1) at the hero
            // standing at 210.
            GameObject ballObject = new GameObject("Boss2Ball");
            ballObject.AddComponent<CircleCollider2D>().isTrigger = true;
            Boss2Ball ball = ballObject.AddComponent<Boss2Ball>();
            Set(ball, "_brokenEF", Asset("brokenBall"));
            Set(ball, "_efSpawnPoint", ballObject.transform);
            ball.Init(new Vector3(216f, 1f, 0f), boss);

            game.Execute("wait 1.5");
            // One hit costs exactly the boss's damage. The ball then deactivates and spawns a
            // clone of its broken effect.
            Assert.Equal(hp - boss.info.Damage, Hero.HP);
            Assert.False(ballObject.activeSelf);
            Assert.NotNull(Session.Find("brokenBall(Clone)"));

            GameObject crutchObject = new GameObject("BossCrutch");
            // The crutch stays inactive until its rigidbody and rotate tween are attached, so both
            // are in place when it switches on.
            crutchObject.SetActive(false);
            crutchObject.transform.position = new Vector3(216f, 1f, 0f);
            crutchObject.AddComponent<BoxCollider2D>().isTrigger = true;
            BossCrutch crutch = crutchObject.AddComponent<BossCrutch>();
            crutch.m_Rigidbody = crutchObject.AddComponent<Rigidbody2D>();
            crutch.rotationAnim = crutchObject.AddComponent<DOTweenAnimation>();
            crutch.rotationAnim.animationType = DOTweenAnimation.AnimationType.Rotate;
            crutchObject.SetActive(true);

            game.Execute("wait 1");
            // The crutch hits for a second round of boss damage, and must keep flying left past
            // the hero to below x 205.
            Assert.Equal(hp - 2 * boss.info.Damage, Hero.HP);
            Assert.True(crutchObject.transform.position.x < 205f);

            // This body on the Enemy layer sits three units left of the flying crutch. Within 0.5
            // s the crutch must hit it and deactivate. Once reactivated at 216, it must fly again
            // and pass x 212 within 0.3 s.
            GameObject enemyBody = new GameObject("enemyBody") { layer = LayerMask.NameToLayer("Enemy") };
            enemyBody.transform.position = crutchObject.transform.position + Vector3.left * 3f;
            enemyBody.AddComponent<BoxCollider2D>();
            game.Execute("wait 0.5");
            Assert.False(crutchObject.activeSelf);
            crutchObject.transform.position = new Vector3(216f, 1f, 0f);
            crutchObject.SetActive(true);
            game.Execute("wait 0.3");
            Assert.True(crutchObject.transform.position.x < 212f);
        }

        /// <summary>
        /// Each case gives the sword, its damage per debuff tick, the number of ticks in the 3.2 s
        /// after the second hit, and whether it freezes. Fire Sword loses 3 × 5 = 15, Assassin
        /// Blade 2 × 2 = 4, and Ice Sword loses nothing but sets the animation time scale to 0.
        /// </summary>
        [Theory]
        [InlineData("Fire Sword", 3, 5, false)]
        [InlineData("Assassin Blade", 2, 2, false)]
        [InlineData("Ice Sword", 0, 0, true)]
        public void SwordDebuffActsOnTheBossForItsTimeAndRestartsOnTheNextHit(string sword, int tick, int ticksAfterHit, bool freezes)
        {
            Boss boss = ReachTheBoss(sword);
            game.Execute("wait 2");
            MoveTo(219.5f);
            // The first swing puts the debuff on. The tap that follows hits again, so the debuff's
            // time and its ticks count from that second hit.
            Swing();
            game.Execute("wait 0.2");
            int before = BossHp();
            game.Tap("btnAttack1");
            // The check waits up to a second for the second hit, which takes at least 20 HP, to
            // show on the bar.
            Assert.True(RunUntil(() => BossHp() <= before - 20, 1f));
            int afterHit = BossHp();
            Assert.Equal(freezes ? 0f : 1f, boss._animation.timeScale);

            // At 1.9 s after the hit the debuff is still running. By 3.2 s it has ended, has dealt
            // exactly its ticks, and has removed its component.
            Engine.Run(1.9f, Session.Frame);
            Assert.Equal(freezes ? 0f : 1f, boss._animation.timeScale);
            Assert.Equal(sword == "Assassin Blade", Session.Find("BleedingDebuff(Clone)") != null);
            Engine.Run(1.3f, Session.Frame);
            Assert.Equal(afterHit - tick * ticksAfterHit, BossHp());
            Assert.Equal(1f, boss._animation.timeScale);
            Assert.Null(boss.GetComponent<BurnDebuff>());
            Assert.Null(boss.GetComponent<BleedingDebuff>());
            Assert.Null(boss.GetComponent<FreezeDebuff>());
        }

        [Fact]
        public void IceSwordFreezesAWalkingEnemyForItsTime()
        {
            PrefData.UnlockedZone = 4;
            Play(4, 1, "Ice Sword");
            // The leftmost enemy of level 4-1 walks toward the hero and is swung at once it passes
            // x 6.2.
            Enemy enemy = Active<Enemy>().OrderBy(e => e.transform.position.x).First();
            Assert.True(RunUntil(() => enemy.transform.position.x < 6.2f));

            Swing();
            float x = enemy.transform.position.x;
            Assert.NotNull(enemy.GetComponent<FreezeDebuff>());
            game.Execute("wait 1");
            // A frozen enemy has not moved after one second. After two seconds it is walking left
            // again, still alive and no longer debuffed.
            Assert.Equal(x, enemy.transform.position.x);
            game.Execute("wait 1");
            Assert.False(enemy.IsDead);
            Assert.True(enemy.transform.position.x < x);
            Assert.Null(enemy.GetComponent<FreezeDebuff>());
        }

        [Theory]
        [InlineData("barrel", 3, 5, true)]
        [InlineData("ads chest", 3, 5, true)]
        [InlineData("gold pile", 2, 2, false)]
        public void BreakableBreaksOnItsLastHitAndTheHeroCollectsWhatItDrops(string kind, int hits, int coins, bool material)
        {
            // Sword contacts reach the ads chest as collisions, the others as triggers.
            GameObject thing = PlaceInFrontOfTheHero(kind, kind != "ads chest");
            // The loot holds 5 coins and one material, each at 100 percent so both always drop.
            RewardSetting loot = new RewardSetting();
            loot.Items.Add(new RewardSetting.Item { Type = DropItemType.COIN, Value = 5, Percent = 100 });
            loot.Items.Add(new RewardSetting.Item { Type = DropItemType.MATERIAL, Value = 1, Percent = 100 });
            if (kind == "gold pile")
            {
                // The gold pile is set to a drop rate of 100, two hits to break, and an
                // unregistered small-gold asset to spawn.
                BigGold gold = thing.AddComponent<BigGold>();
                (gold.dropRate, gold.totalHit, gold.smallGoldPrefab) = (100f, 2, Asset("smallGold"));
            }
            else if (kind == "ads chest")
            {
                thing.AddComponent<AdsRewardDetail>().RewardSetting = loot;
            }
            else
            {
                Barrel barrel = thing.AddComponent<Barrel>();
                barrel.RewardSetting = loot;
                barrel.BrokeEffect = Asset("pieces");
                // The break-effect asset carries a BrokeEffect whose four pieces all point at the
                // one rigidbody on that asset.
                BrokeEffect pieces = barrel.BrokeEffect.AddComponent<BrokeEffect>();
                barrel.BrokeEffect.AddComponent<SpriteRenderer>();
                Rigidbody2D piece = barrel.BrokeEffect.AddComponent<Rigidbody2D>();
                for (int i = 1; i <= 4; i++)
                {
                    Set(pieces, "_piece" + i, piece);
                }
            }
            thing.SetActive(true);

            // Every hit but the last leaves the object active. The last one deactivates it, and
            // only the barrel leaves its pieces effect behind.
            for (int i = 1; i < hits; i++)
            {
                Swing();
            }
            Assert.True(thing.activeSelf);
            Swing();
            Assert.False(thing.activeSelf);
            Assert.Equal(kind == "barrel", Session.Find("pieces(Clone)") != null);

            // After a second for the drops to land, the hero walks over them.
            game.Execute("wait 1");
            WalkOverTheLoot();
            Assert.Equal(coins, Coins());
            Assert.Equal(material ? 1 : 0, Hero.collectedDropItems.Count);
        }

        [Fact]
        public void AdBoxGivesItsEggThroughTheRewardVideoAndTheEggDropsCoinsOnLanding()
        {
            GameObject thing = PlaceInFrontOfTheHero("AdsBox", true);
            thing.AddComponent<SkeletonAnimation>();
            AdsBox adsBox = thing.AddComponent<AdsBox>();
            GameObject egg = Asset("egg");
            egg.AddComponent<Rigidbody2D>();
            egg.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
            egg.AddComponent<AdsEgg>().CoinValue = 10;
            Set(adsBox, "_eggPrefab", egg);
            adsBox.RewardSetting = new RewardSetting();
            adsBox.RewardSetting.Items.Add(new RewardSetting.Item { Type = DropItemType.COIN, Value = 25, Percent = 100 });
            thing.SetActive(true);

            // Two swings do not yet release the egg. The attack tapped after them must spawn it.
            Swing();
            Swing();
            Assert.Null(Session.Find("egg(Clone)"));
            game.Tap("btnAttack1");
            Assert.True(RunUntil(() => Session.Find("egg(Clone)") != null));
            game.Execute("wait 0.3");
            // The egg must be above y 1 0.3 s after it appears, and gone two seconds later, with
            // the box inactive. The hero then ends with 25 coins, which matches the box reward's
            // coin value rather than the egg's CoinValue of 10.
            Assert.True(Session.Find("egg(Clone)").transform.position.y > 1f);
            game.Execute("wait 2");
            Assert.Null(Session.Find("egg(Clone)"));
            Assert.False(thing.activeSelf);
            WalkOverTheLoot();
            Assert.Equal(25, Coins());
        }

        [Theory]
        [InlineData(1, false)]
        [InlineData(2, true)]
        public void SectionGateOpensOnceItsEnemiesAreDeadAndTakesTheHeroToTheNextSection(int zone, bool zone2Look)
        {
            PrefData.UnlockedZone = zone;
            Play(zone, 1);
            LevelGate gate = Session.Find("Section 1/Gate").GetComponent<LevelGate>();
            // The gate's sprite is named _gate2Sprite only in zone 2. In zone 1 the sprite is
            // another one or none.
            Assert.Equal(zone2Look, gate.GetComponent<SpriteRenderer>().sprite?.name == "_gate2Sprite");
            MoveTo(28f);
            // While the section's enemies are alive, the enter button cannot be tapped at the gate
            // at 28.
            Assert.False(game.Tap("GetInsideButton"));

            KillEnemies();
            game.Execute("wait 1.2");
            Assert.True(game.Tap("GetInsideButton"));
            game.Execute("wait 1");

            // Entering puts the hero at x 103, three units into the second section that starts at
            // 100, and removes the first section and the enter button.
            Assert.Equal(103f, Hero.transform.position.x, 1);
            Assert.NotNull(Session.Find("Section 2"));
            Assert.Null(Session.Find("Section 1"));
            Assert.Null(Session.Find("GetInsideButton"));
        }

        [Theory]
        [InlineData(1, 4, true)]
        [InlineData(2, 4, true)]
        [InlineData(1, 3, false)]
        public void PetFollowsTheHeroAndFromLevelFourDashesAtOrShootsTheBoss(int pet, int level, bool attacks)
        {
            // The pet data asset is copied so that raising one pet's level leaves the loaded asset
            // unchanged. The copy is then saved as the owned pets' JSON, with the chosen pet made
            // current.
            GListPetData pets = Object.Instantiate(Resources.Load<GPetData>("Data/PetData")).ListData;
            pets.Datas[pet - 1].currentLevel = level;
            PrefData.OwnedPetData = JsonUtility.ToJson(pets);
            PrefData.CurrentPetID = pet;
            // The damage one attack does is looked up in the level info table by level, and is 0
            // for a pet that does not attack.
            int damage = attacks ? pets.Datas[pet - 1].LevelInfos[level].Dmg : 0;
            int full = ReachTheBoss().info.Hp;
            PetBase petInGame = Active<PetBase>().Single();
            // The pet model's art holds the point that its shots leave from.
            Transform model = petInGame.transform.GetChild(0);
            if (model.childCount == 0)
            {
                new GameObject("shotPoint").transform.SetParent(model, false);
            }
            game.Execute("wait 1");
            // One second in, the pet must hover about one unit left of and two units above the
            // hero, within 0.5.
            Assert.True(Vector2.Distance(petInGame.transform.position, Hero.transform.position + new Vector3(-1f, 2f)) < 0.5f);

            MoveTo(218f);
            // Within 3 s of reaching x 218, the boss must lose exactly one attack's damage if the
            // pet attacks and nothing otherwise. An attacking pet must then hit within 5 s more,
            // for a second equal amount.
            Assert.Equal(attacks, RunUntil(() => BossHp() < full, 3f));
            Assert.Equal(full - damage, BossHp());
            if (attacks)
            {
                Assert.True(RunUntil(() => BossHp() < full - damage, 5f));
                Assert.Equal(full - 2 * damage, BossHp());
            }
            Assert.DoesNotContain("error", output.ToString());
        }
    }
}
