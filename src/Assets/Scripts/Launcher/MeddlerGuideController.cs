/*
 * Shows a guide image only when the status holder reports meddler mode; otherwise it removes its
 * object. The image stays fully opaque for 5 seconds, fades to half opacity and holds for 50
 * seconds, then fades out and destroys its object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MeddlerGuideController : MonoBehaviour
{
  [SerializeField]
  private Texture2D itsAlphaTexture;

  private void GameStatusOpend(GameStatusHolder theStatusHolder)
  {
    if (theStatusHolder.GetMeddlerMode()) {
      StartCoroutine(MeddlerSequence());
    }
    else {
      Destroy(gameObject);
    }
  }

  private IEnumerator MeddlerSequence()
  {
    Texture2D theTexture = AlphaTextureUtil.MakeWhiteTexture(itsAlphaTexture);

    Rect rect = new Rect(0f, 0f, 512f, 128f);
    Vector2 pivot = new Vector2(0.5f, 0.5f);
    float pixelsPerUnit = 200f;
    uint extrude = 0;
    SpriteMeshType meshType = SpriteMeshType.FullRect;

    Image theImage = GetComponent<Image>();

    Color theColor = theImage.color;
    float theAlpha = 1f;

    theImage.sprite = Sprite.Create(theTexture, rect, pivot, pixelsPerUnit, extrude, meshType);
    theImage.enabled = true;

    yield return new WaitForSeconds(5f);

    while (0.5f < theAlpha) {
      // At 2 per second this drop takes about 0.25 seconds and may end slightly below 0.5.
      theAlpha -= 2 * Time.deltaTime;
      theColor.a = theAlpha;
      theImage.color = theColor;
      yield return null;
    }

    yield return new WaitForSeconds(50f);

    while (0f < theAlpha) {
      // At 0.1 per second, the last fade from about 0.5 takes about 5 seconds.
      theAlpha -= 0.1f * Time.deltaTime;
      theColor.a = Mathf.Max(theAlpha, 0f);
      theImage.color = theColor;
      yield return null;
    }

    Destroy(gameObject);
  }
}
