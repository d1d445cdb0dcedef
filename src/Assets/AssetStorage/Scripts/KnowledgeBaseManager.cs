using System;
using UnityEngine;
using TMPro;
using static UnityEngine.Mathf;
using static UnityEngine.Random;

public class KnowledgeBaseManager : MonoBehaviour
{
  [SerializeField] private TextAsset[] itsKnowledgeBaseA;
  [SerializeField] private int itsKnowledgeBoundA;
  [SerializeField] private TextAsset[] itsKnowledgeBaseB;
  [SerializeField] private int itsKnowledgeBoundB;

  private TextAsset[] itsKnowledgeBase;
  private int itsKnowledgeBound;
  private int itsKnowledgeCurrent;

  private int[] itsSessionTable;
  private int itsSessionBound;
  private int itsSessionCounter;
  private int itsSessionLine;
  private string[] itsDataText;
  private int itsDataBound;

  private Action<int> itsCurrentUpSignal;

  public void Setup(bool theLongFlag, int theKnowledgeCurrent, int theAccessCount,
                    Action<int> theCurrentUpSignal)
  {
    itsKnowledgeCurrent = theKnowledgeCurrent;
    itsCurrentUpSignal = theCurrentUpSignal;

    itsKnowledgeBound = theLongFlag ? (itsKnowledgeBoundA + itsKnowledgeBoundB)
                                    : itsKnowledgeBoundA;

    itsKnowledgeBase = new TextAsset[itsKnowledgeBound];

    for(int i = 0; i < itsKnowledgeBoundA; i++)
    {
      itsKnowledgeBase[i] = itsKnowledgeBaseA[i];
    }

    if(theLongFlag)
    {
      for(int i = 0; i < itsKnowledgeBoundB; i++)
      {
        itsKnowledgeBase[itsKnowledgeBoundA + i] = itsKnowledgeBaseB[i];
      }
    }

    LogHandler.DisplayLog("Knowledge Size=" + itsKnowledgeBound);

    if(theAccessCount == 0)
    {
      itsSessionBound = 1;
      itsSessionTable = new int[1] { 0, };
    }
    else
    {
      int theRandomKnowledge, theSampleKnowledge;
      bool[] t1MarkTable = new bool[itsKnowledgeBound];

      itsSessionBound = Min(theAccessCount,
                            Min(Range(8, 12), RoundToInt(itsKnowledgeBound * 0.67f)));
      itsSessionTable = new int[itsSessionBound];

      Array.Fill(itsSessionTable, 0);
      Array.Fill(t1MarkTable, false);

      t1MarkTable[0] = true;

      theRandomKnowledge = itsKnowledgeCurrent;

      for(int i = 0; i < itsSessionBound; i++)
      {
        theRandomKnowledge = (theRandomKnowledge + Range(2, 7)) % itsKnowledgeBound;

        if(t1MarkTable[theRandomKnowledge])
        {
          for(int j = 1; j < itsKnowledgeBound; j++)
          {
            theSampleKnowledge = (theRandomKnowledge + j) % itsKnowledgeBound;
            if(!t1MarkTable[theSampleKnowledge])
            {
              theRandomKnowledge = theSampleKnowledge;
              break;
            }
          }
        }

        itsSessionTable[i] = theRandomKnowledge;
        t1MarkTable[theRandomKnowledge] = true;
      }
    }
  }

  public (int, string) GetData()
  {
    int t1Status = 1;
    string t1Text = ".";

    if(itsSessionLine == 0)
    {
      if(itsSessionCounter < itsSessionBound)
      {
        itsKnowledgeCurrent = itsSessionTable[itsSessionCounter];

        itsCurrentUpSignal(itsKnowledgeCurrent);

        itsDataText = (itsKnowledgeBase[itsKnowledgeCurrent].text)
                      .Split();

        itsDataBound = itsDataText.Length;
      }
      else
      {
        t1Status = 0;
      }
    }

    if(0 < t1Status)
    {
      if(itsSessionLine < itsDataBound)
      {
        t1Text = itsDataText[itsSessionLine];

        if(itsSessionLine < itsDataBound - 1)
        {
          if(itsDataText[itsSessionLine + 1] == ".")
          {
            itsSessionLine++;
          }
          else
          {
            t1Status = 2;
          }
          itsSessionLine++;
        }
        else
        {
          itsSessionCounter++;
          itsSessionLine = 0;
        }
      }
      else
      {
        itsSessionCounter++;
        itsSessionLine = 0;
      }
    }

    return (t1Status, t1Text);
  }
}
