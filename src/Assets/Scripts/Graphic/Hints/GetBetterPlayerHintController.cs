using UnityEngine;

namespace Assets.Scripts.Graphic.Hints
{
	public class GetBetterPlayerHintController : MonoBehaviour
	{

		// Use this for initialization
		void Start()
		{

		}

		// Update is called once per frame
		void Update()
		{

		}

	}
}
