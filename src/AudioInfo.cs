/*
 * Names an audio clip and stores a volume alongside it.
 */
using System;

[Serializable]
public class AudioInfo
{
	public string Name;
	public UnityEngine.AudioClip clip;
	public float volume;
	public AudioInfo() {}
}
