/*
 * Plain parameter sets for position updaters, a texture updater and an explosive collider. Each
 * set has public fields, and most also have a parameterless constructor plus one that sets every
 * field in declaration order. LinearPositionUpdaterVPhysicsParams derives from the linear set and
 * passes the five shared values to the base constructor. The sinusoidal set declares its own
 * copies of those five fields instead of deriving from the linear set.
 */
using Microsoft.Xna.Framework;
using BaseDataTypes;

namespace PlatformBaseDataTypes
{
    /// <summary>
    /// Base type of the parameter sets of the position updaters.
    /// </summary>
    public class IPositionUpdaterParams
    {
    }

    /// <summary>
    /// A path from InitialPosition along the line Limit1-Limit2 at Speed pixels per second.
    /// </summary>
    public class LinearPositionUpdaterParams : IPositionUpdaterParams
    {
        public Vector2 InitialPosition;
        public float Speed;
        public Vector2 Limit1;
        public Vector2 Limit2;
        public bool BiDir;

        /// <summary>
        /// Leaves every field at its default: zero vectors, zero speed and BiDir false.
        /// </summary>
        public LinearPositionUpdaterParams()
        {
        }

        public LinearPositionUpdaterParams(Vector2 a_initialPosition, float a_speed, Vector2 a_limit1, Vector2 a_limit2, bool a_biDir)
        {
            InitialPosition = a_initialPosition;
            Speed = a_speed;
            Limit1 = a_limit1;
            Limit2 = a_limit2;
            BiDir = a_biDir;
        }
    }

    /// <summary>
    /// The linear path plus a sine offset of Range pixels at SinSpeed radians per second.
    /// </summary>
    public class SinusoidalPositionUpdaterParams : IPositionUpdaterParams
    {
        /// <summary>
        /// These five fields repeat LinearPositionUpdaterParams by hand, so a change to one set
        /// does not carry over to the other.
        /// </summary>
        public Vector2 InitialPosition;
        public float Speed;
        public Vector2 Limit1;
        public Vector2 Limit2;
        public bool BiDir;
        public float Range;
        public float SinSpeed;

        public SinusoidalPositionUpdaterParams()
        {
        }

        public SinusoidalPositionUpdaterParams(Vector2 a_initialPosition, float a_speed, Vector2 a_limit1, Vector2 a_limit2, bool a_biDir, float a_range, float a_sinSpeed)
        {
            InitialPosition = a_initialPosition;
            Speed = a_speed;
            Limit1 = a_limit1;
            Limit2 = a_limit2;
            BiDir = a_biDir;
            Range = a_range;
            SinSpeed = a_sinSpeed;
        }
    }

    public class LinearPositionUpdaterVPhysicsParams : LinearPositionUpdaterParams
    {
        public float Mass;
        public float Gravity;
        public float Impulse;
        public float StartImpulseRatio;
        public int MinSpeed;
        public int MaxSpeed;
        public bool Assistance;
        public float RoofY;

        public LinearPositionUpdaterVPhysicsParams()
        {
        }

        /// <summary>
        /// The first five arguments go to the linear base constructor, and only the physics values
        /// are assigned here.
        /// </summary>
        public LinearPositionUpdaterVPhysicsParams(Vector2 a_initialPosition, float a_speed, Vector2 a_limit1, Vector2 a_limit2, bool a_biDir,
            float a_mass, float a_gravity, float a_impulse, float a_startImpulseRatio, int a_minSpeed, int a_maxSpeed, bool a_assistance, float a_roofY)
            : base(a_initialPosition, a_speed, a_limit1, a_limit2, a_biDir)
        {
            Mass = a_mass;
            Gravity = a_gravity;
            Impulse = a_impulse;
            StartImpulseRatio = a_startImpulseRatio;
            MinSpeed = a_minSpeed;
            MaxSpeed = a_maxSpeed;
            Assistance = a_assistance;
            RoofY = a_roofY;
        }
    }

    /// <summary>
    /// Carries only a list of texture names.
    /// </summary>
    public class SwitchTextureUpdaterParams : ITextureUpdaterParams
    {
        public string[] TexNameFirstList;

        public SwitchTextureUpdaterParams()
        {
        }

        public SwitchTextureUpdaterParams(string[] a_texNameFirstList)
        {
            TexNameFirstList = a_texNameFirstList;
        }
    }

    /// <summary>
    /// Through CollidableParams it also carries TexName, MyPosition and ColTexName, and it adds the
    /// explosion frames.
    /// </summary>
    public class ExplosiveColliderParams : CollidableParams
    {
        public string[] ExplosionTexNameList;
        public int FrameLengthMs;
        public uint NbFrames;
    }
}
