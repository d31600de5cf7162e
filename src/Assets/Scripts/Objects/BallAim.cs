/*
 * Shows an aim sprite on the ball while KickCalk reports that a kick is in range, and hides it
 * otherwise. The sprite is rotated to the kick angle and scaled between MinScale and MaxScale
 * according to where the kick force falls between MinForce and MaxForce. The reciprocal force span
 * and scale span are cached in Start and refreshed by OnValidate after inspector edits.
 */
using Assets.Scripts.Objects.Player;
using UnityEngine;

namespace Assets.Scripts.Objects
{
	[RequireComponent(typeof(SpriteRenderer))]
	public class BallAim : MonoBehaviour
	{
		public KickCalculator KickCalk;
		public GameObject Ball;

		public Vector2 MinScale = new Vector2(0.4f, 0.4f);
		public Vector2 MaxScale = new Vector2(1f, 1f);
		public float MaxForce = 500f;
		public float MinForce = 250f;

		SpriteRenderer _sprite;
		Vector3 _helperRotVec3;
		Vector3 _helperScaleVec3;
		Vector2 _scaleDelta;
		float _oneOverForceDelta;

		void Awake()
		{
			_sprite = GetComponent<SpriteRenderer>();
			// Each Vector2 converts implicitly to a zero Vector3.
			_helperRotVec3 = new Vector2();
			_helperScaleVec3 = new Vector2();
		}

		void Start()
		{
			_oneOverForceDelta = 1f / (MaxForce - MinForce);
			_scaleDelta = MaxScale - MinScale;
		}

		void OnValidate()
		{
			_oneOverForceDelta = 1f / (MaxForce - MinForce);
			_scaleDelta = MaxScale - MinScale;
		}

		void Update()
		{
			if (KickCalk.InRange)
			{
				_sprite.enabled = true;
                // The radian angle is converted to degrees and shifted by -90, so an angle of π/2
                // gives z = 0.
                _helperRotVec3.z = -90f + KickCalk.KickAngle * Mathf.Rad2Deg;
				_sprite.transform.eulerAngles = _helperRotVec3;
				// Only x and y are copied from the ball, so the sprite's z becomes 0.
				_sprite.transform.position = new Vector2(Ball.transform.position.x, Ball.transform.position.y);

				GetScale(ref _helperScaleVec3);
				_sprite.transform.localScale = _helperScaleVec3;
			}
			else
			{
				_sprite.enabled = false;
			}
		}

		void GetScale(ref Vector3 scale)
		{
			// For example, MinForce 250, MaxForce 500 and a magnitude of 375 give 0.5, so with the
			// default scales each axis becomes 0.4 + 0.6 × 0.5 = 0.7. The value is clamped to the
			// range 0 to 1.
			var forcePercent = (KickCalk.KickResult.magnitude - MinForce) * _oneOverForceDelta;
			
			if (forcePercent > 1)
				forcePercent = 1;
			else if (forcePercent < 0)
				forcePercent = 0;

			scale.x = MinScale.x + _scaleDelta.x * forcePercent;
			scale.y = MinScale.y + _scaleDelta.y * forcePercent;
			scale.z = 0f;
		}
	}
}
