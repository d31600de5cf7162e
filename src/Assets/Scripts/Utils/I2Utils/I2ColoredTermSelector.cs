/*
 * Extends a localization term selector with optional text and outline colours and applies them to
 * a Text component. UpdateColor sets the text colour when UseColor is on. When UseSecondaryColor
 * is on, it also sets the effect colour of the first outline component it finds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

namespace Assets.Scripts.Utils.I2Utils
{
    [Serializable]
    public class I2ColoredTermSelector : I2TermSelector
    {
        public bool UseColor;
        public Color Color;

        public bool UseSecondaryColor;
        public Color SecondaryColor;

        /// <summary>
        /// Leaves both flags false, so UpdateColor changes nothing until a flag is set.
        /// </summary>
        public I2ColoredTermSelector() { }
        public I2ColoredTermSelector(bool useColor, Color color, bool useSecondaryColor, Color secondaryColor)
        {
            UseColor = useColor;
            Color = color;

            UseSecondaryColor = useSecondaryColor;
            SecondaryColor = secondaryColor;
        }

        /// <summary>
        /// Does nothing for a null Text, and each colour is applied only when its flag is on, so a
        /// flag left off keeps whatever the component already shows.
        /// </summary>
        public void UpdateColor(Text text)
        {
            if (text != null)
            {
                if (UseColor)
                {
                    text.color = Color;
                }

                if(UseSecondaryColor)
                {
                    // Outline is tried first, then NicerOutline, then BestFitOutline. Only the
                    // first one found is recoloured, and with none the secondary colour is
                    // ignored.
                    Outline outline = text.GetComponent<Outline>();
                    if (outline != null)
                    {
                        outline.effectColor = SecondaryColor;
                    }
                    else
                    {
                        var nicerOutline = text.GetComponent<NicerOutline>();
                        if (nicerOutline != null)
                        {
                            nicerOutline.effectColor = SecondaryColor;
                        }
                        else
                        {
                            var bestFitOutline = text.GetComponent<BestFitOutline>();
                            if (bestFitOutline != null)
                            {
                                bestFitOutline.effectColor = SecondaryColor;
                            }
                        }
                    }

                    
                }
            }

        }
    }
}
