using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Base
{
    /// <summary>
    /// A secret code of gamepad presses: each step is a state whose pressed buttons must be the
    /// ones newly pressed, in order. A wrong button starts the code over.
    /// </summary>
    public class InputCombo
    {
        static readonly Buttons[] ms_allButtons = (Buttons[])Enum.GetValues(typeof(Buttons));

        GamePadState[] m_code;
        int m_step = 0;

        public InputCombo(GamePadState[] a_code)
        {
            m_code = a_code;
        }

        /// <summary>
        /// Reads the player's new presses of this frame; true when they complete the code.
        /// </summary>
        public bool HandleInput(InputState a_input, int a_player)
        {
            GamePadState current = a_input.CurrentGamePadStates[a_player];
            GamePadState last = a_input.LastGamePadStates[a_player];
            GamePadState expected = m_code[m_step];

            bool anyNewPress = false;
            bool match = true;
            foreach (Buttons button in ms_allButtons)
            {
                if (button == Buttons.None)
                    continue;
                bool newPress = current.IsButtonDown(button) && last.IsButtonUp(button);
                anyNewPress |= newPress;
                if (newPress != expected.IsButtonDown(button))
                {
                    match = false;
                }
            }

            if (!anyNewPress)
            {
                return false;
            }

            if (!match)
            {
                m_step = 0;
                return false;
            }

            m_step++;
            if (m_step == m_code.Length)
            {
                m_step = 0;
                return true;
            }
            return false;
        }
    }
}
