using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Base
{
    /// <summary>
    /// Keyboard and gamepad states of the four players, this frame and the last one.
    /// On PC the keyboard is read for every player: arrows move, Enter/Space select,
    /// Escape cancels and pauses. A gamepad does the same with its pad, A, B/Back and Start.
    /// </summary>
    public class InputState
    {
        public const int MaxInputs = 4;

        public readonly KeyboardState[] CurrentKeyboardStates = new KeyboardState[MaxInputs];
        public readonly GamePadState[] CurrentGamePadStates = new GamePadState[MaxInputs];
        public readonly KeyboardState[] LastKeyboardStates = new KeyboardState[MaxInputs];
        public readonly GamePadState[] LastGamePadStates = new GamePadState[MaxInputs];

        /// <summary>
        /// True for a player whose gamepad has been connected once: unplugging it then pauses.
        /// </summary>
        public readonly bool[] GamePadWasConnected = new bool[MaxInputs];

        /// <summary>
        /// Reads the devices; the states read before become the last ones.
        /// </summary>
        public void Update()
        {
            KeyboardState keyboardState = Keyboard.GetState();
            for (int i = 0; i < MaxInputs; i++)
            {
                LastKeyboardStates[i] = CurrentKeyboardStates[i];
                LastGamePadStates[i] = CurrentGamePadStates[i];

                CurrentKeyboardStates[i] = keyboardState;
                CurrentGamePadStates[i] = GamePad.GetState((PlayerIndex)i);

                if (CurrentGamePadStates[i].IsConnected)
                {
                    GamePadWasConnected[i] = true;
                }
            }
        }

        /// <summary>
        /// A key pressed this frame and not the last, by the given player (null: any player,
        /// the one found is returned).
        /// </summary>
        public bool IsNewKeyPress(Keys a_key, PlayerIndex? a_controllingPlayer, out PlayerIndex a_playerIndex)
        {
            if (a_controllingPlayer.HasValue)
            {
                a_playerIndex = a_controllingPlayer.Value;
                int i = (int)a_playerIndex;
                return CurrentKeyboardStates[i].IsKeyDown(a_key) && LastKeyboardStates[i].IsKeyUp(a_key);
            }

            for (int i = 0; i < MaxInputs; i++)
            {
                if (IsNewKeyPress(a_key, (PlayerIndex)i, out a_playerIndex))
                    return true;
            }
            a_playerIndex = PlayerIndex.One;
            return false;
        }

        /// <summary>
        /// A gamepad button pressed this frame and not the last, as IsNewKeyPress.
        /// </summary>
        public bool IsNewButtonPress(Buttons a_button, PlayerIndex? a_controllingPlayer, out PlayerIndex a_playerIndex)
        {
            if (a_controllingPlayer.HasValue)
            {
                a_playerIndex = a_controllingPlayer.Value;
                int i = (int)a_playerIndex;
                return CurrentGamePadStates[i].IsButtonDown(a_button) && LastGamePadStates[i].IsButtonUp(a_button);
            }

            for (int i = 0; i < MaxInputs; i++)
            {
                if (IsNewButtonPress(a_button, (PlayerIndex)i, out a_playerIndex))
                    return true;
            }
            a_playerIndex = PlayerIndex.One;
            return false;
        }

        public bool IsMenuSelect(PlayerIndex? a_controllingPlayer, out PlayerIndex a_playerIndex)
        {
            return IsNewKeyPress(Keys.Enter, a_controllingPlayer, out a_playerIndex) ||
                   IsNewKeyPress(Keys.Space, a_controllingPlayer, out a_playerIndex) ||
                   IsNewButtonPress(Buttons.A, a_controllingPlayer, out a_playerIndex) ||
                   IsNewButtonPress(Buttons.Start, a_controllingPlayer, out a_playerIndex);
        }

        public bool IsMenuCancel(PlayerIndex? a_controllingPlayer, out PlayerIndex a_playerIndex)
        {
            return IsNewKeyPress(Keys.Escape, a_controllingPlayer, out a_playerIndex) ||
                   IsNewButtonPress(Buttons.B, a_controllingPlayer, out a_playerIndex) ||
                   IsNewButtonPress(Buttons.Back, a_controllingPlayer, out a_playerIndex);
        }

        public bool IsMenuUp(PlayerIndex? a_controllingPlayer)
        {
            return IsNewDirection(Keys.Up, Buttons.DPadUp, Buttons.LeftThumbstickUp, a_controllingPlayer);
        }

        public bool IsMenuDown(PlayerIndex? a_controllingPlayer)
        {
            return IsNewDirection(Keys.Down, Buttons.DPadDown, Buttons.LeftThumbstickDown, a_controllingPlayer);
        }

        public bool IsMenuLeft(PlayerIndex? a_controllingPlayer)
        {
            return IsNewDirection(Keys.Left, Buttons.DPadLeft, Buttons.LeftThumbstickLeft, a_controllingPlayer);
        }

        public bool IsMenuRight(PlayerIndex? a_controllingPlayer)
        {
            return IsNewDirection(Keys.Right, Buttons.DPadRight, Buttons.LeftThumbstickRight, a_controllingPlayer);
        }

        /// <summary>
        /// Escape, Back or Start.
        /// </summary>
        public bool IsPauseGame(PlayerIndex? a_controllingPlayer)
        {
            PlayerIndex playerIndex;
            return IsNewKeyPress(Keys.Escape, a_controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Back, a_controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Start, a_controllingPlayer, out playerIndex);
        }

        bool IsNewDirection(Keys a_key, Buttons a_pad, Buttons a_stick, PlayerIndex? a_controllingPlayer)
        {
            PlayerIndex playerIndex;
            return IsNewKeyPress(a_key, a_controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(a_pad, a_controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(a_stick, a_controllingPlayer, out playerIndex);
        }
    }
}
