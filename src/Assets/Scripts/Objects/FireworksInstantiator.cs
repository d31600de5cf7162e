/*
 * Spawns a burst of firework prefabs at random points across the main camera's view.
 * CreateFireworks starts the StartExplosions coroutine, which spawns one prefab per step. In slow
 * mode it waits GapBetweenExplosions seconds between spawns, otherwise one frame.
 */
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.Objects
{
    public class FireworksInstantiator : MonoBehaviour
    {

        public GameObject FwPrefab;
        public int NumOfFireworks = 10;
        public int AddedFireworks = 3;
        public float GapBetweenExplosions = 0.15f;

        public void CreateFireworks(bool slowExplosions)
        {
            if (slowExplosions)
            {
                // The bump takes effect because the coroutine runs up to its first yield inside
                // StartCoroutine, copying NumOfFireworks into count. With the defaults, slow mode
                // spawns 13 fireworks and the other mode 10.
                NumOfFireworks += AddedFireworks;
            }
            StartCoroutine(StartExplosions(slowExplosions));
            if (slowExplosions)
            {
                NumOfFireworks -= AddedFireworks;
            }
        }

        IEnumerator StartExplosions(bool slowExplosions)
        {
            int count = NumOfFireworks;
            for (int i = 0; i < count; i++)
            {
                Vector3 pos = new Vector3(Random.value, Random.value, 0);
                pos = Camera.main.ViewportToWorldPoint(pos);
                Instantiate(FwPrefab, pos, Quaternion.identity);

                if (slowExplosions)
                {
                    yield return new WaitForSeconds(GapBetweenExplosions);
                }
                else {
                    yield return true;
                }
            }
        }


    }
}
