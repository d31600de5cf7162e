/*
 * Describes one weighted sprite option with an optional tint, picks one option from an array by
 * weight, and copies the chosen sprite and tint onto a SpriteRenderer or a UI Image.
 */
using System;
using UnityEngine;
using DorlaVia.Utils;

namespace Assets.Scripts.Core.Graphic {
	[Serializable]
	public class WeightedProbabilitySprite {
		public Sprite Sprite;

        public bool UseColor;
        public Color Color;

        public float Weight = 1f;

		public static WeightedProbabilitySprite PickSprite(WeightedProbabilitySprite[] sprites) {
			// Weights go into a parallel array so the index that RandomWeighted returns maps
			// straight back to the same element of sprites.
			float[] weightList = new float[sprites.Length];
			for( int i=0; i<sprites.Length; i++ ) {
				weightList[i] = sprites[i].Weight;
			}
			int pick = MathHelper.RandomWeighted(weightList);
			if( pick < 0 ) {
				return null;
			}
			return sprites[pick];
		}

        public void ApplyToSpriteRenderer(SpriteRenderer spriteRenderer) {
            if(spriteRenderer != null) {
                spriteRenderer.sprite = this.Sprite;
                // With UseColor off, the target keeps its current color.
                if(this.UseColor) {
                    spriteRenderer.color = this.Color;
                }
            }
		}

        public void ApplyToImage(UnityEngine.UI.Image image) {
            if(image != null) {
                image.sprite = this.Sprite;
                if(this.UseColor) {
                    image.color = this.Color;
                }
            }
        }
    }
}
