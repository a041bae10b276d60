/*
 * Per-column ball art: face sprite, daub sprite and an audio clip.
 */
using System;

[Serializable]
public class BallData
{
	public string Name;
	public UnityEngine.Sprite image;
	public UnityEngine.Sprite daub;
	public UnityEngine.AudioClip audioClip;
	public BallData() {}
}
