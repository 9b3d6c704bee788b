using Microsoft.Xna.Framework;

namespace BaseDataTypes
{
    /// <summary>
    /// A bool held by reference, so a reward item and the saved data share one value.
    /// </summary>
    public class BoolClass
    {
        public bool MyBool;
    }

    /// <summary>
    /// An int held by reference, so a reward item and the saved data share one value.
    /// </summary>
    public class IntClass
    {
        public int MyInt;
    }

    public enum VolumeStates
    {
        OFF = 0,
        ON = 1
    }

    public enum EMarketStatus
    {
        FREE_RUN,
        TRIAL_MODE
    }

    /// <summary>
    /// Base type of the parameter sets of the texture updaters.
    /// </summary>
    public class ITextureUpdaterParams
    {
    }

    public class DrawableParams
    {
        public string TexName;
    }

    public class MovableParams : DrawableParams
    {
        public Vector2 MyPosition;
    }

    public class CollidableParams : MovableParams
    {
        public string ColTexName;
    }
}
