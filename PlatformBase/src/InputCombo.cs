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

            bool anyNewPress = false;
            foreach (Buttons button in ms_allButtons)
            {
                anyNewPress |= button != Buttons.None && current.IsButtonDown(button) && last.IsButtonUp(button);
            }
            if (!anyNewPress)
            {
                return false;
            }

            if (!IsStepPressed(m_code[m_step], current, last))
            {
                // Start over; the wrong press may itself begin the code.
                m_step = IsStepPressed(m_code[0], current, last) ? 1 : 0;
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

        /// <summary>
        /// True when the buttons newly pressed are exactly the step's buttons.
        /// </summary>
        static bool IsStepPressed(GamePadState a_step, GamePadState a_current, GamePadState a_last)
        {
            foreach (Buttons button in ms_allButtons)
            {
                if (button == Buttons.None)
                    continue;

                bool newPress = a_current.IsButtonDown(button) && a_last.IsButtonUp(button);
                if (newPress != a_step.IsButtonDown(button))
                    return false;
            }
            return true;
        }
    }
}
