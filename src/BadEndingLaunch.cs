/*
 * Shows the ending panel, then fades in the background, image and text in turn, each starting once
 * the one before passes 0.9 alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class BadEndingLaunch : MonoBehaviour
{
    public GameObject badEndingPanel;
    public CanvasGroup backCanvasGroup;
    public CanvasGroup imgCanvasGroup;
    public CanvasGroup txtCanvasGroup;

    void Start()
    {
        badEndingPanel.SetActive(true);
    }


    void Update()
    {
        if (backCanvasGroup.alpha < 1)
        {
            // Adds 0.008 per frame, unscaled by time: about 125 frames from 0 to 1, so the fade's
            // length follows the frame rate.
            backCanvasGroup.alpha += 0.008f;
        }
        if (backCanvasGroup.alpha > 0.9 && imgCanvasGroup.alpha < 1)
        {
            imgCanvasGroup.alpha += 0.008f;
        }
        if(imgCanvasGroup.alpha > 0.9 && txtCanvasGroup.alpha < 1)
        {
            txtCanvasGroup.alpha += 0.008f;
        }
    }
}
