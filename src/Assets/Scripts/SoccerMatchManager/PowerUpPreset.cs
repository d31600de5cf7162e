/*
 * Holds a designer-editable list of power-up effects and picks one at random, weighting each
 * effect by its ProbabilityWeight.
 */
using DorlaVia.Utils;
using System.Collections.Generic;
using UnityEngine;
using PowerUp = Assets.Scripts.Objects.PowerUp;

namespace Assets.Scripts.SoccerMatchManager {
	[CreateAssetMenu(fileName = "PowerUpPreset", menuName = "DorlaVia/Presets/PowerUp Preset")]
	public class PowerUpPreset : ScriptableObject {
		public List<PowerUp.Effect> Effects;
		
		public static PowerUp.Effect PickEffect(List<PowerUp.Effect> effects) {
			float[] effectWeights = new float[effects.Count];
			for (int i = 0; i < effects.Count; ++i) {
				effectWeights[i] = effects[i].ProbabilityWeight;
			}
			int index = MathHelper.RandomWeighted(effectWeights);
			// A negative index from RandomWeighted yields null, so callers must handle no effect
			// being chosen.
			if (index < 0) return null;
			return effects[index];
		}
	} // class PowerUpPreset
} // namespace Assets.Scripts.SoccerMatchManager
