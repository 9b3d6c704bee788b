/*
 * Drives the screen system of the Base library on the run's single hidden game. xUnit builds a new
 * ScreensTests for each test, so each test gets a fresh ScreenManager. Input is hand-built
 * InputState objects rather than real devices. Frame runs one Update and one Draw at 1/30 s. The
 * tests cover how popups and full screens stack, how LoadingScreen waits for exiting screens, grid
 * menu navigation and wrapping, menu cancel, message boxes answering only to their controlling
 * player, and the order an InputCombo requires.
 */
using System;
using System.Linq;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Bomber.Tests
{
    /// <summary>
    /// Screen stack, menus, message box and input combo. Run under xvfb-run with
    /// ALSOFT_DRIVERS=null: the screen manager needs a Game (a window) and menus play sounds.
    /// </summary>
    public class ScreensTests : IClassFixture<ScreensTests.GameFixture>
    {
        /// <summary>
        /// xUnit creates this once for the class and passes it to each test's constructor.
        /// </summary>
        public class GameFixture
        {
            // The run's one hidden game: a second MonoGame game made or dropped off the graphics
            // thread takes SDL and the sound system down, or crashes the process, for every test.
            public readonly Game Game = GraphicsFixture.Instance.Game;

            /// <summary>
            /// The content manager is rooted at "Content" under the game's service container, so
            /// the sounds load from the test output folder.
            /// </summary>
            public GameFixture()
            {
                // The game's own menu sounds (silent placeholders), built into the test output.
                BaseAudio.Initialize(new ContentManager(Game.Services, "Content"));
            }
        }

        /// <summary>
        /// Counting draws and input calls lets the tests see which screens the manager drew and
        /// which one received input.
        /// </summary>
        class TestScreen : GameScreen
        {
            public int Draws;
            public int Inputs;

            public TestScreen(bool a_popup, double a_offSeconds)
            {
                IsPopup = a_popup;
                TransitionOffTime = TimeSpan.FromSeconds(a_offSeconds);
            }

            public override void HandleInput(InputState input) { Inputs++; }
            public override void Draw(GameTime gameTime) { Draws++; }
        }

        class TestMenu : MenuScreen
        {
            /// <summary>
            /// The grid has 3 columns, 100-wide cells and 50-high rows from origin (10, 20). Entry
            /// 4 sits in column 1, row 1, so it lands at (10 + 100, 20 + 50) = (110, 70), as
            /// checked below. Entries get null icons because nothing here draws them.
            /// </summary>
            public TestMenu(int a_entries) : base(new GridMenuLayouter(3, 100, 50, new Vector2(10, 20)))
            {
                for (int i = 0; i < a_entries; i++)
                    MenuEntries.Add(new MenuEntryIcon(null, null));
            }

            /// <summary>
            /// This exposes the protected selection index so the tests can check navigation.
            /// </summary>
            public int Selection { get { return m_selectedEntry; } }
            public MenuEntry Entry(int i) { return MenuEntries[i]; }
        }

        /// <summary>
        /// Total time is zero and elapsed time is one thirtieth of a second, so 30 frames advance
        /// transitions by one second.
        /// </summary>
        static readonly GameTime ms_frame = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1.0 / 30));
        readonly ScreenManager m_manager;

        public ScreensTests(GameFixture a_fixture)
        {
            m_manager = new ScreenManager(a_fixture.Game);
        }

        /// <summary>
        /// The same pressed keys go into every one of the MaxInputs keyboard slots, so the keys
        /// reach a screen whichever player it listens to.
        /// </summary>
        static InputState Keys(params Keys[] a_keys)
        {
            InputState input = new InputState();
            for (int i = 0; i < InputState.MaxInputs; i++)
                input.CurrentKeyboardStates[i] = new KeyboardState(a_keys);
            return input;
        }

        /// <summary>
        /// Only the given player's gamepad slot holds the button, which lets tests check that other
        /// players are ignored.
        /// </summary>
        static InputState Pad(PlayerIndex a_player, Buttons a_button)
        {
            InputState input = new InputState();
            input.CurrentGamePadStates[(int)a_player] = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, a_button);
            return input;
        }

        void Frame()
        {
            m_manager.Update(ms_frame);
            m_manager.Draw(ms_frame);
        }

        [Fact]
        public void PopupKeepsTheScreenBelowDrawnButNotActive()
        {
            TestScreen below = new TestScreen(false, 0);
            m_manager.AddScreen(below, null);
            Frame();
            Assert.True(below.IsActive);

            TestScreen popup = new TestScreen(true, 0);
            m_manager.AddScreen(popup, null);
            Frame();
            Assert.False(below.IsActive);
            Assert.True(popup.IsActive);
            // Two draws mean the screen below was drawn on both frames even while under the popup.
            // It got input only on the first frame, when it was on top.
            Assert.Equal(2, below.Draws);
            Assert.Equal((1, 1), (below.Inputs, popup.Inputs));

            // A screen that is not a popup hides the ones below.
            m_manager.AddScreen(new TestScreen(false, 0), null);
            Frame();
            Assert.Equal(ScreenState.Hidden, below.ScreenState);
            // Once hidden, it is no longer drawn, so its count stays at 2.
            Assert.Equal(2, below.Draws);
        }

        [Fact]
        public void LoadingScreenAddsItsScreensOnceEveryScreenHasGone()
        {
            // With a half-second off-transition, this screen lingers while it exits, which holds
            // back the loading screen.
            TestScreen slowToLeave = new TestScreen(false, 0.5);
            m_manager.AddScreen(new TestScreen(false, 0), null);
            m_manager.AddScreen(slowToLeave, null);
            TestScreen first = new TestScreen(false, 0);
            TestScreen second = new TestScreen(true, 0);
            Frame();

            LoadingScreen.Load(m_manager, false, PlayerIndex.Two, "", "armyFONT", first, second);
            Frame();
            // After one frame the old screens have not all gone, so the new ones are not yet
            // added.
            Assert.DoesNotContain(first, m_manager.GetScreens());
            Assert.Contains(slowToLeave, m_manager.GetScreens());

            // Thirty frames at 1/30 s make one second, more than the 0.5 s this screen needs to
            // leave.
            for (int i = 0; i < 30; i++)
                Frame();
            Assert.Equal(new GameScreen[] { first, second }, m_manager.GetScreens());
            Assert.Equal(PlayerIndex.Two, first.ControllingPlayer);
        }

        [Fact]
        public void GridMenuMovesByCellAndRowAndSelectRaisesSelected()
        {
            TestMenu menu = new TestMenu(7);
            m_manager.AddScreen(menu, null);
            PlayerIndex? selectedBy = null;
            menu.Entry(4).Selected += (s, e) => selectedBy = e.PlayerIndex;

            // Right moves from 0 to 1. Down then moves one row of 3, from 1 to 4.
            menu.HandleInput(Keys(Microsoft.Xna.Framework.Input.Keys.Right));
            Assert.Equal(1, menu.Selection);
            menu.HandleInput(Keys(Microsoft.Xna.Framework.Input.Keys.Down));
            Assert.Equal(4, menu.Selection);
            // A pressed by player three selects entry 4, and the Selected event carries that
            // player.
            menu.HandleInput(Pad(PlayerIndex.Three, Buttons.A));
            Assert.Equal(PlayerIndex.Three, selectedBy);
            Assert.Equal(new Vector2(110, 70), new GridMenuLayouter(3, 100, 50, new Vector2(10, 20)).GetEntryPosition(4));
        }

        [Fact]
        public void GridMenuWrapsAtItsEdges()
        {
            // 7 entries in rows of 3: 0 1 2 / 3 4 5 / 6
            GridMenuLayouter grid = new GridMenuLayouter(3, 100, 50, Vector2.Zero);
            // Left from the first entry wraps to the last entry, and Right from the last wraps
            // back to 0.
            Assert.Equal(6, grid.Left(0, 7));
            Assert.Equal(0, grid.Right(6, 7));
            // Column 1 holds only 1 and 4, so Down from 4 wraps to 1 and Up from 1 wraps to 4. Up
            // from 0 goes to 6, the bottom of column 0.
            Assert.Equal(1, grid.Down(4, 7));
            Assert.Equal(4, grid.Up(1, 7));
            Assert.Equal(6, grid.Up(0, 7));
        }

        [Fact]
        public void MenuCancelLeavesTheScreen()
        {
            TestMenu menu = new TestMenu(2);
            m_manager.AddScreen(menu, null);
            menu.HandleInput(Keys(Microsoft.Xna.Framework.Input.Keys.Escape));
            Assert.True(menu.IsExiting);
        }

        [Fact]
        public void MessageBoxAcceptsAndCancelsForItsPlayerOnly()
        {
            MessageBoxScreen box = new MessageBoxScreen("?", "armyFONT");
            string answer = "";
            box.Accepted += (s, e) => answer += "accepted by " + e.PlayerIndex;
            box.Cancelled += (s, e) => answer += "cancelled";
            // The box is controlled by player Two, so only that player's input counts.
            m_manager.AddScreen(box, PlayerIndex.Two);

            box.HandleInput(Pad(PlayerIndex.One, Buttons.A));
            Assert.Equal("", answer);
            box.HandleInput(Pad(PlayerIndex.Two, Buttons.A));
            Assert.Equal("accepted by Two", answer);
            Assert.True(box.IsExiting);

            MessageBoxScreen other = new MessageBoxScreen("?", "armyFONT", false);
            other.Cancelled += (s, e) => answer = "cancelled";
            // With no controlling player, input in any slot is accepted.
            m_manager.AddScreen(other, null);
            other.HandleInput(Keys(Microsoft.Xna.Framework.Input.Keys.Escape));
            Assert.Equal("cancelled", answer);
        }

        [Fact]
        public void InputComboNeedsTheWholeCodeInOrder()
        {
            Buttons[] code = { Buttons.DPadUp, Buttons.X, Buttons.DPadUp };
            InputCombo combo = new InputCombo(code.Select(b => new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, b)).ToArray());
            // Each press is fed to the combo in a separate call, and the result is the one from
            // the last press. The combo is shared across calls, so each assertion runs on the
            // state the previous one left.
            Func<Buttons[], bool> enter = a_presses => a_presses.Select(b => combo.HandleInput(Pad(PlayerIndex.One, b), 0)).ToArray().Last();

            Assert.True(enter(code));
            // A wrong button starts over: the rest of the code alone is not enough.
            Assert.False(enter(new[] { Buttons.DPadUp, Buttons.Y, Buttons.X, Buttons.DPadUp }));
            Assert.True(enter(code));
            // The wrong button may begin the code again.
            Assert.True(enter(new[] { Buttons.DPadUp, Buttons.DPadUp, Buttons.X, Buttons.DPadUp }));
        }
    }
}
