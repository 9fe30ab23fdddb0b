using UnityEngine;

/// <summary>
/// The volumes SoundControl copies to its sources every frame, 0 to 1. It starts at full volume and
/// not muted; SetVolume and the calls beside it set only BGM and SE.
/// </summary>
public class SoundVolume
{
	public float BGM = 1.0f;
	public float SE = 1.0f;
	public float Voice = 1.0f;
	public bool Mute = false;
}
