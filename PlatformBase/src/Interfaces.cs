using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PlatformBase;

namespace Base
{
    /// <summary>
    /// Something updated once per frame; the result tells whether anything happened.
    /// </summary>
    public interface IUpdatable
    {
        bool Update(GameTime gameTime);
    }

    /// <summary>
    /// Receives the gameplay buttons for a collider.
    /// </summary>
    public interface IInputHandler
    {
        void HandleAPressed(Collider a_collider, CollisionStruct collisionStruct);
        void HandleAPressed(Collider a_collider, CollisionStruct collisionStruct, float a_value);
        void HandleBPressed(Collider a_collider, CollisionStruct collisionStruct);
        bool OnlyResolveAButtonIfHasBeenReleased();
    }

    /// <summary>
    /// Tells over time whether something is shown.
    /// </summary>
    public interface IVisibilityUpdater
    {
        bool GetVisibility();
        void SetVisibility(bool a_visible);
        bool Update(GameTime gameTime);
    }

    /// <summary>
    /// Tests a collidable against the current collider; Update returns true on contact and the
    /// collision struct then tells how.
    /// </summary>
    public interface ICollisionUpdater
    {
        Collider CurrentCollider { get; set; }
        CollisionStruct GetCollisionStruct();
        void GrabCollisionStruct(out CollisionStruct a_collisionStruct);
        void SetCollisionStruct(CollisionStruct a_collisionStruct);
        bool Update(GameTime gameTime);
    }

    /// <summary>
    /// Chooses the texture a drawable shows.
    /// </summary>
    public interface ITextureUpdater
    {
        Texture2D CurrentTex { get; }
        bool Update(GameTime gameTime);
    }

    /// <summary>
    /// Moves a position over time. The repulse calls push it one pixel away from a contact on
    /// that side.
    /// </summary>
    public interface IPositionUpdater
    {
        bool Update(GameTime gameTime);
        Vector2 GetPosition();
        void UpRepulse();
        void DownRepulse(bool a_notAnchor);
        void LeftRepulse();
        void RightRepulse();
    }
}
