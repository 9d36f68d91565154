/////////////////////////////////////////////////////////////////////////////////
//
//				AUDIO CLASS
//
//	Trojan Goo Space Invaders Game
//	Class to encapsulate sound engine
//
///////////////////////////////////////////////////////////////////////////////// 
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace StickyGame
{
	/// <summary>
	/// Holds the XACT engine and banks; Update must run each frame for cues to progress.
	/// </summary>
	class Audio
	{
		#region Variables
		public AudioEngine mAudioEngine;
		public WaveBank mWaveBank;
		public SoundBank mSoundBank;
		#endregion

		#region Initialize Method
		public Audio()
		{
			// Create our audio components necessary to play sounds and music in our game. 
			// We pass in the locations of the various required files we exported from the 
			// XACT project.
			this.mAudioEngine = new AudioEngine("./Audio/StickySoundProjectFiles.xgs");
			// The wave and sound banks both need the engine, so the engine has to be created
			// first.
			this.mWaveBank = new WaveBank(mAudioEngine, "./Audio/StickyGameWaveBank.xwb");
			this.mSoundBank = new SoundBank(mAudioEngine, "./Audio/StickyGameSoundBank.xsb");
		}
		#endregion

		#region Update Method
		// Update - makes sure that any changes made to the sound engine are recognized
		public void Update()
		{
			mAudioEngine.Update();
		}
		#endregion

		#region PlayMethods
		// Play - starts the playing of a sound that doesn't loop
		public Cue Play(string sound)
		{
			// GetCue hands back a new cue on each call, so repeated one-shot sounds can overlap.
			Cue soundCue = mSoundBank.GetCue(sound);
			soundCue.Play();
			return soundCue;
		}

		// Play - starts the playing of a looping sound
		public void Play(Cue cue)
		{
			cue.Play();
		}
		#endregion

		#region StopMethod
		// Stop - stop a looping cue
		public void Stop(Cue cue)
		{
			// Immediate cuts the sound off at once, without any authored fade.
			cue.Stop(AudioStopOptions.Immediate);
		}
		#endregion
	}
}
