// Stand-in for Unity's AudioSource: a clip played is logged and kept.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioSource : Component
	{
		public List<AudioClip> played = new List<AudioClip> ();

		public void PlayOneShot (AudioClip clip)
		{
			played.Add (clip);
			Console.WriteLine ("sound: " + clip.name);
		}
	}
}
