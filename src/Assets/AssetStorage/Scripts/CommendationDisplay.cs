/*
 * Shows one of three badge states: a weakling badge when WeaklingHelper reports a nonzero count,
 * an expert badge when both serialized thresholds are met, or no badge. EvaluateStatus must run
 * before CloseDisplay. It looks up the three child images, sets and shows the ones the chosen
 * state uses, and destroys the rest. It also nulls their fields so that CloseDisplay's null checks
 * skip them.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CommendationDisplay : MonoBehaviour
{
  [SerializeField] private ArmamentManagerM itsArmamentManager;
  [SerializeField] private WeaklingHelper itsWeaklingHelper;
  [SerializeField] private int itsCriterionW;
  [SerializeField] private int itsCriterionL;

  private Image itsCommendationImage;
  private Image itsWeaklingImage;
  private Image itsCommendationLabelImage;

  public void EvaluateStatus()
  {
    itsCommendationImage = transform.Find("CommendationImage").GetComponent<Image>();
    itsWeaklingImage = transform.Find("WeaklingImage").GetComponent<Image>();
    itsCommendationLabelImage = transform.Find("CommendationLabelImage").GetComponent<Image>();

    // A nonzero count wins over the expert check. The count also indexes the weakling sprite
    // array, so a count of 3 shows sprite [3]. The array needs more entries than the highest
    // count, and index 0 is kept for the main badge image.
    var theWeaklingCount = itsWeaklingHelper.RefWeaklingCount();
    if(0 < theWeaklingCount)
    {
      var iconSprites = GameSpriteProvider1.GetWeakling();
      itsCommendationImage.sprite = iconSprites[0];
      itsCommendationImage.gameObject.SetActive(true);
      itsWeaklingImage.sprite = iconSprites[theWeaklingCount];
      itsWeaklingImage.gameObject.SetActive(true);
      itsCommendationLabelImage.sprite = GameSpriteProvider1.GetWeaklingLabel();
      itsCommendationLabelImage.gameObject.SetActive(true);
    }
    else if(itsCriterionL <= SortieManager.RefLongLevel() &&
            itsCriterionW <= itsArmamentManager.GetTotalWreck())
    {
      itsCommendationImage.sprite = GameSpriteProvider1.GetExpert();
      itsCommendationImage.gameObject.SetActive(true);
      Destroy(itsWeaklingImage.gameObject);
      itsWeaklingImage = null;
      itsCommendationLabelImage.sprite = GameSpriteProvider1.GetExpertLabel();
      itsCommendationLabelImage.gameObject.SetActive(true);
    }
    else
    {
      Destroy(itsCommendationImage.gameObject);
      Destroy(itsWeaklingImage.gameObject);
      Destroy(itsCommendationLabelImage.gameObject);
      itsCommendationImage = null;
      itsWeaklingImage = null;
      itsCommendationLabelImage = null;
    }
  }

  public void CloseDisplay()
  {
    itsCommendationImage?.gameObject.SetActive(false);
    itsWeaklingImage?.gameObject.SetActive(false);
    itsCommendationLabelImage?.gameObject.SetActive(false);
  }
}
