using Microsoft.Xna.Framework;

namespace Heavy_Payload
{
    /// <summary>
    /// The player of an Advanced mission: the camera follows the plane over the whole map.
    /// </summary>
    public class AdvancedPlayer : Player
    {
        public override void Update(GameTime aGameTime)
        {
            base.Update(aGameTime);

            // On autopilot the camera stays, so the plane flies out of view and the mission ends.
            if (!AutoPilot)
            {
                Engine.Camera.Position = Plane.Position;
            }
        }
    }
}
