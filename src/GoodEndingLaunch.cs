/*
 * Shows the good-ending panel, then fades in the background, image and text in turn, each once the
 * previous group passes 0.9 alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoodEndingLaunch : MonoBehaviour
{
    public GameObject goodEndingPanel;
    public CanvasGroup backCanvasGroup;
    public CanvasGroup imgCanvasGroup;
    public CanvasGroup txtCanvasGroup;

    void Start()
    {
        goodEndingPanel.SetActive(true);
    }


    void Update()
    {
        if (backCanvasGroup.alpha < 1)
        {
            // Adds 0.008 per frame, unscaled by time: about 125 frames per group.
            backCanvasGroup.alpha += 0.008f;
        }
        if (backCanvasGroup.alpha > 0.9 && imgCanvasGroup.alpha < 1)
        {
            imgCanvasGroup.alpha += 0.008f;
        }
        if (imgCanvasGroup.alpha > 0.9 && txtCanvasGroup.alpha < 1)
        {
            txtCanvasGroup.alpha += 0.008f;
        }
    }
}
