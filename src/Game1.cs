/////////////////////////////////////////////////////////////////////////////////
//
//				GAME1 CLASS
//
//	Trojan Goo Space Invaders Game
//	Main Game Loop Class
//
///////////////////////////////////////////////////////////////////////////////// 
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace StickyGame
{
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        #region Constants
        /// <summary>
        /// Pool sizes for ring buffers; when a counter wraps, the oldest object is reused even if
        /// it is still on screen.
        /// </summary>
        private const	int MAX_GOO = 200;			// total goo splats available on the map
        private const	int	MAX_INVADERS = 250;		// total invaders throughout the game
        private const	int MAX_SPLATS = 3;			// total amount of goo splat effect on embassy
        /// <summary>
        /// Milliseconds between spawns, shortened by LEVEL_SPAWN_MODIFIER per level: level 1 gives
        /// 3200, level 10 gives 2300. At level 33 and beyond the interval is zero or less, so an
        /// invader spawns every update.
        /// </summary>
        private const	int SPAWN_INTERVAL = 3300;	// rate that the invaders attack
        private const	float INVADER_GOOP_SLOWDOWN = .0008f; // rate that goo splats hinders progress of martians by 
        private const	int LEVEL_TIMER = 20000;		// duration of levels in milliseconds
        private const	int LEVEL_SPAWN_MODIFIER = 100;	// decrease in martian spawn intervals per level
        private const	float PROJECTILE_SPEED = 0.3f;	// the speed that the goo splats move
        #endregion

        #region Variables
        // XNA specific object variables
        GraphicsDeviceManager graphics;
        ContentManager content;
        SpriteBatch mSpriteBatch;
        KeyboardState mKeyboardState;
        KeyboardState mOldKeyboardState;
        MouseState mMouseState;
        MouseState mOldMouseState;
        SpriteFont mFont;
        SpriteFont mFontHeader;
        SpriteFont mFontTitle;
        Texture2D mBackground;
        Texture2D mBackgroundMenu;
        Texture2D mInstructions;
        
        // Game specific object variables
        private Cursor mCursor;
        private Audio mAudio;
        private Cue mMusicCue;
        private Turret mTurret;
        private Projectile mProjectile;

        private StickyGoo[] mGoo = new StickyGoo[MAX_GOO];
        private int mGooCounter = 0;

        private Invader[] mInvader = new Invader[MAX_INVADERS];
        private int mInvaderCounter = 0;
        private long mLastSpawnTime = 0;

        private Splat[] mSplat = new Splat[MAX_SPLATS];
        private int mSplatCounter = 0;

        private Boolean mLevelReset = true;
        private int mLevelStartTime = 0;
        private int mLevel = 1;

        private int mEmbassyHealth = 100;
        private int mScore = 0;
        private int mNumOfInvaders = 0;
        private int mNumOfGoos = 0;

        private Random rand = new Random();
        private Boolean isGameOver = false;
        private Boolean isGameStarting = true;
        private Boolean isMusicOn = true;
        private Boolean isSoundOn = true;
        private Boolean hasMusicStarted = false;

        private string mText = "";
        private string mGameOverText = "";
        private string mGameOverStats = "";
        private string mGameTitle = "";
        #endregion

        
        #region Main Game Loop Methods

        #region Constructor
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            content = new ContentManager(Services);  

            // Set the window title
            Window.Title = "Goo Defender";
        }
        #endregion

        #region Initialize Method
        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load content.
        /// </summary>
        protected override void Initialize()
        {
            // Set the window size
            graphics.PreferredBackBufferWidth = 800;
            graphics.PreferredBackBufferHeight = 600;

            graphics.IsFullScreen = false;
            graphics.ApplyChanges();

            IsMouseVisible = false;
            mText = "";

            mSpriteBatch = new SpriteBatch(graphics.GraphicsDevice);
            mKeyboardState = new KeyboardState();
            mOldKeyboardState = new KeyboardState();
            mMouseState = new MouseState();
            mOldMouseState = new MouseState();
            mBackground = content.Load<Texture2D>("./Images/StickyGameBG");
            mInstructions = content.Load<Texture2D>("./Images/StickyInstructions");
            mBackgroundMenu = content.Load<Texture2D>("./Images/StickyGameMenu");
            mAudio = new Audio();
            // The music cue is kept so that M can stop it later; it is not played until the music
            // check further down.
            mMusicCue = mAudio.mSoundBank.GetCue("StickyGameMusic");
            mCursor = new Cursor(graphics.GraphicsDevice, content);
            mTurret = new Turret(graphics.GraphicsDevice, content);
            mProjectile = new Projectile(graphics.GraphicsDevice, content);

            for (int i = 0; i < MAX_GOO; i++)
            {
                mGoo[i] = new StickyGoo(graphics.GraphicsDevice, content);
            }

            for (int i = 0; i < MAX_INVADERS; i++)
            {
                mInvader[i] = new Invader(graphics.GraphicsDevice, content);
            }

            for (int i = 0; i < MAX_SPLATS; i++)
            {
                mSplat[i] = new Splat(graphics.GraphicsDevice, content);
            }

            base.Initialize();
        }
        #endregion

        #region LoadContent Method
        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Load Fonts
            mFont = content.Load<SpriteFont>("./Fonts/StickyFont");
            mFontHeader = content.Load<SpriteFont>("./Fonts/HeaderFont");
            mFontTitle = content.Load<SpriteFont>("./Fonts/TitleFont");
        }
        #endregion

        #region UnloadContent Method
        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
            content.Unload();
        }
        #endregion

        #region Update Method
        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {			
            // Last frame's states are kept so KeyPressed and LeftMouseClicked fire once per press,
            // not on every frame the key is held.
            mOldKeyboardState = mKeyboardState;
            mKeyboardState = Keyboard.GetState();
            mOldMouseState = mMouseState;
            mMouseState = Mouse.GetState();

            // Allows the game to exit
            if (mKeyboardState.IsKeyDown(Keys.Escape))
                this.Exit();

            if (KeyPressed(mKeyboardState, mOldKeyboardState, Keys.F)) // Toggle between Full Screen and Windowed mode resolution
            {
                graphics.ToggleFullScreen();

            }

            if (KeyPressed(mKeyboardState, mOldKeyboardState, Keys.M)) // Turn on/off Game Music
            {
                if (isMusicOn)
                {
                    isMusicOn = false;
                    // Sets hasMusicStarted so the start check below does not try to play again
                    // while music is off.
                    mMusicCue.Stop(AudioStopOptions.AsAuthored);
                    hasMusicStarted = true;
                }
                else if (isMusicOn == false)
                {
                    isMusicOn = true;
                    // Clearing the flag lets the check below start the music on this same update.
                    hasMusicStarted = false;
                    mMusicCue = mAudio.mSoundBank.GetCue("StickyGameMusic");
                }
            }

            if (KeyPressed(mKeyboardState, mOldKeyboardState, Keys.S)) // Turn on/off Game Sounds
            {
                isSoundOn = !isSoundOn;
            }

            mAudio.Update();

            if (isMusicOn == true && hasMusicStarted == false)
            {
                // A cue that has been stopped does not play again, so M takes a new one to turn the
                // music back on.
                if (!mMusicCue.IsStopped && !mMusicCue.IsStopping)
                    mMusicCue.Play();

                hasMusicStarted = true;
            }

            mCursor.Update(mMouseState);

            if (isGameStarting)
            {
                // Display Game Introduction Scene
                mGameTitle = "Goo Defender";
                // Space is read as held, not as pressed, so one held press can also be seen by the
                // game-over check on a later frame.
                if (mKeyboardState.IsKeyDown(Keys.Space)) // Turn off Game Introduction
                {
                    isGameStarting = false;
                }
            }
            else if (isGameOver)
            {
                // Display Game Over scene
                mGameOverText = "The Martians invaded Earth's colony, \nsetting the planet back by decades....";
                mGameOverStats = "        You made it to Level " + mLevel +
                    "\n       Your final score was " + mScore +
                    "\nYou shot at " + mNumOfInvaders + " invaders with " + mNumOfGoos + " goo shots.\n\n\n\n      Press Spacebar to Continue.....";
                if (mKeyboardState.IsKeyDown(Keys.Space))
                {
                    // Play game again
                    isGameOver = false;
                    // Level and stats are reset here, and mLevelReset makes the next update rebase
                    // both timers on the current time.
                    ResetObjects();
                    mLevelReset = true;
                }
            }
            else
            {

                if (mLevelReset)
                {
                    // Milliseconds since start, built from whole minutes, Seconds and Milliseconds.
                    mLastSpawnTime = ((int)gameTime.TotalGameTime.TotalMinutes * 60 * 1000) + (gameTime.TotalGameTime.Seconds * 1000) + (gameTime.TotalGameTime.Milliseconds);
                    mLevelStartTime = ((int)gameTime.TotalGameTime.TotalMinutes * 60 * 1000) + (gameTime.TotalGameTime.Seconds * 1000) + (gameTime.TotalGameTime.Milliseconds);
                    mLevelReset = false;
                }

                // Each level lasts LEVEL_TIMER ms; setting mLevelReset restarts both timers from
                // now on the next update.
                if ((((int)gameTime.TotalGameTime.TotalMinutes * 60 * 1000) + (gameTime.TotalGameTime.Seconds * 1000) + (gameTime.TotalGameTime.Milliseconds)) - mLevelStartTime >= LEVEL_TIMER)
                {
                    // Next level
                    mLevel++;
                    mLevelReset = true;			
                }

                // Aims at the cursor's visual centre, 29 pixels in, nudged up 5.
                mTurret.Update(new Vector2(mCursor.Properties.X + mCursor.Properties.Width / 2, mCursor.Properties.Y + mCursor.Properties.Height / 2 - 5));

                //Toggle between Trojan Goo launching and Trojan Goo splatting when mouse is clicked
                if (LeftMouseClicked(mMouseState, mOldMouseState))
                {
                    // A click alternates between launching the projectile and bursting it into a
                    // goo patch where it is at that moment.
                    if (mProjectile.FiringMode)
                    {
                        mProjectile.Fire(mTurret.Properties.X, mTurret.Properties.Y, mTurret.RotationAngle, PROJECTILE_SPEED);
                        mProjectile.FiringMode = false;
                        mCursor.ChangeFiringMode(mProjectile.FiringMode);
                        mNumOfGoos++;
                        if (isSoundOn)
                        {
                            mAudio.Play("GooFire");
                        }
                    }
                    else
                    {
                        // The goo lands wherever the projectile has flown, even if it has left the
                        // screen; the level is passed on to the goo.
                        mGoo[mGooCounter].Fire((int)mProjectile.Properties.fX, (int)mProjectile.Properties.fY, mLevel);
                        mGooCounter++;
                        if (mGooCounter == MAX_GOO)
                        {
                            mGooCounter = 0;
                        }
                        mProjectile.Properties.Visible = false;
                        mProjectile.FiringMode = true;
                        mCursor.ChangeFiringMode(mProjectile.FiringMode);
                        if (isSoundOn)
                        {
                            mAudio.Play("GooSplat");
                        }

                    }
                }

                mProjectile.Update();

                // Check to see if a new invader needs to spawn and update all of the invaders
                long counter = (gameTime.TotalGameTime.Milliseconds + (gameTime.TotalGameTime.Seconds * 1000) + ((int)gameTime.TotalGameTime.TotalMinutes * 60 * 1000)) - mLastSpawnTime;
                if (counter >= SPAWN_INTERVAL - (LEVEL_SPAWN_MODIFIER * mLevel))
                {
                    // Spawns at the right edge at a random height that keeps the whole 48-pixel
                    // sprite inside the window.
                    mInvader[mInvaderCounter].Spawn(Window.ClientBounds.Width, rand.Next(0, Window.ClientBounds.Height - (int)mInvader[mInvaderCounter].Properties.fHeight));
                    mNumOfInvaders++;
                    mInvaderCounter++;
                    if (mInvaderCounter >= MAX_INVADERS)
                    {
                        mInvaderCounter = 0;
                    }
                    // The spawn timer restarts from now, so spawns come one interval apart
                    // whatever the frame timing.
                    mLastSpawnTime = (gameTime.TotalGameTime.Milliseconds + (gameTime.TotalGameTime.Seconds * 1000) + ((int)gameTime.TotalGameTime.TotalMinutes * 60 * 1000));
                }

                foreach (Invader invader in mInvader)
                {
                    invader.Update();

                    // Check to see if Trojan Goos have intersected moving invaders and slow them down
                    if (invader.Properties.Visible)
                    {
                        foreach (StickyGoo goo in mGoo)
                        {
                            if (goo.Properties.Visible)
                            {
                                if (invader.BoundingBox.Intersects(goo.BoundingBox))
                                {
                                    // Every goo patch it overlaps adds slowdown on each update, so
                                    // stacked patches slow it faster; the clamp in Invader.Update
                                    // stops it at zero.
                                    invader.Properties.fVX += INVADER_GOOP_SLOWDOWN;
                                }
                            }
                        }

                        // Check to see if invader has reached embassy and has exploded
                        if (invader.Properties.fX <= 130) // invader has reached the embassy and has exploded
                        {
                            mSplat[mSplatCounter].Spawn((int)invader.Properties.fX, (int)invader.Properties.fY);
                            mSplatCounter++;
                            if (mSplatCounter >= MAX_SPLATS)
                            {
                                mSplatCounter = 0;
                            }
                            if (isSoundOn)
                            {
                                mAudio.Play("InvaderSplat");
                            }
                            // Damage comes from the invader's current speed, so slowed invaders
                            // hurt less.
                            mEmbassyHealth -= invader.DamageEmbassy();
                        }
                    }
                }


                foreach (StickyGoo goo in mGoo)
                {
                    goo.Update();
                }
                foreach (Splat splat in mSplat)
                {
                    splat.Update();
                }
                if (mEmbassyHealth <= 0)
                {
                    isGameOver = true;
                }
                // Score grows with invaders spawned times level times 100, minus 10 per goo shot,
                // so it can go negative.
                mScore = (mNumOfInvaders * mLevel * 100) - (mNumOfGoos * 10);
                mText = "Level " + mLevel + "      Embassy Health: " + mEmbassyHealth +
                        "      Score: " + mScore;
            }
            base.Update(gameTime);
        }
        #endregion

        #region Logic Methods
        #region LeftMouseClicked
        // Boolean method checking to see if the left mouse button has been pressed
        private Boolean LeftMouseClicked(MouseState currentmouse, MouseState oldmouse)
        {
            // Counts only the press edge, so holding the button does not repeat the action.
            if ((currentmouse.LeftButton == ButtonState.Pressed) && (oldmouse.LeftButton == ButtonState.Released))
                return true;
            else
                return false;
        }
        #endregion

        #region KeyPressed
        // Boolean method checking to see if a key has been pressed
        private Boolean KeyPressed(KeyboardState currentstate, KeyboardState oldstate, Keys key)
        {
            if ((currentstate.IsKeyDown(key)) && (oldstate.IsKeyUp(key)))
                return true;
            else
                return false;
        }
        #endregion

        #region ResetObjects
        // ResetObjects method resets parameters and turns off objects in game
        private void ResetObjects()
        {
            foreach (Invader invader in mInvader)
            {
                invader.Properties.Visible = false;
                mInvaderCounter = 0;
            }

            mProjectile.Properties.Visible = false;
            mProjectile.FiringMode = true;
            mCursor.ChangeFiringMode(mProjectile.FiringMode);

            foreach (StickyGoo goo in mGoo)
            {
                goo.Properties.Visible = false;
                mGooCounter = 0;
            }

            foreach (Splat splat in mSplat)
            {
                splat.Properties.Visible = false;
                mSplatCounter = 0;
            }
            mScore = 0;
            mNumOfGoos = 0;
            mNumOfInvaders = 0;
            mEmbassyHealth = 100;
            mLevel = 1;
        }
        #endregion

        #endregion

        #region Draw Method
        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            graphics.GraphicsDevice.Clear(Color.CornflowerBlue);

            // Draw order sets layering: background, then game objects, then overlays, then HUD
            // text and the cursor on top.
            mSpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);

            // Draw Background
            mSpriteBatch.Draw(mBackground, new Rectangle(0, 0, Window.ClientBounds.Width, Window.ClientBounds.Height), Color.White);

            // Draw Turret
            mTurret.Draw(mSpriteBatch);

            // Draw Projectile
            mProjectile.Draw(mSpriteBatch);

            // Draw Game objects
            foreach (StickyGoo goo in mGoo)
            {
                goo.Draw(mSpriteBatch);
            }
            foreach (Invader invader in mInvader)
            {
                invader.Draw(mSpriteBatch);
            }
            foreach (Splat splat in mSplat)
            {
                splat.Draw(mSpriteBatch);
            }


            // Draw Game Headers
            if (isGameStarting)
            {
                // Menu screens are drawn over the live scene, which still renders underneath.
                mSpriteBatch.Draw(mBackgroundMenu, Vector2.Zero, Color.White);
                mSpriteBatch.DrawString(mFontTitle, mGameTitle, new Vector2(280, 0), Color.DarkBlue);
                mSpriteBatch.Draw(mInstructions, Vector2.Zero, Color.White);
            }
            if (isGameOver)
            {
                mSpriteBatch.Draw(mBackgroundMenu, Vector2.Zero, Color.White);
                mSpriteBatch.DrawString(mFontHeader, mGameOverText, new Vector2(185, 125), Color.DarkBlue);
                mSpriteBatch.DrawString(mFont, mGameOverStats, new Vector2(220, 260), Color.Black);
            }

            // Draw Cursor
            mSpriteBatch.DrawString(mFont, mText, new Vector2(200,0), Color.Black);
            mCursor.Draw(mSpriteBatch);

            mSpriteBatch.End();

            base.Draw(gameTime);
        }
        #endregion

        #endregion

    }
}
