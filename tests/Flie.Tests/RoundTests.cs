using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static Flie.Tests.GameFixture;
using XMouse = Microsoft.Xna.Framework.Input.Mouse;

namespace Flie.Tests
{
    /// <summary>
    /// The seven in-round actions, each in a round Flyf builds from the data files and runs by Tick.
    /// The mouse is the real X pointer: SetPosition warps it, xdotool presses its buttons, and the
    /// warp after each press makes SDL read the buttons again (it caches them until the pointer
    /// moves). Keys go through HandleKey, the wheel through MonoGame's Mouse.ScrollY.
    /// </summary>
    [Collection("game")]
    public class RoundTests
    {
        readonly GameFixture _game;
        static readonly Vctr2 Centre = Flyf._screenSize / 2; // where the player is drawn

        public RoundTests(GameFixture game)
        {
            _game = game;
        }

        /// <summary>
        /// A new round with the pointer right of the player and with no random gusts in normal
        /// mode: the wind changes only when a test sets it.
        /// </summary>
        void InRound(bool normal, Action body)
        {
            _game.Run(() =>
            {
                typeof(Environment).GetField("_windChangeItv", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, int.MaxValue);
                Point(Centre + new Vctr2(200, 0));
                _game.StartRound(normal);
                body();
            });
        }

        /// <summary>
        /// Frames, each after an optional arranging step, until cond holds. Software GL takes
        /// 0.1 s or more a draw, so one frame in 32 is drawn.
        /// </summary>
        bool Until(Func<bool> cond, int max, Action each = null)
        {
            for (int i = 0; i < max && !cond(); i++)
            {
                each?.Invoke();
                if (i % 32 != 0)
                    _game.Game.SuppressDraw();
                _game.Game.Tick();
            }
            return cond();
        }

        void Run(int n) => Until(() => false, n);

        static void Point(Vctr2 at) => XMouse.SetPosition((int)at.X, (int)at.Y);

        /// <summary>
        /// xdotool mousedown/mouseup 1 or 3 on the X server, then warps until SDL reads the new
        /// state: the server may take xdotool's event after the game's first query.
        /// </summary>
        static void Button(string action, Vctr2 at)
        {
            Process.Start("xdotool", action).WaitForExit();
            ButtonState want = action.StartsWith("mousedown") ? ButtonState.Pressed : ButtonState.Released;
            for (int i = 0; i < 200; i++)
            {
                Point(at);
                MouseState ms = XMouse.GetState();
                if ((action.EndsWith("1") ? ms.LeftButton : ms.RightButton) == want)
                    return;
                Thread.Sleep(5);
            }
            throw new TimeoutException(action);
        }

        /// <summary>A click at a point, with each run before every frame of it.</summary>
        void Click(int button, Vctr2 at, Action each = null)
        {
            Button("mousedown " + button, at);
            try { Until(() => false, 2, each); }
            finally { Button("mouseup " + button, at); }
            Until(() => false, 2, each);
        }

        static void Shoot() => Call(Flyf._up, "HandleKey", Keys.S);

        static readonly FieldInfo ScrollY = typeof(XMouse).GetField("ScrollY", BindingFlags.Static | BindingFlags.NonPublic);

        static void Wheel() => ScrollY.SetValue(null, (int)ScrollY.GetValue(null) + 120);

        static T F<T>(object o, string name) => (T)Field(o, name);

        /// <summary>Moves the player, and the view with it, as the game does on a hand-over.</summary>
        static void MovePlayer(Vctr2 to)
        {
            Flyf._map._posScrn -= to - Flyf._up._PosMap;
            Flyf._up.SetPosMap(to);
        }

        [Fact]
        public void TheLeftButtonFlapsGlidesAndFoldsAndAFlyerLandsOnAFloorAndTakesOff()
        {
            InRound(true, () =>
            {
                UserPlayer up = Flyf._up;
                Vctr2 at = Centre + new Vctr2(200, 0);
                Run(2);
                Assert.Equal(0, F<int>(up, "_currentAnimationIndex"));
                int energy = up._Energy;
                Button("mousedown 1", at);
                try
                {
                    Run(3);
                    Assert.Equal(3, F<int>(up, "_currentAnimationIndex"));
                    Assert.Equal(1.5f + 3 * 0.25f, F<float>(up, "_activeForceMgntd"));
                    Assert.Equal(energy - 3 * (20 + 5), up._Energy);
                    Assert.True(Until(() => up._Area == F<float>(up, "_glidingArea"), 10));
                    Run(60);
                    Assert.Equal(4, F<int>(up, "_currentAnimationIndex"));
                    // The glide sinks slowly through the air: drag on the wings and on the body
                    // parts' area; with only the parts' default 0.01 each it sinks 7 a frame.
                    Assert.InRange(up._Spd.Y - Environment._WindSpd.Y, 1f, 4f);
                }
                finally
                {
                    Button("mouseup 1", at);
                }
                Assert.True(Until(() => F<int>(up, "_currentAnimationIndex") == 0, 10));
                Assert.Equal(F<float>(up, "_normalArea"), up._Area);

                Assert.True(Until(() => up._isOnLine, 1500));
                Line floor = F<Line>(up, "_currentLine");
                Assert.Equal(0f, floor._angle);
                Assert.True(up._PosMap.Y < floor._pos.Y);
                Assert.True(Until(() => up._Spd.Mgntd() < 0.01f, 100));
                float restY = up._PosMap.Y;
                Button("mousedown 1", at);
                try
                {
                    Assert.True(Until(() => !up._isOnLine && up._PosMap.Y < restY - 20, 24));
                }
                finally
                {
                    Button("mouseup 1", at);
                }
            });
        }

        [Fact]
        public void ShootingWithSHurtsTheEnemyAndInAngelModeTheWheelPicksFireThatBurnsItAndWaterThatQuenchesIt()
        {
            InRound(true, () =>
            {
                UserPlayer up = Flyf._up;
                Population foe = Population._list.Last.Value;
                Flyer target = foe._Leader;
                up._belong._enemy = foe; // arranged, and the target held 150 ahead
                int worst = 0, before = 0;
                Assert.True(Until(() =>
                {
                    worst = Math.Max(worst, before - target._Energy);
                    return SimpleParticle._list.OfType<Blood>().Any();
                }, 100, () =>
                {
                    target.SetPosMap(up._PosMap + new Vctr2(150, 0));
                    before = target._Energy;
                    Shoot();
                    Bullet b = Particle._list.OfType<Bullet>().LastOrDefault();
                    Assert.True(b == null || b._Spd.X > 15); // along the heading, to the right
                }));
                Assert.InRange(worst, 100, 200); // a hit costs 100; living at most 26 a frame
                Assert.True(foe._isAttacked);
            });

            _game.Run(() => ScrollY.SetValue(null, 0)); // a new player starts on bullets if the wheel is where it was
            InRound(false, () =>
            {
                UserPlayer up = Flyf._up;
                Population foe = Population._list.Last.Value;
                Flyer target = foe._Leader;
                up._belong._enemy = foe;
                Assert.Equal(Flyer.Weapon.bullet, F<Flyer.Weapon>(up, "_shootMode"));
                Run(100); // unburned meanwhile, its heat stays at 0, ready for a fire
                Assert.Equal(0, target._timeToFire);
                Wheel();
                Run(1);
                Assert.Equal(Flyer.Weapon.fire, F<Flyer.Weapon>(up, "_shootMode"));
                // Each fire particle heats enemies in reach by 3 a frame (one update a frame),
                // however many flowers there are; held at the mouth the target burns, well heated.
                int fires = 0, heat = target._timeToFire;
                Assert.True(Until(() =>
                {
                    Assert.True(target._timeToFire - heat + 1 <= 3 * Math.Max(fires, 1), $"+{target._timeToFire - heat} from {fires} fires");
                    return target._fireTime > 0 && target._timeToFire > target._MaxTimeToFire + 100;
                }, 100, () =>
                {
                    target.SetPosMap(up._Mouth._PosMap + new Vctr2(40, 0));
                    Shoot();
                    fires = Particle._list.OfType<Fire>().Count();
                    heat = target._timeToFire;
                }));

                Wheel();
                Run(1);
                Assert.Equal(Flyer.Weapon.water, F<Flyer.Weapon>(up, "_shootMode"));
                Flower flower = Flower._list.First(f => !f._IsGrown);
                flower._PosMap.Set(up._Mouth._PosMap.X + 60, up._Mouth._PosMap.Y);
                // Alight, with its burn far from over, when the water reaches it.
                target._timeToFire = target._MaxTimeToFire + 200;
                target._fireTime = 1;
                Assert.True(Until(() => F<int>(target, "_getWetTime") > 0, 20, () =>
                {
                    target._maxFireTime = 1000;
                    target.SetPosMap(up._Mouth._PosMap + new Vctr2(40, 0));
                    Shoot();
                }));
                Run(5); // wetting cancels its heat, so it stays out
                Assert.Equal(0, target._fireTime);
                Assert.True(target._timeToFire <= target._MaxTimeToFire);
                Assert.Equal(F<float>(flower, "_fastGrowSpd"), F<float>(flower, "_growSpd"));
            });
        }

        [Fact]
        public void RightClicksSetTheEnemyAndTheStamenEatingBreedsAndCOrEmptySpaceCancels()
        {
            InRound(true, () =>
            {
                UserPlayer up = Flyf._up;
                MovePlayer(new Vctr2(2600, 3140)); // on the first box
                Assert.True(Until(() => up._isOnLine && up._Spd.Mgntd() < 0.01f, 100));
                // A grown flower nobody eats, moved so that a stamen is at the player's mouth.
                Flower flower = Flower._list.First(f => f._IsGrown && f._stamens.All(s => s._eater == null));
                Stamen stamen = flower._stamens[0];
                flower._PosMap.Set(flower._PosMap.X + up._Mouth._PosMap.X - stamen._PosMap.X, flower._PosMap.Y + up._Mouth._PosMap.Y - stamen._PosMap.Y);
                Run(1);
                Click(3, stamen._posScrn);
                Assert.Same(stamen, up._belong._targetStamen);
                Assert.Same(up._belong, stamen._eater);
                up.EnergyChange(59800 - up._Energy); // a bite or two from 60000
                Assert.True(Until(() => up._belong._Members.Count == 2, 100));
                Assert.True(stamen._energy < stamen._MaxEnergy);
                Assert.InRange(up._Energy, 45000, 46000);
                NPC member = (NPC)up._belong._Members.Last.Value;

                Population foe = Population._list.Last.Value;
                Action hold = () => { foe._Leader.SetPosMap(up._PosMap + new Vctr2(300, -150)); foe._Leader._Spd.RTZ(); };
                hold();
                Run(1);
                Click(3, foe._Leader._posScrn, hold);
                Assert.Same(foe, up._belong._enemy);
                Assert.True(foe._isPlayerTarget);
                Assert.Null(stamen._eater); // its own stamen given up
                Assert.Equal(Flyer.Behavior.attack, member._flyMode);
                Assert.True(Until(() => member._targetFlyer?._belong == foe, 50));

                // On the player, away from the stamen by its mouth: not empty space.
                Click(3, Centre + (Centre - stamen._posScrn).Direction() * 30);
                Assert.Same(foe, up._belong._enemy);
                Call(up, "HandleKey", Keys.C);
                Assert.Null(up._belong._enemy);
                Assert.False(foe._isPlayerTarget);
                Assert.Equal(Flyer.Behavior.follow, member._flyMode);
                Assert.Same(up, member._target);

                up._belong._enemy = foe; // as before
                member._flyMode = Flyer.Behavior.attack;
                Click(3, new Vctr2(100, 100)); // nothing there
                Assert.Null(up._belong._enemy);
                Assert.Equal(Flyer.Behavior.follow, member._flyMode);
            });
        }

        [Fact]
        public void WhenThePlayerDiesItTakesOverTheSecondMemberAndTheViewFollows()
        {
            InRound(true, () =>
            {
                UserPlayer up = Flyf._up;
                up.Breed();
                Flyer second = up._belong._Members.Last.Value;
                second.SetPosMap(up._PosMap + new Vctr2(400, -300));
                Run(1);
                Vctr2 there = new Vctr2(second._PosMap.X, second._PosMap.Y), here = new Vctr2(up._PosMap.X, up._PosMap.Y);
                int itsEnergy = second._Energy;
                up.EnergyChange(-up._Energy);
                Run(1);
                Assert.True(up._isHumanControl);
                Assert.InRange(up._PosMap.DisTo(there), 0, 20);
                Assert.InRange(up._Energy, itsEnergy - 30, itsEnergy);
                Assert.InRange(second._PosMap.DisTo(here), 0, 20);
                Assert.InRange(second._Energy, 150, 200);
                Vctr2 drawn = up._PosMap + Flyf._map._posScrn;
                Assert.Equal(Centre.X, drawn.X, 1);
                Assert.Equal(Centre.Y, drawn.Y, 1);
                Assert.True(Until(() => !up._belong._Members.Contains(second), 20));
                Assert.False(Flyf._isGameOver);
            });
        }

        [Fact]
        public void InAngelModeALeftClickWhilePausedSetsTheWindTowardTheCursor()
        {
            InRound(false, () =>
            {
                Vctr2 where = new Vctr2(Flyf._up._PosMap.X, Flyf._up._PosMap.Y);
                _game.Key(Keys.R);
                Assert.True(Flyf._isPause);
                Click(1, Centre + new Vctr2(-90, 120));
                // 150 pixels of a 900-high screen: 150 / 450 * 20
                Assert.Equal(-0.6f * 20 / 3, Environment._WindSpd.X, 2);
                Assert.Equal(0.8f * 20 / 3, Environment._WindSpd.Y, 2);
                Assert.Equal(where.X, Flyf._up._PosMap.X);
                Assert.Equal(where.Y, Flyf._up._PosMap.Y);
                _game.Key(Keys.R);
            });
        }

        [Fact]
        public void NpcLeadersRoamTheBorderWaysAndForageMembersFollowHurtGroupsReactAndTheDeadDropSeedsAndLeave()
        {
            InRound(true, () =>
            {
                Vctr2[] spawns = File.ReadLines("obj/1.flyfnpc").Where(l => l.StartsWith("Add"))
                    .Select(l => l.Substring(4).TrimEnd(')').Split(',')).Select(a => new Vctr2(float.Parse(a[0]), float.Parse(a[1]))).ToArray();
                NPC[] leaders = Population._list.Skip(1).Select(p => (NPC)p._Leader).ToArray();
                for (int i = 0; i < leaders.Length; i++)
                {
                    // The first frame: each leader explores the border way holding the nearest
                    // way point it can fly to in a straight line.
                    WayPoint nearest = Border._ways.SelectMany(w => w).Where(w => leaders[i].CrossBorder(spawns[i], w) == null)
                        .OrderBy(w => w.DisTo(spawns[i])).First();
                    Assert.Contains(Border._ways[F<int>(leaders[i], "_currBWIndex")], w => w.X == nearest.X && w.Y == nearest.Y);
                }
                NPC leader = leaders[0];
                Population group = leader._belong;
                Assert.True(Until(() => leader._way != null, 10));
                WayPoint goal = leader._way._end; // the turning point off a border way point
                Assert.Contains(Border._ways.SelectMany(w => w), w => w._rWP == goal);
                float far = leader._PosMap.DisTo(goal);
                Assert.True(Until(() => leader._PosMap.DisTo(goal) < far - 300, 150));

                Flower flower = Flower._list.First(f => f._IsGrown && f._stamens.All(s => s._eater == null));
                flower._PosMap.Set(leader._PosMap.X + 300, leader._PosMap.Y + 400);
                Assert.True(Until(() => flower._stamens.Contains(leader._targetStamen), 20));
                Assert.Same(group, leader._targetStamen._eater);

                NPC member = new NPCType1(leader._PosMap.X - 400, leader._PosMap.Y, 100, 100, group);
                Assert.True(Until(() => member._PosMap.DisTo(leader._PosMap) < 150, 200));

                Population other = Population._list.First(p => p != group && p != Flyf._up._belong);
                new NPCType1(leader._PosMap.X + 200, leader._PosMap.Y, 100, 100, other);
                other._Leader.SetPosMap(leader._PosMap + new Vctr2(200, 0));
                other._enemy = group;
                foreach (Flyer f in other._Members)
                    f._flyMode = Flyer.Behavior.attack;
                Assert.True(Until(() => group._enemy == other || group._currentAfraid == other, 200));

                Vctr2 grave = new Vctr2(leader._PosMap.X, leader._PosMap.Y);
                leader.EnergyChange(-leader._Energy);
                Run(1);
                Assert.DoesNotContain(leader, group._Members);
                Assert.Same(member, group._Leader);
                Assert.InRange(Particle._list.OfType<Seed>().Count(s => s._PosMap.X == grave.X && s._PosMap.Y == grave.Y), 15, 19);
                member.EnergyChange(-member._Energy);
                Run(1);
                Assert.DoesNotContain(group, Population._list);

                // A leader's stamen moved into the first box, out of sight for good, is given up
                // after 128 frames.
                NPC seeker = leaders.First(l => l._belong != group && l._belong != other);
                flower = Flower._list.First(f => f._IsGrown && f._stamens.All(s => s._eater == null));
                flower._PosMap.Set(seeker._PosMap.X + 300, seeker._PosMap.Y + 400);
                Assert.True(Until(() => seeker._targetStamen != null, 20));
                Stamen lost = seeker._targetStamen;
                flower = Flower._list.First(f => f._stamens.Contains(lost));
                flower._PosMap.Set(flower._PosMap.X + 2700 - lost._PosMap.X, flower._PosMap.Y + 3500 - lost._PosMap.Y);
                Assert.True(Until(() => seeker._targetStamen != lost, 200));
            });
        }

        [Fact]
        public void GrassLinesTheFloorsFlowersSwayGrowFillWitherAndDropSlidingPartsAndSeedsSprout()
        {
            InRound(false, () =>
            {
                foreach (Line floor in Border._list.Where(l => l._angle == 0))
                    foreach (GrassModel1 grass in new[] { Flyf.GM1, Flyf.GM2, Flyf.GM3 })
                    {
                        float[] xs = grass._imagePosList.Where(p => Math.Abs(p.Y - (floor._pos.Y - 21)) < 5).Select(p => p.X).ToArray();
                        Assert.True(xs.Max() - xs.Min() > 0.8f * floor._length, $"grass over {xs.Max() - xs.Min()} of {floor._length}");
                    }

                Flower young = Flower._list.First(f => !f._IsGrown);
                young._PosMap.Set(3400, 7000);
                Flower[] standard = Flower._list.Where(f => F<PlantModel>(f, "_model") == Flyf.FRM_a).ToArray();
                Environment.SetWind(6, 0);
                Run(30);
                Assert.All(standard, f => Assert.True(f._Rttn > -Nature._halfPi));
                Environment.SetWind(-6, 0);
                Run(30);
                Assert.All(standard, f => Assert.True(f._Rttn < -Nature._halfPi));

                Assert.True(Until(() => young._IsGrown, 600, young.GrowMoist)); // kept watered
                Assert.All(young._stamens, st => Assert.Equal(st._MaxEnergy, st._energy));

                PlantAttachment[] parts = young._plantAttachments.Concat(young._stamens)
                    .Concat(young._stamens.SelectMany(st => st._petals)).ToArray();
                foreach (Stamen st in young._stamens)
                    st._energy = 0; // eaten up
                Environment.SetWind(3, 2);
                Assert.True(Until(() => !Flower._list.Contains(young), 900, () =>
                    // A fallen part slides on along the floor the way it was heading, with the wind.
                    Assert.All(parts.Where(p => p._isOnLine), p => Assert.True(p._Spd.X >= 0, $"slides back at {p._Spd.X}"))));
                Assert.Empty(young._stamens);
                Assert.Empty(young._plantAttachments);
                Assert.Contains(parts, p => p._isOnLine && F<Line>(p, "_currentLine")._angle == 0);

                Flower[] old = Flower._list.ToArray();
                for (int i = 0; i < 400; i++) // 3 % of them sprout, if no flower is within 100
                    new Seed(2000 + i / 2, 6900, 25, 25, 0.04f, 0.04f, 0);
                Assert.True(Until(() => Flower._list.Except(old).Any(f => f._PosMap.Y > 6950 && f._PosMap.X > 1950), 100));
            });
        }

        // Extra case, for a fault outside the seven slips: NPC leaders take the ways in turn by
        // index, so a way kept from an earlier round sends them round the same border again.
        [Fact]
        public void ANewRoundHasOneBorderWayForEachClosedBorderAsTheFirstRoundHad()
        {
            InRound(true, () => Assert.Equal(File.ReadLines("map/1.flyfborder").Count(l => l.StartsWith("BuildClosedBorder")), Border._ways.Length));
        }
    }
}
