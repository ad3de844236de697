using UnityEngine;

/// <summary>
/// Trigger on child 1 of an AI's shockwave. Same as ShockwaveForcePlayer, but it also reaches the
/// "Player" car, as FireMissileDestroyAI does.
/// </summary>
public class ShockwaveForceAI : ShockwaveForcePlayer {

	protected override bool Reaches (string tag) {
		return tag == "Player" || base.Reaches (tag);
	}
}
