/*
 * Runs one mission's gameplay screen. The constructor builds the HUD once around the level and
 * player that Initialize loads, and Start must then be called before each run to reset the camera,
 * score and health and to spawn enemies from the level's objectives. Update is a state machine
 * over Selection: while playing it scrolls the camera, updates tiles, player and enemies, resolves
 * bullet and bomb hits, and gathers score and kills. A run ends by switching on the player's
 * autopilot, after which the win or lose screen takes over once the plane leaves a circle around
 * the camera. Draw renders world and HUD every frame and overlays the menu that matches the state.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

namespace Heavy_Payload
{
    /// <summary>
    /// builds and maintains the gameplay screen, including its decorations
    /// </summary>
    public class Play
    {
        /// <summary>
        /// constructor of Play
        /// </summary>
        /// <param name="aMission">what mission</param>
        /// <param name="aDifficulty">what difficulty</param>
        public Play(int aMission, int aDifficulty)
        {
            // The pause, lose and win screens are built once and reused for every run of this
            // screen.
            fGameMenu = new GameMenu();
            fGameLose = new GameLose();
            fGameWin = new GameWin();
            fMission = aMission;
            fDifficulty = aDifficulty;
            fHighScore = 0;
            fScore = 0;
            // The lists must exist before Initialize, which appends the tile rows to fTiles.
            fTiles = new List<Tile>();
            fEnemies = new List<Enemy>();
            fKills = new List<Enemy>();
            // Must run before the health ticks below, which are sized from fPlayer.HealthMax.
            // Since it is virtual, an override runs before a derived constructor's own body.
            Initialize();
            //score box
            fBox = new TextureSprite("Overlays/Box-Game-Score");
            fBox.Type = Sprite.Types.HUD;
            // The anchor sits 70 px left of the screen's centre and 7.5% down. With the origin at
            // the top centre, the box is centred on that x.
            Vector2 lPosition = new Vector2(0.5f * Engine.Resolution.X - 70, 0.075f * Engine.Resolution.Y);
            fBox.Position = lPosition;
            Vector2 lExtents = fBox.Extents();
            fBox.Origin = new Vector2(0.5f * lExtents.X, 0);
            fBox.Depth = 0.35f;
            //score text
            fScoreSprite = new FontSprite20(fScore.ToString());
            fScoreSprite.Type = Sprite.Types.HUD;
            fScoreSprite.Text = fScore.ToString();
            lExtents = fScoreSprite.ScaledExtents();
            // Adding back the 70 puts the score on the screen's centre line, half its height plus
            // 5 px below the box top.
            lPosition.X += 70;
            lPosition.Y += lExtents.Y / 2 + 5;
            fScoreSprite.Position = lPosition;
            fScoreSprite.Depth = 0.34f;
            fScoreSprite.Center();
            //health bar
            lPosition.Y += 0.5f * lExtents.Y;
            fHealthBar = new TextureSprite("Sprites/Healthbar");
            fHealthBar.Type = Sprite.Types.HUD;
            lExtents = fHealthBar.ScaledExtents();
            // Shifting left by half the bar's scaled width centres the bar under the score.
            lPosition.X -= 0.5f * lExtents.X;
            fHealthBar.Position = lPosition;
            fHealthBar.Depth = 0.34f;
            //health ticks
            lPosition.X += 3;
            lPosition.Y += 3;
            // There is one tick per 4 health points, and integer division drops the rest, so a
            // HealthMax of 10 gives 2 ticks.
            fHealthTicks = new Sprite[fPlayer.HealthMax / 4];
            for (int i = 0; i < fHealthTicks.Length; i++)
            {
                fHealthTicks[i] = new TextureSprite("Sprites/Pixel");
                fHealthTicks[i].Type = Sprite.Types.HUD;
                fHealthTicks[i].Color = new Color(0, 0.7529412f, 0);
                fHealthTicks[i].Position = lPosition;
                // Each tick is a single pixel stretched to 21 by 6. The 23 px step leaves a 2 px
                // gap between ticks.
                fHealthTicks[i].Scale = new Vector2(21, 6);
                fHealthTicks[i].Depth = 0.33f;
                lPosition.X += 23;
            }
            //high score text
            fHighScoreSprite = new FontSprite16(fHighScore.ToString());
            fHighScoreSprite.Type = Sprite.Types.HUD;
            fHighScoreSprite.Text = fHighScore.ToString();
            lExtents = fHighScoreSprite.ScaledExtents();
            // After the loop, X has advanced 23 px per tick, so this offset is measured from the
            // end of the tick row.
            lPosition.X -= 140;
            lPosition.Y += lExtents.Y / 2 + 25;
            fHighScoreSprite.Position = lPosition;
            fHighScoreSprite.Depth = 0.34f;
            fHighScoreSprite.Center();
            //decorations
            //clouds
            fClouds = new TextureSprite("Overlays/Clouds");
            fClouds.Type = Sprite.Types.HUD;
            fClouds.Position = new Vector2(0, 0);
            lExtents = fClouds.Extents();
            // Stretches the clouds to fill the screen: a 1280 px wide screen over a 640 px wide
            // texture gives an X scale of 2.
            fClouds.Scale = new Vector2(Engine.Resolution.X / lExtents.X, Engine.Resolution.Y / lExtents.Y);
            fClouds.Depth = 0.55f;
            //control
            fSelection = Selection.NONE;
        }
        /// <summary>
        /// initializes the sprites of the gameplay
        /// </summary>
        public virtual void Initialize()
        {
            //background
            fLevel = Level.Load("Arcade", fMission);
            fPlayer = new Player();
            //environment
            for (int iRow = 0; iRow < 16; iRow++)
            {
                fTiles.Add(new Tile(fMission, iRow));
            }
            // Missions 9 and up wrap through % 9 onto the same 1920 wide column as missions 0 to
            // 8. The y of 8100 is half the 16200 height.
            fBoundingPoint = new Vector2(1920 * (fMission % 9), 8100);
            fBoundingSize = new Vector2(1920, 16200);
        }
        /// <summary>
        /// starts the gameplay screen
        /// </summary>
        public virtual void Start()
        {
            //resolution
            float lX = Engine.Resolution.X;
            // lX and lY turn the level's objective coordinates, given in screen units, into world
            // positions.
            float lY = Engine.Resolution.Y;
            //mouse cursor
            Engine.InputManager.MouseSprite.Position = new Vector2(0.5f * Engine.Resolution.X, 0.5f 
                * Engine.Resolution.Y);
            //score
            HighScore = Engine.Settings.ArcadeHighScores[fMission];
            fHighScoreSprite.Text = HighScore.ToString();
            fHighScoreSprite.Center();
            fScore = 0;
            fScoreSprite.Text = fScore.ToString();
            fScoreSprite.Center();
            //player
            Engine.Camera.Position = new Vector2(1920 * (fMission % 9), 16200);
            Engine.Camera.Rotation = 0;
            fPlayer.Plane.Position = Engine.Camera.Position;
            fPlayer.Plane.Rotation = Engine.Camera.Rotation;
            fPlayer.Health = fPlayer.HealthMax;
            //enemies
            fEnemies.Clear();
            fKills.Clear();
            for (int iObjective = 0; iObjective < fLevel.Objectives.Length; iObjective++)
            {
                // An objective spawns only when the chosen difficulty is at least its own, so
                // difficulty 1 spawns the objectives whose Difficulty casts to 0 or 1.
                if (fDifficulty >= (int)fLevel.Objectives[iObjective].Difficulty)
                {
                    Enemy lEnemy;
                    switch (fLevel.Objectives[iObjective].Type)
                    {
                        case Objective.Types.Target:
                            // Under AdvancedPlay each enemy gets one less than the chosen
                            // difficulty, while the filter above still uses the full value.
                            lEnemy = new Target((this is AdvancedPlay) ? fDifficulty - 1 : fDifficulty,
                                fLevel.Mission % 9);
                            // Keeps the target's raw objective X, before screen scaling. If a
                            // level has several targets, the last one wins.
                            fTargetX = fLevel.Objectives[iObjective].Position.X;
                            break;
                        case Objective.Types.Bunker:
                            lEnemy = new Bunker((this is AdvancedPlay) ? fDifficulty - 1 : fDifficulty);
                            break;
                        case Objective.Types.Tank:
                            lEnemy = new Tank((this is AdvancedPlay) ? fDifficulty - 1 : fDifficulty);
                            break;
                        case Objective.Types.AntiAir:
                            lEnemy = new AntiAir((this is AdvancedPlay) ? fDifficulty - 1 : fDifficulty);
                            break;
                        case Objective.Types.Bf109:
                            lEnemy = new Bf109((this is AdvancedPlay) ? fDifficulty - 1 : fDifficulty);
                            break;
                        case Objective.Types.Bf110:
                            lEnemy = new Bf110((this is AdvancedPlay) ? fDifficulty - 1 : fDifficulty);
                            break;
                        case Objective.Types.Fw190:
                            lEnemy = new Fw190((this is AdvancedPlay) ? fDifficulty - 1 : fDifficulty);
                            break;
                        case Objective.Types.Ju88:
                            lEnemy = new Ju88((this is AdvancedPlay) ? fDifficulty - 1 : fDifficulty);
                            break;
                        case Objective.Types.Me163:
                            lEnemy = new Me163((this is AdvancedPlay) ? fDifficulty - 1 : fDifficulty);
                            break;
                        case Objective.Types.Me262:
                            lEnemy = new Me262((this is AdvancedPlay) ? fDifficulty - 1 : fDifficulty);
                            break;
                        // Any objective type not listed spawns as a Bunker.
                        default:
                            lEnemy = new Bunker((this is AdvancedPlay) ? fDifficulty - 1 : fDifficulty);
                            break;
                    }
                    lEnemy.Pattern = fLevel.Objectives[iObjective].Pattern;
                    // Advanced play and missions below 9 use the coordinates as given. Later
                    // arcade missions mirror them below.
                    if (this is AdvancedPlay || fMission < 9)
                    {
                        // For example, X 2.25 and Y 3 on a 1280 by 720 screen give (1.75 × 1280,
                        // 2.5 × 720) = (2240, 1800).
                        lEnemy.Sprite.Position = new Vector2(lX * (fLevel.Objectives[iObjective].Position.X - 0.5f),
                            lY * (fLevel.Objectives[iObjective].Position.Y - 0.5f));
                        // Rotation is stored in degrees, so 90 becomes π/2 radians.
                        lEnemy.Sprite.Rotation = MathHelper.Pi * (fLevel.Objectives[iObjective].Rotation / 180);
                    }
                    else
                    {
                        // Mirrors the fraction inside its whole cell and flips the row, so X 2.25
                        // becomes 2 + 1 − 0.25 − 0.5 = 2.25 screens instead of 1.75, and Y 3
                        // becomes 11.5 instead of 2.5.
                        lEnemy.Sprite.Position = new Vector2(lX * ((int)fLevel.Objectives[iObjective].Position.X + 1
                            - fLevel.Objectives[iObjective].Position.X % 1 - 0.5f),
                            lY * (15 - fLevel.Objectives[iObjective].Position.Y - 0.5f));
                        // On these mirrored missions only AntiAir has its rotation negated. Every
                        // other enemy keeps the stored angle.
                        if (lEnemy is AntiAir)
                        {
                            lEnemy.Sprite.Rotation = MathHelper.Pi * (-fLevel.Objectives[iObjective].Rotation / 180);
                        }
                        else
                        {
                            lEnemy.Sprite.Rotation = MathHelper.Pi * (fLevel.Objectives[iObjective].Rotation / 180);
                        }
                    }
                    fEnemies.Add(lEnemy);
                }
            }
            // FIRST starts play, and fSuccess is cleared so only a target kill in this run can set
            // it.
            fSelection = Selection.FIRST;
            fSuccess = false;
        }
        /// <summary>
        /// updates the screen, animations, controls, and handles collisions
        /// </summary>
        /// <param name="aGameTime">time</param>
        /// <returns>what option was chosen in game menu, losing, or wining</returns>
        public virtual Selection Update(GameTime aGameTime)
        {
            // Half the screen diagonal: 1280 by 720 gives about 1468.6, so lSpare is about 734.3.
            // It is used below as the radius for the end-of-run check.
            float lSpare = 0.5f * Engine.Resolution.Length();
            switch (fSelection)
            {
                case Selection.FIRST:
                    // Pausing only changes the state. The rest of this frame's playing logic still
                    // runs before the menu takes over next call.
                    if (Engine.InputManager[InputManager.Inputs.Key_Esc].Clicked == true ||
                        Engine.InputManager[InputManager.Inputs.Pad_Start].Clicked == true ||
                        Guide.IsVisible == true)
                    {
                        Engine.InputManager.MouseSprite.Visible = true;
                        fSelection = Selection.PAUSED;
                    }
                    if (fPlayer.AutoPilot == false)
                    {
                        // The camera scrolls 1 unit toward smaller y per update, and it stops once
                        // autopilot is on.
                        Engine.Camera.Position = new Vector2(Engine.Camera.Position.X, Engine.Camera.Position.Y - 1);
                    }
                    //environment
                    for (int i = 0; i < fTiles.Count; i++)
                    {
                        fTiles[i].Update(aGameTime);
                    }
                    //player
                    fPlayer.Update(aGameTime);
                    //other planes
                    for (int iEnemy = fEnemies.Count - 1; iEnemy >= 0; iEnemy--)
                    {
                        Enemy lEnemy = fEnemies[iEnemy];
                        lEnemy.Update(aGameTime, fPlayer.Plane);
                        // Dead or hidden enemies are not tested for hits, but their bullets below
                        // still are.
                        if (lEnemy.Health > 0 && lEnemy.Sprite.Visible == true)
                        {
                            // Air enemies can only be hit by bullets, and ground enemies only by
                            // bombs.
                            if (lEnemy.Ground == false)
                            {
                                // The first bullet that hits is removed and the loop breaks, so
                                // each enemy takes at most one player bullet per frame. A hit
                                // consumes the bullet even when it is not lethal.
                                for (int iBullet = fPlayer.Bullets.Count - 1; iBullet >= 0; iBullet--)
                                {
                                    Projectile lBullet = fPlayer.Bullets[iBullet];
                                    if (lEnemy.Hit(lBullet) == true)
                                    {
                                        if (lEnemy.Health <= 0)
                                        {
                                            // Score and high score rise together only when a hit
                                            // takes the enemy's health to zero or below.
                                            fScore += lEnemy.Points;
                                            if (fScore > HighScore)
                                            {
                                                HighScore = fScore;
                                            }
                                            // Killed enemies are collected for the win or lose
                                            // screen.
                                            fKills.Add(lEnemy);
                                            if (lEnemy is Target)
                                            {
                                                // Destroying the target ends the run as a success by
                                                // handing the plane to autopilot.
                                                fPlayer.AutoPilot = true;
                                                fSuccess = true;
                                            }
                                        }
                                        fPlayer.Bullets.RemoveAt(iBullet);
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                for (int iBomb = fPlayer.Bombs.Count - 1; iBomb >= 0; iBomb--)
                                {
                                    Bomb lBomb = fPlayer.Bombs[iBomb];
                                    // A bomb counts only while its Timer is between 15 and 45
                                    // inclusive. Bombs are not removed, so one bomb can damage
                                    // several ground enemies.
                                    if (lBomb.Timer >= 15 && lBomb.Timer <= 45)
                                    {
                                        if (lEnemy.Hit(lBomb) == true && lEnemy.Health <= 0)
                                        {
                                            fScore += lEnemy.Points;
                                            if (fScore > HighScore)
                                            {
                                                HighScore = fScore;
                                            }
                                            fKills.Add(lEnemy);
                                            if (lEnemy is Target)
                                            {
                                                fPlayer.AutoPilot = true;
                                                fSuccess = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Enemy bullets are checked against the player even after the enemy dies,
                        // so shots already fired stay dangerous. At most one hits per enemy per
                        // frame.
                        for (int iBullet = lEnemy.Bullets.Count - 1; iBullet >= 0; iBullet--)
                        {
                            Projectile lBullet = lEnemy.Bullets[iBullet];
                            if (fPlayer.Hit(lBullet) == true)
                            {
                                lEnemy.Bullets.RemoveAt(iBullet);
                                break;
                            }
                        }
                        // An enemy is dropped only once it is dead, no longer visible and has no
                        // bullets left, so its last shots finish their flight.
                        if (lEnemy.Health <= 0 && lEnemy.Sprite.Visible == false &&
                            lEnemy.Bullets.Count == 0)
                        {
                            fEnemies.RemoveAt(iEnemy);
                        }
                    }
                    //clouds
                    fClouds.Update(aGameTime);
                    //texts
                    fHighScoreSprite.Text = HighScore.ToString();
                    fHighScoreSprite.Center();
                    fScoreSprite.Text = fScore.ToString();
                    fScoreSprite.Center();
                    //health bar
                    for (int i = 0; i < fHealthTicks.Length; i++)
                    {
                        // The visible tick count is Health divided by 4 rounded up. Health 5 gives
                        // (5 + 3) / 4 = 2 ticks, and any health of 0 or below gives none.
                        fHealthTicks[i].Visible = (fPlayer.Health + 3) / 4 > i;
                    }
                    //gameend
                    if (fPlayer.AutoPilot == false)
                    {
                        if (fPlayer.Health <= 0)
                        {
                            fPlayer.AutoPilot = true;
                        }
                        else if (Sprite.BoxToSphereIntersect(fBoundingPoint, fBoundingSize, 
                            Engine.Camera.Position, 0) == false)
                        {
                            // Leaving the mission's bounding box also ends the run. fSuccess stays
                            // false, so this leads to the lose screen.
                            fPlayer.AutoPilot = true;
                        }
                    }
                    else
                    {
                        // With autopilot on and the camera stopped, the end screen waits until the
                        // plane leaves the circle of radius lSpare around the camera.
                        if (fPlayer.Plane.Intersect(Engine.Camera.Position, lSpare) == false)
                        {
                            // Only a target kill sets fSuccess. Running out of health or leaving
                            // the bounds ends on the lose screen.
                            if (fSuccess)
                            {
                                Engine.InputManager.MouseSprite.Visible = true;
                                fGameWin.Start(fKills);
                                fSelection = Selection.WIN;
                            }
                            else
                            {
                                Engine.InputManager.MouseSprite.Visible = true;
                                fGameLose.Start(fKills);
                                fSelection = Selection.LOSE;
                            }
                        }
                    }
                    break;
                case Selection.PAUSED:
                    // Menu option 0 resumes and 1 quits. Any other value keeps the game paused.
                    int lOption = fGameMenu.Update(aGameTime);
                    switch (lOption)
                    {
                        case 0:
                            //resume game
                            Engine.InputManager.MouseSprite.Visible = false;
                            fSelection = Selection.FIRST;
                            break;
                        case 1:
                            //return to main menu
                            fSelection = Selection.QUIT;
                            break;
                        default:
                            break;
                    }
                    break;
                case Selection.LOSE:
                    int lOption2 = fGameLose.Update(aGameTime);
                    switch (lOption2)
                    {
                        // Replay and Quit on the lose screen map to REPLAY and QUIT.
                        case (int)GameLose.Selections.Replay:
                            //replay mission
                            fSelection = Selection.REPLAY;
                            Engine.InputManager.MouseSprite.Visible = false;
                            break;
                        case (int)GameLose.Selections.Quit:
                            //return to main menu
                            fSelection = Selection.QUIT;
                            break;
                        default:
                            break;
                    }
                    break;
                case Selection.WIN:
                    int lOption3 = fGameWin.Update(aGameTime);
                    switch (lOption3)
                    {
                        // Quitting from the win screen yields QUIT2 rather than QUIT, so the
                        // caller can tell the two exits apart.
                        case (int)GameWin.Selections.Continue:
                            fSelection = Selection.CONTINUE;
                            Engine.InputManager.MouseSprite.Visible = false;
                            break;
                        case (int)GameWin.Selections.Quit:
                            fSelection = Selection.QUIT2;
                            break;
                        default:
                            break;
                    }
                    break;
                // NONE and the four exit states land here unchanged, so they are returned on every
                // call until Start sets FIRST again.
                default:
                    break;
            }
            // The returned state is how the caller learns a menu choice or the end of a run.
            return fSelection;
            //return a choice of the game menu, loser, winner
        }
        /// <summary>
        /// draws the game menu, graphics, and decorations
        /// </summary>
        /// <param name="aGameTime">time</param>
        public virtual void Draw(GameTime aGameTime)
        {
            //in game
            fPlayer.Draw(aGameTime);
            fBox.Draw(aGameTime);
            fHighScoreSprite.Draw(aGameTime);
            fScoreSprite.Draw(aGameTime);
            fHealthBar.Draw(aGameTime);
            for (int i = 0; i < fHealthTicks.Length; i++)
            {
                fHealthTicks[i].Draw(aGameTime);
            }
            for (int i = 0; i < fTiles.Count; i++)
            {
                fTiles[i].Draw(aGameTime);
            }
            for (int i = 0; i < fEnemies.Count; i++)
            {
                fEnemies[i].Draw(aGameTime);
            }
            fClouds.Draw(aGameTime);
            // Only the paused, lose and win states add an overlay on top of the game.
            switch (fSelection)
            {
                 case Selection.PAUSED:
                    //draw pause menu
                    fGameMenu.Draw(aGameTime);
                    break;
                case Selection.LOSE:
                    //draw screen with objective resaults and options
                    fGameLose.Draw(aGameTime);
                    break;
                case Selection.WIN:
                    //draw winning screen
                    fGameWin.Draw(aGameTime);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// manages high score consts
        /// </summary>
        public int HighScore
        {
            get
            {
                return fHighScore;
            }
            set
            {
                fHighScore = value;
            }
        }

        /// <summary>
        /// FIRST and PLAYING share 0, and LAST is another name for CONTINUE at 7.
        /// </summary>
        public enum Selection
        {
                NONE = -1,
                FIRST = 0, PLAYING = 0, 
                PAUSED = 1,
                LOSE = 2,
                WIN = 3,
                QUIT = 4, QUIT2 = 5, REPLAY = 6, CONTINUE = 7, LAST = 7,
        }

        protected GameMenu fGameMenu;
        protected GameLose fGameLose;
        protected GameWin fGameWin;
        protected int fMission;
        protected int fDifficulty;
        protected Level fLevel;
        protected Player fPlayer;
        protected Sprite fBox;
        protected int fHighScore;
        protected FontSprite fHighScoreSprite;
        protected int fScore;
        protected FontSprite fScoreSprite;
        protected Sprite fHealthBar;
        protected Sprite[] fHealthTicks;
        protected List<Tile> fTiles;
        protected List<Enemy> fEnemies;
        /// <summary>
        /// Enemies killed in the current run, handed to the win or lose screen.
        /// </summary>
        protected List<Enemy> fKills;
        protected Selection fSelection;
        /// <summary>
        /// Set only when a Target is destroyed, and read once the plane has left the camera circle.
        /// </summary>
        protected bool fSuccess;
        /// <summary>
        /// The last Target's unscaled objective X, recorded by Start.
        /// </summary>
        protected float fTargetX;
        /// <summary>
        /// The box given to Sprite.BoxToSphereIntersect with the camera position. Leaving it while
        /// in control ends the run.
        /// </summary>
        protected Vector2 fBoundingPoint;
        protected Vector2 fBoundingSize;
        protected Sprite fClouds;
    }
}
