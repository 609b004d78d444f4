/*
 * A plain holder for a view offset, position and rotation. All three start at zero, and the
 * accessors store and return values with no checks or side effects. Any transform math therefore
 * lives in the code that reads them.
 */
using Microsoft.Xna.Framework;

namespace Heavy_Payload
{
    class Camera
    {
        // Data members
        private Vector2 fOffset;
        private Vector2 fPosition;
        /// <summary>
        /// The setter does no unit or range check; whatever value is set is returned unchanged.
        /// </summary>
        private float fRotation;

        public Camera()
        {
            Offset = Vector2.Zero;
            Position = Vector2.Zero;
            Rotation = 0;
        }

        /*************************/
        /* BEGIN: Data Accessors */
        /*************************/

        public Vector2 Offset
        {
            get
            {
                return fOffset;
            }

            set
            {
                fOffset = value;
            }
        }

        public Vector2 Position
        {
            get
            {
                return fPosition;
            }

            set
            {
                fPosition = value;
            }
        }

        public float Rotation
        {
            get
            {
                return fRotation;
            }

            set
            {
                fRotation = value;
            }
        }

        /***********************/
        /* END: Data Accessors */
        /***********************/
    }
}
