/*
 * Most tests share the single Game1 that GameDriver starts for the whole process and reset it
 * through NewRound or Set rather than making a new game, so state such as music, sound, level or
 * full screen carries from one test into the next. The clock is passed to Update in milliseconds,
 * and timers are checked by stepping it to just before a threshold and then onto it. Cues are
 * found by diffing the audio engine's active list around an action. Only the Escape test runs a
 * separate process of the built game.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static StickyGame.Tests.GameDriver;

namespace StickyGame.Tests
{
    /// <summary>One test for each thing a player does, through Game1 as Program runs it, with the rules those rest on.</summary>
    public class GameTests
    {
        /// <summary>
        /// Checks the state left by the first frame that GameDriver ran, before any test input.
        /// </summary>
        [Fact]
        public void StartOpensTheIntroWithItsContentAndMusic()
        {
            Assert.Equal(800, Game.GraphicsDevice.PresentationParameters.BackBufferWidth);
            Assert.Equal(600, Game.GraphicsDevice.PresentationParameters.BackBufferHeight);
            Assert.Equal("Goo Defender", Game.Window.Title);
            foreach (var texture in new[] { "mBackground", "mBackgroundMenu", "mInstructions" })
                Assert.NotNull(Get<Texture2D>(texture));
            foreach (var font in new[] { "mFont", "mFontHeader", "mFontTitle" })
                Assert.NotNull(Get<SpriteFont>(font));
            Assert.True(Get<Cue>("mMusicCue").IsPlaying);
        }

        [Fact]
        public void SpaceOnTheIntroStartsTheRound()
        {
            // NewRound leaves a round running at clock 0; setting isGameStarting back to true
            // returns to the intro, so the Space press alone must clear it.
            NewRound(0);
            Set("isGameStarting", true);
            Press("space", 100);
            Assert.False(Get<bool>("isGameStarting"));
            Update(100);
            Assert.Equal("Level 1      Embassy Health: 100      Score: 0", Get<string>("mText"));
        }

        [Fact]
        public void TheCursorFollowsTheMouseAndTheTurretFacesIt()
        {
            NewRound(0);
            // The turret turns about (48,312) toward the cursor's centre, 29 in and 5 up.
            Mouse.SetPosition(219, 88);
            Update(10);
            var cursor = Get<Cursor>("mCursor");
            Assert.Equal((219, 88), (cursor.Properties.X, cursor.Properties.Y));
            // Expects -π/4 to four places, that is 45° toward the upper right, since screen y
            // grows downward.
            Assert.Equal(-Math.PI / 4, Get<Turret>("mTurret").RotationAngle, 4);
        }

        [Fact]
        public void AClickFiresTheShotTowardTheCursor()
        {
            NewRound(0);
            Mouse.SetPosition(219, 88);
            Update(10);
            var cues = Click(20);
            var shot = Get<Projectile>("mProjectile");
            Assert.True(shot.Properties.Visible);
            // The shot's speed is 90/π × 0.3, about 8.594, split along the turret angle: about
            // 6.077 across and -6.077 up.
            Assert.Equal(90 / Math.PI * 0.3 * Math.Cos(-Math.PI / 4), shot.Properties.fVX, 3);
            Assert.Equal(90 / Math.PI * 0.3 * Math.Sin(-Math.PI / 4), shot.Properties.fVY, 3);
            // mNumOfGoos counts shots fired, and the cursor leaves firing mode while a shot is in
            // flight.
            Assert.Equal(1, Get<int>("mNumOfGoos"));
            Assert.Contains("GooFire", cues);
            Assert.False(Get<bool>(Get<Cursor>("mCursor"), "onFiringMode"));
        }

        [Fact]
        public void TheNextClickBurstsTheShotIntoGooThatLastsByLevel()
        {
            NewRound(0);
            Set("mLevel", 2);
            // This first click fires from wherever the mouse was left; its position is read after
            // both of Click's updates.
            Click(10);
            var shot = Get<Projectile>("mProjectile");
            var (x, y) = (shot.Properties.fX, shot.Properties.fY);
            var cues = Click(20);
            var goo = Get<StickyGoo[]>("mGoo")[0];
            Assert.True(goo.Properties.Visible);
            // The goo lands on the shot's position truncated to whole pixels, and the shot is
            // hidden.
            Assert.Equal(((int)x, (int)y), (goo.Properties.X, goo.Properties.Y));
            Assert.False(shot.Properties.Visible);
            Assert.Contains("GooSplat", cues);
            Assert.True(Get<bool>(Get<Cursor>("mCursor"), "onFiringMode"));
            // 3000 - 200 x level updates, counted from the burst's own update.
            Assert.Equal(2600 - 2, goo.Life);
            // With Life at 2, the patch survives one more update and is gone after the second.
            goo.Life = 2;
            Update(20);
            Assert.True(goo.Properties.Visible);
            Update(20);
            Assert.False(goo.Properties.Visible);
        }

        [Fact]
        public void InvadersSpawnAtTheRightEdgeEveryIntervalOfTheLevel()
        {
            // 3300 - 100 x level milliseconds
            NewRound(1000);
            // At level 5 the interval is 3300 - 500 = 2800 ms, so nothing spawns at 3799 and one
            // invader spawns at 3800.
            Set("mLevel", 5);
            // A pooled invader whose Life ran out comes back whole.
            Get<Invader[]>("mInvader")[0].Life = 0;
            Update(1000 + 2799);
            Assert.Equal(0, Get<int>("mNumOfInvaders"));
            Update(1000 + 2800);
            Assert.Equal(1, Get<int>("mNumOfInvaders"));
            var invader = Get<Invader[]>("mInvader")[0];
            Assert.True(invader.Properties.Visible);
            // 800 - 0.4 shows it was placed at the right edge and moved once at -0.4 in the update
            // that spawned it.
            Assert.Equal(800 - 0.4f, invader.Properties.fX, 3);
            // Its height on screen is random, within 0 and 600 less 48.
            Assert.InRange(invader.Properties.fY, 0, 600 - 48);
        }

        [Fact]
        public void GooAtTheFeetSlowsAnInvaderToAStopButNeverBackwards()
        {
            // SpawnInvader updates at 3200 ms, the level-1 interval of 3300 - 100, so invader 0 is
            // out; every later update here repeats 3200.
            var invader = SpawnInvader(0);
            var goo = Get<StickyGoo[]>("mGoo");
            var (x, y) = ((int)invader.Properties.fX, (int)invader.Properties.fY);
            // A patch over its head only (the box is its lower 16 pixels) leaves it alone.
            goo[0].Fire(x - 20, y + 8 - 24, 1);
            Update(3200);
            Assert.Equal(-0.4f, invader.Properties.fVX, 4);
            // Fifty-nine patches stacked over its feet give enough goo to slow it.
            for (int i = 1; i < 60; i++)
                goo[i].Fire(x - 20, y + 30, 1);
            Update(3200);
            // A value above -0.4 means it now moves left more slowly.
            Assert.True(invader.Properties.fVX > -0.4f);
            for (int i = 0; i < 20; i++)
                Update(3200);
            var stoppedAt = invader.Properties.fX;
            for (int i = 0; i < 20; i++)
                Update(3200);
            // After forty more updates its position is unchanged, so it has stopped and never
            // drifts back right.
            Assert.Equal(stoppedAt, invader.Properties.fX);
        }

        [Fact]
        public void AnInvaderAtTheEmbassyExplodesAndDamagesItBySpeed()
        {
            var invader = SpawnInvader(0);
            // At -0.4 it moves from 130.3 to about 129.9 in one update, which counts as reaching
            // the embassy.
            invader.Properties.fX = 130.3f;
            var cues = CuesStartedBy(() => Update(3200));
            Assert.False(invader.Properties.Visible);
            // Health falls from 100 to 90: 10 at speed 0.4.
            Assert.Equal(90, Get<int>("mEmbassyHealth"));
            Assert.Contains("InvaderSplat", cues);
            var splat = Get<Splat[]>("mSplat")[0];
            Assert.Equal((129, (int)invader.Properties.fY), (splat.Properties.X, splat.Properties.Y));
            // The mark lasts 100 updates, its first one included.
            for (int i = 0; i < 98; i++)
                Update(3200);
            Assert.True(splat.Properties.Visible);
            Update(3200);
            Assert.False(splat.Properties.Visible);
            // A slowed invader hurts less.
            invader.Spawn(131, 0);
            invader.Properties.fVX = -0.1f;
            invader.Properties.fX = 130.1f;
            Update(3200);
            Assert.Equal(88, Get<int>("mEmbassyHealth"));
        }

        [Fact]
        public void TheLevelRisesEvery20SecondsAndTheScoreFollowsIt()
        {
            NewRound(5000);
            Set("mNumOfGoos", 2);
            // The round began at 5000, so the level stays 1 at 24999 and rises at 25000, 20000 ms
            // in.
            Update(5000 + 19999);
            Assert.Equal(1, Get<int>("mLevel"));
            Update(5000 + 20000);
            Assert.Equal(2, Get<int>("mLevel"));
            Update(5000 + 20001);
            // The next rise is due at 45000, so the level is still 2 at 44999.
            Update(5000 + 39999);
            Assert.Equal(2, Get<int>("mLevel"));
            // Spawned invaders x level x 100, less 10 a goo shot.
            int invaders = Get<int>("mNumOfInvaders");
            Assert.True(invaders > 0);
            // Two goo shots cost 20; for example three invaders give 3 × 2 × 100 - 20 = 580.
            Assert.Equal(invaders * 2 * 100 - 20, Get<int>("mScore"));
            Assert.Equal("Level 2      Embassy Health: 100      Score: " + Get<int>("mScore"), Get<string>("mText"));
        }

        [Fact]
        public void TheTimersRunOnAcrossTheHour()
        {
            double hour = 3600000;
            NewRound(hour - 1000);
            // The round starts one second before the hour, so 3200 ms later is hour + 2200 and
            // 20000 ms later is hour + 19000.
            Update(hour + 2200);
            Assert.Equal(1, Get<int>("mNumOfInvaders"));
            Update(hour + 19000);
            Assert.Equal(2, Get<int>("mLevel"));
        }

        [Fact]
        public void GameOverShowsTheStatsAndSpaceStartsAgain()
        {
            var invader = SpawnInvader(0);
            Set("mLevel", 3);
            Set("mEmbassyHealth", 10);
            invader.Properties.fX = 130.3f;
            // Health 10 less the 10 done at speed 0.4 reaches 0 and ends the round.
            Update(3200);
            Assert.True(Get<bool>("isGameOver"));
            // The stats text is read after a further update.
            Update(3300);
            Assert.Contains("You made it to Level 3", Get<string>("mGameOverStats"));
            Assert.Contains("You shot at 1 invaders with 0 goo shots.", Get<string>("mGameOverStats"));
            // Space on the game-over screen resets level, health and score.
            Press("space", 4000);
            Assert.False(Get<bool>("isGameOver"));
            Assert.Equal("Level 1      Embassy Health: 100      Score: 0", Get<string>("mText"));
        }

        [Fact]
        public void MTurnsTheMusicOffAndOnAgain()
        {
            // Two passes show the toggle works more than once; each pass ends with the music
            // playing.
            for (int i = 0; i < 2; i++)
            {
                Press("m", 0);
                Assert.False(Get<Cue>("mMusicCue").IsPlaying);
                Press("m", 0);
                Assert.True(Get<Cue>("mMusicCue").IsPlaying);
            }
        }

        [Fact]
        public void STurnsTheSoundEffectsOffAndOn()
        {
            var invader = SpawnInvader(0);
            invader.Properties.fX = 130.3f;
            // The invader at 130.3 will splat on the next update, so the sound-off window covers
            // firing, bursting and splatting.
            Press("s", 3200);
            try
            {
                Assert.Empty(CuesStartedBy(() => { Click(3200); Click(3200); Update(3200); }));
            }
            finally
            {
                // The finally turns sound effects back on even when the assertion fails, since
                // later tests share the game.
                Press("s", 3200);
            }
            // After the two clicks the cursor is in firing mode again, so this click fires and its
            // cue plays.
            Assert.Contains("GooFire", Click(3200));
        }

        [Fact]
        public void FTogglesFullScreen()
        {
            // The game's own GraphicsDeviceManager, held in its field graphics.
            var graphics = Get<Microsoft.Xna.Framework.GraphicsDeviceManager>("graphics");
            Press("f", 0);
            Assert.True(graphics.IsFullScreen);
            Press("f", 0);
            Assert.False(graphics.IsFullScreen);
        }

        [Fact]
        public void EscapeClosesTheGame()
        {
            // Escape is tested on a separate process of the built game, so the shared Game1 stays
            // open.
            using var game = Process.Start(Path.Combine(AppContext.BaseDirectory, "StickyGame"));
            try
            {
                // Waits for the visible window, focuses it and holds Escape for half a second.
                Xdotool($"search --sync --all --onlyvisible --pid {game.Id} --name \"Goo Defender\" windowfocus --sync keydown Escape sleep 0.5 keyup Escape");
                // The game has 20 seconds to exit, and must exit with code 0.
                Assert.True(game.WaitForExit(20000));
                Assert.Equal(0, game.ExitCode);
            }
            finally
            {
                // Kills the process if it is still running, so a failed test leaves none behind.
                if (!game.HasExited)
                    game.Kill();
            }
        }
    }
}
