using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace StickyGame.Tests
{
    /// <summary>
    /// Drives the one Game1 of this test process (run under xvfb-run): its first frame, then its
    /// Update on a clock that the test sets, each after pumping SDL's events as Game.Run does, so
    /// that keys and clicks given in X with xdotool reach it.
    /// </summary>
    static class GameDriver
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static readonly Game1 Game = Start();
        static string WindowId;

        static Game1 Start()
        {
            var game = new Game1();
            game.RunOneFrame();
            // Game.Run shows the window before its first frame; RunOneFrame leaves it hidden.
            WindowId = Xdotool($"search --all --pid {Environment.ProcessId} --name \"Goo Defender\"").Trim();
            Xdotool($"windowmap --sync {WindowId}");
            return game;
        }

        public static T Get<T>(string field) => Get<T>(Game, field);
        public static T Get<T>(object owner, string field) => (T)owner.GetType().GetField(field, Any).GetValue(owner);
        public static void Set(string field, object value) => typeof(Game1).GetField(field, Any).SetValue(Game, value);

        public static void Update(double ms)
        {
            var platform = typeof(Microsoft.Xna.Framework.Game).GetField("Platform", Any).GetValue(Game);
            platform.GetType().GetMethod("SdlRunLoop", Any).Invoke(platform, null);
            typeof(Game1).GetMethod("Update", Any).Invoke(Game, new object[] { new GameTime(TimeSpan.FromMilliseconds(ms), TimeSpan.FromMilliseconds(16)) });
        }

        /// <summary>Presses and releases a key (an X key name) on the game's window.</summary>
        public static void Press(string key, double ms)
        {
            Xdotool($"windowfocus --sync {WindowId} keydown {key}");
            Update(ms);
            Xdotool($"keyup {key}");
            Update(ms);
        }

        /// <summary>Clicks the left button at the mouse's place; gives the cues that the click started.</summary>
        public static List<string> Click(double ms)
        {
            Xdotool("mousedown 1");
            var cues = CuesStartedBy(() => Update(ms));
            Xdotool("mouseup 1");
            Update(ms);
            return cues;
        }

        public static List<string> CuesStartedBy(Action action)
        {
            var engine = Get<StickyGame.Audio>("mAudio").mAudioEngine;
            var active = (List<Cue>)typeof(AudioEngine).GetField("ActiveCues", Any).GetValue(engine);
            var before = active.ToList();
            action();
            return active.Except(before).Select(cue => cue.Name).ToList();
        }

        /// <summary>Starts a fresh round at ms the way a player does: Space on the game-over screen.</summary>
        public static void NewRound(double ms)
        {
            Set("isGameStarting", false);
            Set("isGameOver", true);
            Press("space", ms);
        }

        public static Invader SpawnInvader(double roundStart)
        {
            NewRound(roundStart);
            Update(roundStart + 3200);
            return Get<Invader[]>("mInvader")[0];
        }

        public static string Xdotool(string args)
        {
            using var process = Process.Start(new ProcessStartInfo("xdotool", args) { RedirectStandardOutput = true });
            var output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }
    }
}
