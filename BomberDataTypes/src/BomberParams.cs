/*
 * Holds the tuning data for a bomber and the bombs it drops. BomberParams nests a BombParams and
 * the position and texture updater params used for the bomber, along with fuel and bomb counts.
 * Both classes extend ExplosiveColliderParams. BomberSounds lists the sound cues, and BombParams
 * picks its drop and explosion sounds from it.
 */
using Microsoft.Xna.Framework;
using BaseDataTypes;
using PlatformBaseDataTypes;

namespace BomberDataTypes
{
    public class BombParams : ExplosiveColliderParams
    {
        public string ImpactName;
        public int Speed;
        public BomberSounds DropSound;
        public BomberSounds ExplosionSound;
        public float Gravity;
        public float BomberHSpeedRatio;
    }

    public class BomberParams : ExplosiveColliderParams
    {
        public string ImpactName;
        public float DropDeltaTime;
        public PlatformBaseDataTypes.IPositionUpdaterParams MyPositionUpdaterParams;
        public BaseDataTypes.ITextureUpdaterParams MyTextureUpdaterParams;

        /// <summary>
        /// Each bomber carries one nested bomb configuration, so every bomb it drops shares these
        /// settings.
        /// </summary>
        public BombParams MyBombParams;

        public float FuelPar;
        public float Fuel;
        public int FuelByImpulse;

        public int BombPar;
        public int NbBombs;
    }



    public enum BomberSounds
    {
        DropBomb_1,
        DropBomb_2,
        DropBomb_3,
        DropBomb_4,
        DropLaser,
        CrashStart,
        BombExplosion_1,
        BombExplosion_2,
        BombExplosion_3,
        BombExplosion_4,
        BombHostages,
        CutGas,
        F_allright,
        F_destroyed,
        F_excellent,
        F_good,
        F_great,
        F_groovy,
        F_nice,
        F_okay,
        F_perfect,
        F_spoton,
        F_thatsit,
        F_welldone,
        F_yes,
        MenuLockedLevelSelect
    }
}
