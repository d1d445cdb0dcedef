/*
 * Chooses a session of text assets from a pool and hands out their whitespace-split tokens one per
 * GetData call. Setup builds the pool from list A, adds list B when theLongFlag is set, and fixes
 * the session order. GetData follows that order, raises the callback with each entry's index as
 * the entry loads, and returns status 0 once the session runs out.
 */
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

    // With no prior accesses the session is entry 0 alone. Otherwise entry 0 is marked used so it
    // is never picked.
    if(theAccessCount == 0)
    {
      itsSessionBound = 1;
      itsSessionTable = new int[1] { 0, };
    }
    else
    {
      int theRandomKnowledge, theSampleKnowledge;
      bool[] theMarkTable = new bool[itsKnowledgeBound];

      // The length is the smallest of three values: the access count, a random 8 to 11 (the
      // integer Range excludes its upper bound) and 67% of the pool, rounded. Example: pool 15,
      // access count 20 and a Range result of 9 give min(20, min(9, 10)) = 9 entries.
      itsSessionBound = Min(theAccessCount,
                            Min(Range(8, 12), RoundToInt(itsKnowledgeBound * 0.67f)));
      itsSessionTable = new int[itsSessionBound];

      Array.Fill(itsSessionTable, 0);
      Array.Fill(theMarkTable, false);

      theMarkTable[0] = true;

      theRandomKnowledge = itsKnowledgeCurrent;

      for(int i = 0; i < itsSessionBound; i++)
      {
        // Steps 2 to 6 entries forward with wraparound, and a used slot gives way to the next
        // unused one found scanning forward. For a pool of 2 or more, the length cap leaves an
        // unused entry for every pick.
        theRandomKnowledge = (theRandomKnowledge + Range(2, 7)) % itsKnowledgeBound;

        if(theMarkTable[theRandomKnowledge])
        {
          for(int j = 1; j < itsKnowledgeBound; j++)
          {
            theSampleKnowledge = (theRandomKnowledge + j) % itsKnowledgeBound;
            if(!theMarkTable[theSampleKnowledge])
            {
              theRandomKnowledge = theSampleKnowledge;
              break;
            }
          }
        }

        itsSessionTable[i] = theRandomKnowledge;
        theMarkTable[theRandomKnowledge] = true;
      }
    }
  }

  public (int, string) GetData()
  {
    int theStatus = 1;
    string theText = ".";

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
        theStatus = 0;
      }
    }

    if(0 < theStatus)
    {
      if(itsSessionLine < itsDataBound)
      {
        theText = itsDataText[itsSessionLine];

        if(itsSessionLine < itsDataBound - 1)
        {
          // A "." token after a word is skipped and gives that word status 1; otherwise the status
          // is 2. Tokens A B . C yield (2,A), (1,B) and then (1,C), and the last token ends the
          // entry.
          if(itsDataText[itsSessionLine + 1] == ".")
          {
            itsSessionLine++;
          }
          else
          {
            theStatus = 2;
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

    return (theStatus, theText);
  }
}
