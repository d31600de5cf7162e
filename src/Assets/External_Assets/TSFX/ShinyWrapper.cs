/*
 * Writes shine parameters into a caller-owned material and keeps a reference to it so Distortion
 * and SetColorShiny can adjust it later. SetSettings must therefore be called before those two,
 * since they use the material it stores.
 */
using Assets.External_Assets.TSFX.core;
using UnityEngine;

namespace Assets.External_Assets.TSFX
{
    public class ShinyWrapper
    {
        private const string _LightSize = "_LightSize";

        private const string _Intensity = "_Intensity";

        private const string _OnlyLight = "_OnlyLight";

        private const string _LightBump = "_LightBump";

        private const string _Distortion = "_Distortion";

        private const string _ColorShiny = "_ColorShiny";

        private Material m_Material;

        public void SetSettings(Material material, float LightSize, float Intensity, float OnlyLight, float LightBump, int shinyType, Color ColorShiny, Texture2D OverrideShinyType)
        {
            material.SetFloat(_LightSize, LightSize);
            material.SetFloat(_Intensity, Intensity);
            material.SetFloat(_OnlyLight, OnlyLight);
            material.SetColor(_ColorShiny, ColorShiny);
            material.SetFloat(_LightBump, LightBump);
            Texture2D mainTexShiny;
            // shinyType picks one of five shared gradient textures from SharedMST. Both 0 and any
            // value outside 1 to 4 fall back to SHINY_GRADIENT, so 7 gives the same result as 0.
            if (shinyType == 0)
            {
                mainTexShiny = SharedMST.Instance.SHINY_GRADIENT;
            }
            else if (shinyType == 1)
            {
                mainTexShiny = SharedMST.Instance.SHINY_GRADIENT_1;
            }
            else if (shinyType == 2)
            {
                mainTexShiny = SharedMST.Instance.SHINY_GRADIENT_2;
            }
            else if (shinyType == 3)
            {
                mainTexShiny = SharedMST.Instance.SHINY_GRADIENT_3;
            }
            else if (shinyType == 4)
            {
                mainTexShiny = SharedMST.Instance.SHINY_GRADIENT_4;
            }
            else
            {
                mainTexShiny = SharedMST.Instance.SHINY_GRADIENT;
            }
            // A non-null OverrideShinyType takes precedence over whatever shinyType chose.
            if (OverrideShinyType != null)
            {
                mainTexShiny = OverrideShinyType;
            }
            material.SetTexture("_MainTex2", mainTexShiny);
            // Stored only after every value has been written; later Distortion and SetColorShiny
            // calls change this same material object and so affect everything that uses it.
            m_Material = material;
        }

        public void Distortion(float distortion)
        {
            m_Material.SetFloat(_Distortion, distortion);
        }

        public void SetColorShiny(Color color)
        {
            m_Material.SetColor(_ColorShiny, color);
        }
    }
}
