/*
 * Shows a two-part help image while the Help button is held and hides it on release. Awake cuts
 * the texture into a 600 by 600 left piece and a 200 by 600 piece starting at x 600, so the
 * texture needs to be at least 800 by 600 pixels. The pieces go to images found under fixed child
 * names.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConsoleHelpOverlay : MonoBehaviour
{
    [SerializeField] private Texture2D itsHelpTexture;

    private GameObject itsCanvasL;
    private GameObject itsCanvasR;

    private bool itsHelpFlag;

    private void Awake()
    {
        Sprite thisSpriteL;
        Sprite thisSpriteR;
        Vector2 thisPivot = new Vector2(0.5f, 0.5f);
        float thisPPU = 100f;
        uint thisExtrude = 0;
        SpriteMeshType thisMeshType = SpriteMeshType.FullRect;
        thisSpriteL = Sprite.Create(itsHelpTexture, new Rect(0, 0, 600, 600), thisPivot, thisPPU, thisExtrude, thisMeshType);
        thisSpriteR = Sprite.Create(itsHelpTexture, new Rect(600, 0, 200, 600), thisPivot, thisPPU, thisExtrude, thisMeshType);

        itsCanvasL = transform.Find("HelpCanvasL").gameObject;
        itsCanvasR = transform.Find("HelpCanvasR").gameObject;

        itsCanvasL.transform.Find("HelpImageL").GetComponent<Image>().sprite = thisSpriteL;
        itsCanvasR.transform.Find("HelpImageR").GetComponent<Image>().sprite = thisSpriteR;
    }

    private void Update()
    {
        if(Input.GetButton("Help"))
        {
            // The flag limits activation to the first frame of a press.
            if(itsHelpFlag == false)
            {
                itsCanvasL.SetActive(true);
                itsCanvasR.SetActive(true);
                itsHelpFlag = true;
            }
        }
        else
        {
            itsCanvasL.SetActive(false);
            itsCanvasR.SetActive(false);
            itsHelpFlag = false;
        }
    }
}
