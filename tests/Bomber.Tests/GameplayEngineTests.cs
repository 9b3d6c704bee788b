/*
 * Drives the engine's gameplay classes directly, without a running game: pixel collision and
 * terrain damage, spatial clustering, linear and vertical-physics paths, frame animations, paused
 * time, draw bridges, chasers, rain patterns and visibility timers. Tests that need textures run
 * their body inside GraphicsFixture.Run and build small textures in memory. They register those
 * textures in a TestContent, so the engine's loads by name resolve to them. Frame supplies the
 * GameTime; the visibility updaters are advanced through its total time and everything else
 * through its elapsed time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using PlatformBase;
using PlatformBaseDataTypes;
using Xunit;

namespace Bomber.Tests
{
    /// <summary>The engine's gameplay parts (PlatformBase); textures come from GraphicsFixture (xvfb-run).</summary>
    public class GameplayEngineTests
    {
        /// <summary>
        /// Ground and Rock differ, so a pixel read after an explosion shows which layer it came
        /// from; Sky is what a crater uncovers.
        /// </summary>
        private static readonly Color Ground = new Color(120, 90, 60);
        private static readonly Color Rock = new Color(128, 128, 128);
        private static readonly Color Sky = new Color(0, 0, 100);

        /// <summary>
        /// Both values are in milliseconds, elapsed first; the total defaults to 0 for updaters
        /// that only use the elapsed time.
        /// </summary>
        private static GameTime Frame(double a_ms, double a_totalMs = 0)
        {
            return new GameTime(TimeSpan.FromMilliseconds(a_totalMs), TimeSpan.FromMilliseconds(a_ms));
        }

        /// <summary>
        /// A horizontal path: both ends sit at the start's Y, x1 and x2 are its ends, and a_biDir
        /// selects a back-and-forth path over a one-way one.
        /// </summary>
        private static LinearPositionUpdaterParams Line(Vector2 a_start, float a_speed, float a_x1, float a_x2, bool a_biDir)
        {
            return new LinearPositionUpdaterParams(a_start, a_speed, new Vector2(a_x1, a_start.Y), new Vector2(a_x2, a_start.Y), a_biDir);
        }

        /// <summary>
        /// A 4x4 bomb whose collision texture is solid HitCollisionColor, with a 10x10 impact.
        /// </summary>
        private static TestContent BombContent(GraphicsFixture g)
        {
            // The name with the _COL suffix is the collision mask; filling it with
            // HitCollisionColor makes every pixel of the bomb count in a hit.
            return new TestContent()
                .Add("bomb", g.Texture(4, 4, (x, y) => Color.White))
                .Add("bomb_COL", g.Texture(4, 4, (x, y) => Collidable.HitCollisionColor))
                .Add("impact", g.Texture(10, 10, (x, y) => Color.White));
        }

        /// <summary>
        /// 40x40 level: ground from row 20 down, rock in columns 30 and up, sky above.
        /// </summary>
        private static Collidable Level(GraphicsFixture g, ContentManager a_content)
        {
            // Rows 0 to 19 are empty sky, rows 20 and below are ground, and from column 30 on they
            // are rock.
            Func<int, int, Color> land = (x, y) => y < 20 ? Color.Transparent : (x >= 30 ? Rock : Ground);
            // PreserveContents keeps the pixels set below when the target is bound for drawing.
            RenderTarget2D landscape = new RenderTarget2D(g.Device, 40, 40, false, SurfaceFormat.Color, DepthFormat.None, 0, RenderTargetUsage.PreserveContents);
            // The 1600 entries fill row-major: entry i is pixel (i % 40, i / 40).
            landscape.SetData(Enumerable.Range(0, 1600).Select(i => land(i % 40, i / 40)).ToArray());
            Texture2D sky = g.Texture(40, 40, (x, y) => Sky);
            // Only the rock part of the terrain, the layer the crater test expects to remain
            // visible.
            Texture2D rock = g.Texture(40, 40, (x, y) => y >= 20 && x >= 30 ? Rock : Color.Transparent);
            Collidable level = new Collidable(a_content, landscape, null);
            level.TextureUpdater = new DamageTextureUpdater(g.Device, a_content, new SmartSpriteBatch(g.Device), sky, sky, landscape, rock);
            level.CollisionUpdater = new OutlineCollisionUpdater(level);
            return level;
        }

        /// <summary>
        /// GetData returns the texture row-major, so pixel (x, y) sits at y * width + x.
        /// </summary>
        private static Color Pixel(Texture2D a_tex, int a_x, int a_y)
        {
            Color[] data = new Color[a_tex.Width * a_tex.Height];
            a_tex.GetData(data);
            return data[a_y * a_tex.Width + a_x];
        }

        [Fact]
        public void BombHittingGroundLeavesCraterButRockStays()
        {
            GraphicsFixture g = GraphicsFixture.Instance;
            g.Run(() =>
            {
                TestContent content = BombContent(g);
                Collidable level = Level(g, content);
                ExplosiveCollider bomb = new ExplosiveCollider(content, "bomb", "bomb_COL", "impact");
                // Bottom row at y 21 touches the ground; the impact covers x 23..32, y 15..24.
                bomb.LocalPosition = new Vector2(26, 18);

                // The 4x4 bomb spans x 26 to 29 and y 18 to 21, so its bottom rows overlap ground
                // rows 20 and 21.
                level.Collide(bomb);

                Assert.True(bomb.HasExplosed);
                Assert.False(bomb.Visible);
                // Index 22 * 40 + 25 is pixel (25, 22), inside the impact, so its mask is cleared;
                // (20, 22) is outside the impact and keeps its ground color.
                Assert.Equal(Color.Transparent, level.CollisionColorArray[22 * 40 + 25]);
                Assert.Equal(Collidable.NormalCollisionColor, level.CollisionColorArray[22 * 40 + 20]);
                Texture2D picture = level.TextureUpdater.CurrentTex;
                Assert.Equal(Sky, Pixel(picture, 25, 22));
                Assert.Equal(Ground, Pixel(picture, 20, 22));
                // (31, 22) lies inside the impact but is rock, so the picture still shows rock
                // there.
                Assert.Equal(Rock, Pixel(picture, 31, 22));
                // A second hit of an exploded collider changes nothing.
                Assert.False(bomb.HandleHit(level));
            });
        }

        [Fact]
        public void OutlineContactNeedsBothVisibleAndTouchingPixels()
        {
            GraphicsFixture g = GraphicsFixture.Instance;
            g.Run(() =>
            {
                TestContent content = BombContent(g);
                Collidable level = Level(g, content);
                Collider collider = new Collider(content, "bomb", "bomb_COL", "");

                // The collider spans y 15 to 18 and leaves row 19 empty between it and the ground,
                // so no pixel touches.
                collider.LocalPosition = new Vector2(5, 15);   // bottom row y 18: above the ground
                level.Collide(collider);
                Assert.Empty(collider.CollisionStructList);

                // Now it spans y 18 to 21 and overlaps the ground, but the hidden level must still
                // give no contact.
                collider.LocalPosition = new Vector2(5, 18);
                level.Visible = false;
                level.Collide(collider);
                Assert.Empty(collider.CollisionStructList);

                level.Visible = true;
                level.Collide(collider);
                CollisionStruct contact = Assert.Single(collider.CollisionStructList);
                Assert.Equal(ECollisionDirection.Down, contact.Direction);
                Assert.Equal(Collidable.NormalCollisionColor, contact.CollisionColor);
            });
        }

        [Fact]
        public void ClusterCellsAreClippedToTheGridAndFollowActors()
        {
            // The asserted cells fit 10 by 12 pixel cells in a grid 4 wide and 3 high. The first
            // rectangle spans x 35 to 54 and y 30 to 49, which clips to the last column and row,
            // cell (3, 2). The second rectangle clips at the origin to cell (0, 0). The third lies
            // wholly left of x 0 and yields no cell.
            ClusterSet set = new ClusterSet(10, 12, 4, 3);
            List<Point> cells;
            set.GetCellsFromRectangle(new Rectangle(35, 30, 20, 20), out cells);
            Assert.Equal(new[] { new Point(3, 2) }, cells);
            set.GetCellsFromRectangle(new Rectangle(-5, -5, 10, 10), out cells);
            Assert.Equal(new[] { new Point(0, 0) }, cells);
            set.GetCellsFromRectangle(new Rectangle(-15, 5, 10, 10), out cells);
            Assert.Empty(cells);

            GraphicsFixture g = GraphicsFixture.Instance;
            g.Run(() =>
            {
                OutlineCollisionActor actor = new OutlineCollisionActor(BombContent(g), "bomb", "bomb_COL", set);
                Assert.Contains(actor, set.ClusterizablesListArray[0]);
                // Moving the actor refiles it: (38, 25) falls in column 3 and row 2, which is list
                // index 2 * 4 + 3 = 11.
                actor.LocalPosition = new Vector2(38, 25);
                Assert.DoesNotContain(actor, set.ClusterizablesListArray[0]);
                Assert.Contains(actor, set.ClusterizablesListArray[2 * set.Width + 3]);
            });
        }

        /// <summary>
        /// Counts the path's ends and, at each end, moves both targets and both limits down by
        /// Shift.
        /// </summary>
        private class CountingLinear : LinearPositionUpdater
        {
            public int Ends;
            public int Shift;

            public CountingLinear(LinearPositionUpdaterParams a_params, bool a_initialDir)
                : base(a_params, a_initialDir)
            {
            }

            public override void OnReachEnd()
            {
                Ends++;
                Targets[0] += new Vector2(0, Shift);
                Targets[1] += new Vector2(0, Shift);
                MinLimit += new Vector2(0, Shift);
                MaxLimit += new Vector2(0, Shift);
            }
        }

        [Fact]
        public void LinearPathTurnsBackAtItsEndAndCallsOnReachEnd()
        {
            // initialDir false heads for Limit2 first.
            CountingLinear linear = new CountingLinear(Line(new Vector2(50, 0), 100, 0, 100, true), false);
            // With initialDir false the path starts toward Limit2, the larger X.
            Assert.Equal(1, linear.Dir.X);
            // At 100 px/s the path needs 500 ms to get from 50 to 100, and the position stops at
            // the end rather than using the remaining 100 ms.
            linear.Update(Frame(600));
            Assert.Equal(1, linear.Ends);
            Assert.Equal(new Vector2(100, 0), linear.GetPosition());
            Assert.Equal(-1, linear.Dir.X);
            linear.Update(Frame(300));
            // 300 ms heading back at 100 px/s gives 100 - 30 = 70.
            Assert.Equal(new Vector2(70, 0), linear.GetPosition());

            // initialDir true heads for Limit1; one way only starts again from the start.
            CountingLinear oneWay = new CountingLinear(Line(new Vector2(50, 0), 100, 0, 100, false), true);
            oneWay.Update(Frame(600));
            Assert.Equal(1, oneWay.Ends);
            // The path reaches x 0 within the 600 ms and, being one-way, starts again at 50.
            Assert.Equal(new Vector2(50, 0), oneWay.GetPosition());

            // Shifting targets and box at an end moves the path down (the descending bombers).
            CountingLinear descending = new CountingLinear(Line(new Vector2(50, 10), 100, 0, 100, true), false);
            descending.Shift = 20;
            descending.Update(Frame(600));
            // The end at (100, 10) becomes (100, 30) once the 20 px shift is applied.
            Assert.Equal(new Vector2(100, 30), descending.GetPosition());
        }

        [Fact]
        public void BombFliesTheWayTheBomberHeads()
        {
            foreach (bool headsLeft in new[] { false, true })
            {
                // Starting at 500 and heading toward 1000 at 200 px/s, 3000 ms is long enough to
                // reach Limit2 and reverse.
                LinearPositionUpdater bomber = new LinearPositionUpdater(Line(new Vector2(500, 100), 200, 100, 1000, true), false);
                if (headsLeft)
                {
                    bomber.Update(Frame(3000));   // reaches Limit2 and turns back
                }
                // Half the bomber's speed with the sign of its heading: ±100 px/s here.
                float hSpeed = 0.5f * bomber.Speed * bomber.Dir.X;
                // Limits mirrored past both ends of the bomber's path (-800 and 1900) keep the
                // bomb well away from an end during the test.
                LinearPositionUpdaterVPhysics bomb = new LinearPositionUpdaterVPhysics(new LinearPositionUpdaterVPhysicsParams(
                    new Vector2(500, 150), hSpeed, 2 * bomber.Limit1 - bomber.Limit2, 2 * bomber.Limit2 - bomber.Limit1,
                    false, 1.0f, 100f, 1000f, 15f, 0, 0, false, 0f));
                bomb.Update(Frame(100));
                bomb.Update(Frame(100));
                // Two 100 ms steps at 100 px/s move the bomb 20 px from 500, to 520 heading right
                // or to 480 heading left.
                Assert.Equal(headsLeft ? 480 : 520, bomb.GetPosition().X, 3);
                Assert.True(bomb.GetPosition().Y > 150);
            }
        }

        [Fact]
        public void VPhysicsFallsRisesOnImpulseAndStopsAtRoof()
        {
            // The test shows the last value, 50, acting as a roof: with impulses repeated the Y
            // settles at 50 and never goes lower.
            Func<LinearPositionUpdaterVPhysics> make = () => new LinearPositionUpdaterVPhysics(new LinearPositionUpdaterVPhysicsParams(
                new Vector2(0, 100), 0, new Vector2(0, 100), new Vector2(100, 100), true, 1.0f, 100f, -3000f, 0f, 0, 0, false, 50f));
            LinearPositionUpdaterVPhysics physics = make();
            for (int i = 0; i < 10; i++)
            {
                physics.Update(Frame(100));
            }
            float fallen = physics.GetPosition().Y;
            // Ten 100 ms frames without an impulse let the body fall more than 30 px below its
            // start at 100.
            Assert.True(fallen > 130);
            physics.SetApplyImpulse(1.0f);
            physics.Update(Frame(100));
            physics.Update(Frame(100));
            Assert.True(physics.GetPosition().Y < fallen);
            for (int i = 0; i < 20; i++)
            {
                physics.SetApplyImpulse(1.0f);
                physics.Update(Frame(100));
                Assert.True(physics.GetPosition().Y >= 50f);
            }
            Assert.Equal(50f, physics.GetPosition().Y);

            // An impulse asked in a frame too short for a physics step is applied in the next one.
            LinearPositionUpdaterVPhysics tapped = make(), untouched = make();
            tapped.SetApplyImpulse(1.0f);
            foreach (LinearPositionUpdaterVPhysics body in new[] { tapped, untouched })
            {
                body.Update(Frame(4));
                body.Update(Frame(4));
                body.Update(Frame(100));
            }
            Assert.True(tapped.GetPosition().Y < untouched.GetPosition().Y);
        }

        private class CountingExplosion : LinearTextureUpdater
        {
            public int Loops;

            /// <summary>
            /// Three frames; the test timings fit 100 ms per frame.
            /// </summary>
            public CountingExplosion(ContentManager content, string[] a_names)
                : base(content, a_names, 100, 3)
            {
            }

            public override void OnLoop()
            {
                Loops++;
            }
        }

        [Fact]
        public void ExplosionPlaysFramesAndCallsOnLoopOncePerCycle()
        {
            GraphicsFixture g = GraphicsFixture.Instance;
            g.Run(() =>
            {
                string[] names = { "f0", "f1", "f2" };
                TestContent content = new TestContent();
                foreach (string name in names)
                {
                    content.Add(name, g.Texture(1, 1, (x, y) => Color.White));
                }
                CountingExplosion explosion = new CountingExplosion(content, names);
                Assert.Same(content.Load<Texture2D>("f0"), explosion.CurrentTex);
                // 150 ms is past one 100 ms frame, so the second frame shows and no cycle has
                // ended.
                explosion.Update(Frame(150));
                Assert.Same(content.Load<Texture2D>("f1"), explosion.CurrentTex);
                Assert.Equal(0, explosion.Loops);
                explosion.Update(Frame(150));
                // 300 ms in total covers all three frames, so the animation wraps to f0 and
                // reports one loop.
                Assert.Equal(1, explosion.Loops);
                Assert.Same(content.Load<Texture2D>("f0"), explosion.CurrentTex);
                explosion.Update(Frame(600));
                // 900 ms in total makes nine frames, which is three full cycles.
                Assert.Equal(3, explosion.Loops);
            });
        }

        [Fact]
        public void PausedTimeFreezesMovementButNotAnimation()
        {
            // Time is static and shared by all tests, so it is reset before this one relies on it.
            Time.Reset();
            Movable movable = new Movable(new TestContent(), (string)null);
            movable.PositionUpdater = new LinearPositionUpdater(Line(Vector2.Zero, 100, 0, 1000, true), false);
            CountingExplosion animation = new CountingExplosion(new TestContent(), new[] { "a", "b", "c" });
            movable.TextureUpdater = animation;
            movable.Update(Frame(100));
            // 100 ms at 100 px/s is 10 px.
            Assert.Equal(10, movable.WorldPosition.X);

            // Two pauses and one resume still leave time paused, so pauses nest.
            Time.Pause();
            Time.Pause();
            Time.Resume();
            movable.Update(Frame(300));
            Assert.Equal(10, movable.WorldPosition.X);
            // The path did not move during the 300 ms, but the animation still played three 100 ms
            // frames and looped once.
            Assert.Equal(1, animation.Loops);

            Time.Resume();
            movable.Update(Frame(100));
            // The second resume ends the pause, and 100 ms more adds 10 px.
            Assert.Equal(20, movable.WorldPosition.X);
        }

        [Fact]
        public void DrawBridgeSwingsAndPausesAtEachEnd()
        {
            GraphicsFixture g = GraphicsFixture.Instance;
            g.Run(() =>
            {
                DrawBridge bridge = new DrawBridge(BombContent(g), "bomb", "bomb_COL", new ClusterSet(10, 10, 4, 4), null, 1.0f, 0, 0);
                int frames = 0;
                // The frame counter caps the loop at 100 updates if the bridge never reaches a
                // right angle.
                while (bridge.Rotation < MathHelper.PiOver2 && frames++ < 100)
                {
                    Assert.True(bridge.Update(Frame(100)));
                }
                // Sixteen updates of 100 ms take the rotation from 0 up to π/2.
                Assert.Equal(16, frames);
                for (int i = 0; i < 5; i++)
                {
                    // While the bridge rests at the end, Update reports false.
                    Assert.False(bridge.Update(Frame(100)));
                }
                Assert.Equal(MathHelper.PiOver2, bridge.Rotation);
                Assert.True(bridge.Update(Frame(100)));
                Assert.True(bridge.Update(Frame(100)));
                Assert.True(bridge.Rotation < MathHelper.PiOver2);
            });
        }

        /// <summary>
        /// Records each item the chaser allocates, counts loops, and hides every item that loops.
        /// </summary>
        private class HidingChaser : MovableChaser
        {
            public List<Movable> Items = new List<Movable>();
            public int Loops;

            /// <summary>
            /// Four items on a 1000 ms cycle, which the test shows as starting 250 ms apart.
            /// </summary>
            public HidingChaser(IPositionUpdater a_positionUpdater)
                : base(new TestContent(), a_positionUpdater, 1000, 4, null, "item")
            {
                Initialize();
            }

            public override Movable AllocateItem()
            {
                Movable item = base.AllocateItem();
                Items.Add(item);
                return item;
            }

            public override void OnLoop(ref ChaserInfo a_chaserInfo)
            {
                Loops++;
                a_chaserInfo.Visible = false;
            }
        }

        [Fact]
        public void ChaserSpreadsItsItemsAlongThePathAndLoopsThem()
        {
            // A one-way path at 1000 px/s, so an item's time in milliseconds equals its x in
            // pixels.
            HidingChaser chaser = new HidingChaser(new LinearPositionUpdater(Line(Vector2.Zero, 1000, 0, 2000, false), false));
            chaser.Update(Frame(0));
            // Start times 0, 250, 500, 750 ms; the cache holds the position after each 16 ms step.
            Assert.Equal(new float[] { 16, 256, 512, 752 }, chaser.Items.Select(m => m.LocalPosition.X));

            // Item 3, started at 750 ms, reaches 1010 ms, passes the 1000 ms cycle and loops once.
            // OnLoop hides only that item.
            chaser.Update(Frame(260));
            Assert.Equal(1, chaser.Loops);
            Assert.Equal(new[] { true, true, true, false }, chaser.Items.Select(m => m.Visible));
            // After the loop it restarts at 10 ms, which the 16 ms cache puts at 16.
            Assert.Equal(16, chaser.Items[3].LocalPosition.X);
            chaser.Update(Frame(100));
            // 10 + 100 ms is 110 ms, and the cache puts it at the next 16 ms step, 112.
            Assert.Equal(112, chaser.Items[3].LocalPosition.X);
        }

        [Fact]
        public void RainPatternsKeepTheirGapsAndMatchTheNextLine()
        {
            // Six chasers with two gaps per line, as the count assertion checks on every line.
            RainChaserManager rain = new RainChaserManager(6, 2);
            bool[] previous = null;
            for (int cycle = 0; cycle < 30; cycle++)
            {
                bool[] line = new bool[6];
                for (int i = 0; i < 6; i++)
                {
                    ChaserInfo info = new ChaserInfo(0, true, null);
                    rain.OnLoop(i, ref info);
                    line[i] = info.Visible;
                }
                Assert.Equal(2, line.Count(v => !v));
                if (previous != null)
                {
                    // A gap never falls on a chaser left alone between two visible ones.
                    for (int i = 0; i < 6; i++)
                    {
                        // A chaser is isolated when it is visible and each neighbour is either
                        // visible or past the edge.
                        bool isolated = line[i] && (i == 0 || line[i - 1]) && (i == 5 || line[i + 1]);
                        Assert.False(!previous[i] && isolated);
                    }
                }
                previous = line;
            }
        }

        [Fact]
        public void VisibilityUpdatersBlinkAndHideOnceAfterDelay()
        {
            // (total ms, blinking visible, deferred visible); the first update only sets the reference.
            LinearVisibilityUpdater blink = new LinearVisibilityUpdater(true, 100, 50);
            // Before Started is set the deferred updater does nothing and returns false.
            DeferredVisibilityUpdater deferred = new DeferredVisibilityUpdater(100, 50);
            Assert.False(deferred.Update(Frame(0, 5)));
            deferred.Started = true;
            foreach ((int t, bool b, bool d) in new[] { (10, true, true), (110, true, true), (120, false, false), (160, false, false), (180, true, true) })
            {
                blink.Update(Frame(0, t));
                deferred.Update(Frame(0, t));
                Assert.Equal(b, blink.GetVisibility());
                Assert.Equal(d, deferred.GetVisibility());
            }
            // Once the deferred updater has hidden and shown the item one time, it clears Started
            // by itself.
            Assert.False(deferred.Started);
        }

        [Fact]
        public void RefinedCollisionFindsTheSideAndRepulsesTheCollider()
        {
            GraphicsFixture g = GraphicsFixture.Instance;
            g.Run(() =>
            {
                TestContent content = BombContent(g);
                Collidable level = Level(g, content);
                Collider collider = new Collider(content, "bomb", "bomb_COL", "");
                // Speed 0 keeps the path still, so only the collision response moves the collider.
                LinearPositionUpdater position = new LinearPositionUpdater(Line(new Vector2(5, 16), 0, 0, 40, true), false);
                collider.PositionUpdater = position;
                RefinedCollisionUpdater refined = new RefinedCollisionUpdater(level, collider, true);

                // Row below the collider (y 20) lies on the ground.
                Assert.True(refined.Update(null));
                Assert.Equal(ECollisionDirection.Down, refined.GetCollisionStruct().Direction);
                Assert.True(collider.IsColliding);
                // The collision response moves the collider up one pixel, from 16 to 15.
                Assert.Equal(15, position.GetPosition().Y);

                collider.LocalPosition = new Vector2(5, 10);
                // At y 10 the collider spans rows 10 to 13, far from the ground, so no contact is
                // found.
                Assert.False(refined.Update(null));
                Assert.False(refined.GetCollisionStruct().Collide);
            });
        }
    }
}
