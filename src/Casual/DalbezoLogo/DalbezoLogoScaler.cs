/*
 * Sizes a square background and scales the logo once, in Awake, from the canvas reference
 * resolution measured against a 1136-pixel base. Both results come from the longer side of that
 * resolution.
 */
using UnityEngine;

namespace Casual.DalbezoLogo
{
    public class DalbezoLogoScaler : MonoBehaviour
    {
        private static Vector2 BaseReferenceResolution = new Vector2(1136, 1136);

        private const float LandscapeLogoMagnification = 0.9f;

        public GameObject logoObj;
        public RectTransform bgImage;
        public Vector2 canvasScalerReferenceResolution = new Vector2(640, 1136);

        private void Awake()
	    {
            var resolutionPixelNum = Mathf.Max(canvasScalerReferenceResolution.x, canvasScalerReferenceResolution.y);
            // The square's side is the longer reference edge, so the default 640x1136 gives a
            // 1136x1136 background that covers the screen in either orientation.
            bgImage.sizeDelta = new Vector2(resolutionPixelNum, resolutionPixelNum);

            // 共通倍率
            float magnification;
            // Portrait or square: the default 640x1136 gives 1136 / 1136 = 1.
            if (canvasScalerReferenceResolution.x <= canvasScalerReferenceResolution.y)
            {
                magnification =
                    canvasScalerReferenceResolution.y / BaseReferenceResolution.y; // 長辺（Figmaのデザイン基準　1136）
            }
            else
            {
                magnification =
                    canvasScalerReferenceResolution.x / BaseReferenceResolution.x; // 長辺（Figmaのデザイン基準　1136）
                
                // Landscape: 1920x1080 gives 1920 / 1136 ≈ 1.69, then times 0.9 ≈ 1.52.
                magnification *= LandscapeLogoMagnification;
            }
            

            logoObj.transform.localScale = new Vector3(magnification, magnification);
	    }
    }
}
