/*
 * Holds the state shared by all drawn objects, moves them frame by frame and maps them to the
 * screen before a subclass paints them. Update adds RotationalVelocity to Rotation, then moves
 * Position by Velocity turned to the new heading, one step per call whatever the elapsed time.
 * Draw skips hidden sprites, scales HUD sprites by Engine.Scale and takes GAME sprites through the
 * camera, then calls the abstract Draw with screen values. The overlap tests rely on the sizes
 * each subclass reports.
 */
using System;
using Microsoft.Xna.Framework;

namespace Heavy_Payload
{
    /// <summary>
    /// Base of everything drawn. A HUD sprite is placed in Engine.Resolution units; a GAME sprite
    /// is in world units, seen through Engine.Camera. Rotation runs clockwise from straight up, so
    /// a Velocity of (0, -v) moves a sprite forward.
    /// </summary>
    public abstract class Sprite
    {
        public enum Types
        {
            GAME,
            HUD
        }

        public enum Collisions
        {
            Box,
            Sphere
        }

        protected Types fType;
        protected Vector2 fPosition;
        protected Vector2 fOrigin;
        protected Vector2 fScale;
        protected float fRotation;
        protected Color fColor;
        protected float fDepth;
        protected bool fVisible;
        protected bool fShadow;
        protected Vector2 fShadowOffset;
        protected Vector2 fVelocity;
        protected float fRotationalVelocity;
        protected Collisions fCollision;
        protected Vector2 fCollisionScale;

        public Sprite()
        {
            Type = Types.GAME;
            Position = Vector2.Zero;
            Origin = Vector2.Zero;
            Scale = Vector2.One;
            Rotation = 0.0f;
            Color = Color.White;
            Depth = 0.5f;
            Visible = true;
            Shadow = false;
            // FontSprite adds this offset after Engine.Scale has been applied, so there it is a
            // shift in screen pixels.
            ShadowOffset = new Vector2(8, 8);
            Velocity = Vector2.Zero;
            RotationalVelocity = 0.0f;
            Collision = Collisions.Box;
            CollisionScale = Vector2.One;
        }

        /// <summary>
        /// Turns aVector by aRotation, clockwise on screen.
        /// </summary>
        protected static Vector2 Turn(Vector2 aVector, float aRotation)
        {
            float lCos = (float)Math.Cos(aRotation);
            float lSin = (float)Math.Sin(aRotation);
            // This is the standard rotation with Y pointing down, so a positive angle turns
            // clockwise: Turn((0, -1), π/2) gives (1, 0), turning up into right.
            return new Vector2(aVector.X * lCos - aVector.Y * lSin, aVector.X * lSin + aVector.Y * lCos);
        }

        public void Center()
        {
            // Origin is in unscaled units, measured before Scale applies, which is why
            // Intersect(Vector2) multiplies it by Scale.
            Origin = 0.5f * Extents();
        }

        public virtual void Update(GameTime aGameTime)
        {
            Rotation += RotationalVelocity;
            // Velocity is in the sprite's own frame. With Rotation π/2, a Velocity of (0, -3)
            // moves Position by (3, 0), to the right, on each call.
            Position += Turn(Velocity, Rotation);
        }

        /// <summary>
        /// Moves as Update does, then keeps Position inside aBounds.
        /// </summary>
        public void Update(GameTime aGameTime, Rectangle aBounds)
        {
            Update(aGameTime);
            // Clamping comes after the move, and the right and bottom edges, X + Width and Y +
            // Height, are included.
            Position = new Vector2(MathHelper.Clamp(Position.X, aBounds.X, aBounds.X + aBounds.Width), MathHelper.Clamp(Position.Y, aBounds.Y, aBounds.Y + aBounds.Height));
        }

        public void Draw(GameTime aGameTime)
        {
            if (!Visible)
            {
                return;
            }

            if (Type == Types.HUD)
            {
                Draw(Position * Engine.Scale, Rotation, Scale * Engine.Scale);
            }
            else
            {
                // Example: with the camera at (100, 100) and rotation 0, a sprite at (110, 100)
                // and Engine.Scale 2, the sprite lands 20 pixels right of Camera.Offset, which is
                // where the camera position appears on screen.
                Vector2 lPosition = Engine.Camera.Offset + Turn(Position - Engine.Camera.Position, -Engine.Camera.Rotation) * Engine.Scale;
                // Subtracting the camera's rotation keeps the sprite's heading consistent with the
                // world turned by -Camera.Rotation above.
                Draw(lPosition, Rotation - Engine.Camera.Rotation, Scale * Engine.Scale);
            }
        }

        protected abstract void Draw(Vector2 aPosition, float aRotation, Vector2 aScale);

        /// <summary>
        /// Subclasses report the unscaled size here. In FontSprite, ScaledExtents multiplies it by
        /// Scale and CollisionExtents multiplies that by CollisionScale.
        /// </summary>
        public abstract Vector2 Extents();

        public abstract Vector2 ScaledExtents();

        public abstract Vector2 CollisionExtents();

        /// <summary>
        /// Sphere against sphere, each radius half the length of CollisionExtents.
        /// </summary>
        public bool Intersect(Sprite aSprite)
        {
            // Touching counts as intersecting. Example: collision extents of (30, 40) give a
            // radius of 25, so two such sprites intersect up to 50 apart.
            return Intersect(aSprite.Position, 0.5f * aSprite.CollisionExtents().Length());
        }

        public bool Intersect(Vector2 aCenter, float aRadius)
        {
            return (Position - aCenter).Length() <= 0.5f * CollisionExtents().Length() + aRadius;
        }

        /// <summary>
        /// Whether aPoint lies in the sprite's scaled rectangle.
        /// </summary>
        public bool Intersect(Vector2 aPoint)
        {
            // Rotation is not applied, so the point is tested against the upright rectangle placed
            // by Origin and Scale.
            Vector2 lTopLeft = Position - Origin * Scale;
            Vector2 lExtents = ScaledExtents();
            return aPoint.X >= lTopLeft.X && aPoint.X <= lTopLeft.X + lExtents.X && aPoint.Y >= lTopLeft.Y && aPoint.Y <= lTopLeft.Y + lExtents.Y;
        }

        /// <summary>
        /// Whether the box of full size aBoxSize centred on aBoxCenter touches the circle, edges
        /// included.
        /// </summary>
        public static bool BoxToSphereIntersect(Vector2 aBoxCenter, Vector2 aBoxSize, Vector2 aCenter, float aRadius)
        {
            Vector2 lHalf = 0.5f * aBoxSize;
            // Clamping the circle's centre into the box gives the box point nearest to it.
            // Example: a box at (0, 0) of size (10, 10) and a circle at (8, 0) with radius 3 give
            // the nearest point (5, 0) at distance 3, so the result is true.
            Vector2 lNearest = new Vector2(MathHelper.Clamp(aCenter.X, aBoxCenter.X - lHalf.X, aBoxCenter.X + lHalf.X), MathHelper.Clamp(aCenter.Y, aBoxCenter.Y - lHalf.Y, aBoxCenter.Y + lHalf.Y));
            return (aCenter - lNearest).Length() <= aRadius;
        }

        public Types Type { get { return fType; } set { fType = value; } }
        public Vector2 Position { get { return fPosition; } set { fPosition = value; } }
        public Vector2 Origin { get { return fOrigin; } set { fOrigin = value; } }
        public Vector2 Scale { get { return fScale; } set { fScale = value; } }
        public float Rotation { get { return fRotation; } set { fRotation = value; } }
        public Color Color { get { return fColor; } set { fColor = value; } }
        public float Depth { get { return fDepth; } set { fDepth = value; } }
        public bool Visible { get { return fVisible; } set { fVisible = value; } }
        public bool Shadow { get { return fShadow; } set { fShadow = value; } }
        public Vector2 ShadowOffset { get { return fShadowOffset; } set { fShadowOffset = value; } }
        public Vector2 Velocity { get { return fVelocity; } set { fVelocity = value; } }
        public float RotationalVelocity { get { return fRotationalVelocity; } set { fRotationalVelocity = value; } }
        public Collisions Collision { get { return fCollision; } set { fCollision = value; } }
        public Vector2 CollisionScale { get { return fCollisionScale; } set { fCollisionScale = value; } }
    }
}
