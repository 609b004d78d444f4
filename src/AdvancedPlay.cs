/*
 * Sets up an advanced-mode mission. Initialize loads the level for the mission, creates the
 * player, builds a grid of tiles and fixes the play-area bounds. Start first runs the base start,
 * then loads the stored high score for the mission and places the camera and plane together at the
 * starting point.
 */
using System;

using Microsoft.Xna.Framework;

namespace Heavy_Payload
{
    public class AdvancedPlay : Play
    {
        public AdvancedPlay(int aMission, int aDifficulty)
            : base(aMission,aDifficulty)
        {
        }

        public override void Initialize()
        {            
            fLevel = Level.Load("Advanced", fMission);

            fPlayer = new AdvancedPlayer();
            
            // The outer loop runs rows i 0 to 15 and the inner loop runs columns j 0 to 8, so 144
            // tiles are added, each given its column first.
            for (int i = 0; i <16; i++)
            {
                for (int j = 0; j < 9; j++)
                {
                    fTiles.Add(new Tile(j, i));
                }
            }

            // Both values are in 1920 by 1080 tile units: 7680 is 4 tile widths and 8100 is 7.5
            // tile heights. 17280 equals 9 widths of 1920 and also 16 heights of 1080, so the
            // square matches the tile grid on both axes.
            fBoundingPoint = new Vector2(7680.0f,8100.0f);
            fBoundingSize = new Vector2(17280.0f,17280.0f);
        }

        public override void Start()
        {
            base.Start();

            // High scores are indexed by mission number, so the settings array needs an entry for
            // every mission.
            HighScore = Engine.Settings.AdvancedHighScores[fMission];
            fHighScoreSprite.Text = HighScore.ToString();
            fHighScoreSprite.Center();
            // X is (8.5 - fTargetX) tile widths, so fTargetX 4.5 gives 4 * 1920 = 7680. Missions
            // below 9 start 15 tile heights down (16200) with rotation 0; later missions start at
            // Y 0, turned by pi.
            Engine.Camera.Position = new Vector2((8.5f - fTargetX) * 1920.0f, (fMission < 9 ? 15.0f : 0) * 1080.0f);
            Engine.Camera.Rotation = fMission < 9 ? 0.0f : (float)Math.PI;

            // The plane copies the camera's position and rotation so that both start aligned.
            fPlayer.Plane.Position = Engine.Camera.Position;
            fPlayer.Plane.Rotation = Engine.Camera.Rotation;
        }
    }
}
