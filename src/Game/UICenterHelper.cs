/*
 * Static layout helpers that place two UI elements side by side so the pair is centered on x = 0
 * of their parent's local space. Widths come from preferredWidth, and offset is the gap between
 * the two elements. Only local x is changed; y and z are kept.
 */
using UnityEngine;
using Ixberex;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class UICenterHelper
    {
        /// <summary>
        /// The image is placed by its center and the text by its left edge, so the text needs a
        /// left pivot. For example, text 100, image 40 and offset 10 give a total of 150 and a
        /// start of -75. The image is then at x = -55, and the text starts at x = -25 and ends at
        /// 75.
        /// </summary>
        public static void CenterImageWithText(Image img, Text text, float offset)
        {
            float textWidth = text.preferredWidth;
            float imgWidth = img.preferredWidth;

            float totalWidth = textWidth + imgWidth + offset;
            float startPosX = -totalWidth * 0.5f;

            var imgTrans = img.transform;
            var imgPos = imgTrans.localPosition;
            imgPos.x = startPosX + (imgWidth * 0.5f);
            imgTrans.localPosition = imgPos;

            var textTrans = text.transform;
            var textPos = textTrans.localPosition;
            textPos.x = startPosX + imgWidth + offset;
            textTrans.localPosition = textPos;
        }

        /// <summary>
        /// Same layout as CenterImageWithText: the first text is placed by its center and the
        /// second by its left edge. For example, widths 60 and 80 with offset 10 give a start of
        /// -75, x = -45 for the first text and -5 for the second.
        /// </summary>
        public static void CenterTextWithText(Text textOne, Text textTwo, float offset)
        {
            float textOneWidth = textOne.preferredWidth;
            float textTwoWidth = textTwo.preferredWidth;

            float totoalWidth = textOneWidth + textTwoWidth + offset;
            float startPosX = -totoalWidth * 0.5f;

            var textTrans1 = textOne.transform;

            var textPos1 = textTrans1.localPosition;
            textPos1.x = startPosX + textOneWidth * 0.5f;
            textTrans1.localPosition = textPos1;

            var textTrans2 = textTwo.transform;
            var textPos2 = textTrans2.localPosition;
            textPos2.x = startPosX + textOneWidth + offset;
            textTrans2.localPosition = textPos2;

        }
    }
}
