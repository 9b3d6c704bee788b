/*
 * Vertical-physics movement for a bomber where every impulse costs fuel. SetApplyImpulse passes
 * the impulse to the base only while fuel remains after paying FuelByImpulse. Update tells the
 * flopwards manager whenever fuel is at or below zero.
 */
using Microsoft.Xna.Framework;

using PlatformBase;
using Base;
using PlatformBaseDataTypes;

namespace Bomber
{
    public class LinearPositionUpdaterVPhysicsBomber : LinearPositionUpdaterVPhysics
    {
        Bomber m_bomber;

        //-----------------------------------
        public LinearPositionUpdaterVPhysicsBomber(LinearPositionUpdaterVPhysicsParams a_params, Bomber a_bomber) : 
            base(a_params)
        {
            m_bomber = a_bomber;
        }

        //-----------------------------------
        public override void SetApplyImpulse(float a_value)
        {
            if (m_bomber.Fuel <= 0f)
            {
                return;
            }

            // Example: Fuel 12 with FuelByImpulse 5 leaves 7, and the impulse applies. Fuel 5
            // reaches 0, so the fuel is clamped to 0 and no impulse is applied.
            m_bomber.Fuel -= m_bomber.FuelByImpulse;

            if(m_bomber.Fuel > 0f)
            {
                base.SetApplyImpulse(a_value);
            }
            else
            {
                m_bomber.Fuel = 0f;
            }
        }

        //-----------------------------------
        public override bool Update(GameTime gameTime)
        {
            if (m_bomber.Fuel <= 0f)
            {
                // Called on every update while fuel is empty, not just once.
                BomberSingleton.FlopwardsManager.NoMoreFuel();
            }

            return base.Update(gameTime);
        }

        //-----------------------------------
        public override void OnReachEnd()
        {
            // Flips the texture only; unlike the linear and sinusoidal bomber updaters, it does
            // not shift targets or limits.
            m_bomber.SwitchTextureSense();
        }

        public override void OnReachRoof()
        {
        }
    }
}
