/*
 * Holds weighted chest entries and picks one of them at random, by weight.
 */
using DorlaVia.Utils;

namespace Assets.Scripts.Objects.Chests
{
	[System.Serializable]
	public class RandomChestDefinition
	{
		public ChestProbability[] Chests;

		public ChestProbability PickChest()
		{
			// With no entries it returns null instead of making a weighted pick.
			if (Chests == null || Chests.Length == 0)
			{
				return null;
			}

			int count = Chests.Length;
			
			float[] weights= new float[count];
			
			for (int i = 0; i < count; i++)
			{
				weights[i] = Chests[i].Weight;
			}
			
			int index = MathHelper.RandomWeighted(weights);
			return Chests[index];
		}
	}
}
