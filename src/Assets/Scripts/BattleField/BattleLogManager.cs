/*
 * Shows queued text in five reused UI rows. AddLog pushes text into a ring buffer. When Update is
 * idle and text is waiting, it starts a 0.2-second slide that moves every row down one slot, then
 * writes the next buffered text into the freed top row. Each shown line hides itself three seconds
 * later. A done callback given to AddLog fires after a slide that leaves the buffer empty.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BattleLogManager : MonoBehaviour {
    [SerializeField] private Transform[] itsLogLine = new Transform[5];

    private RingBuffer<string> itsTextBuffer = new RingBuffer<string>(7, "");
    private Text[] itsLogText   = new Text [5];
    private float[] itsDisplayTime = new float[5];
    private int     itsCurrentLine;
    private float   itsStartTime;
    private bool    itsMoveFlag;

    private Action  itsDoneSignal;

    private void Awake () {
        for (int i = 0; i < 5; ++i) {
            itsLogText[i] = itsLogLine[i].GetComponent<Text>();
            itsDisplayTime[i] = 0f;
        }
    }

    private void Update () {
        if (itsMoveFlag) {
            // Times 5 makes the slide take 0.2 seconds, with progress running from 0 to 1.
            float theProgress = (Time.time - itsStartTime) * 5f;

            if (theProgress < 1f) {
                for (int i = 0; i < 5; ++i) SetPosY(itsLogLine[(itsCurrentLine + i + 5) % 5], i + theProgress);

                return;
            }

            // Adding 4 mod 5 steps the index back one, e.g. 0 becomes 4, so the row that was at
            // the bottom is reused as the new top row.
            itsCurrentLine = (itsCurrentLine + 4) % 5;
            itsLogText[itsCurrentLine].text = itsTextBuffer.GetData();
            itsLogText[itsCurrentLine].enabled = true;
            itsDisplayTime[itsCurrentLine] = Time.time + 3f;

            for (int i = 0; i < 5; ++i) SetPosY(itsLogLine[(itsCurrentLine + i + 5) % 5], i);

            itsMoveFlag = false;

            if (itsTextBuffer.RefDataCount() == 0 && itsDoneSignal != null) {
                Action theSignal = itsDoneSignal;
                itsDoneSignal = null;
                theSignal();
            }

            return;
        } else {
            float currentTime = Time.time;

            if (0 < itsTextBuffer.RefDataCount()) {
                itsStartTime = currentTime;
                itsMoveFlag = true;
            }

            for (int i = 0; i < 5; ++i)
                if (0f < itsDisplayTime[i] && itsDisplayTime[i] < currentTime) {
                    itsLogText[i].enabled = false;
                    itsLogText[i].text = "";
                    itsDisplayTime[i] = 0f;
                }
        }

        void SetPosY (Transform theTransform, float theLinePos) {
            Vector3 thePosition = theTransform.localPosition;
            // Slot 0 sits at y=44 and each slot is 22 lower, so slot 4 is at y=-44.
            thePosition.y = 44f - theLinePos * 22f;
            theTransform.localPosition = thePosition;
        }
    }

    public void AddLog (string theText, Action theDoneSignal) {
        itsTextBuffer.SetData(theText);
        // Only one done signal is held; a later AddLog with a callback replaces an earlier one
        // that has not fired.
        itsDoneSignal = theDoneSignal;
    }

    public void AddLog (string theText) {
        itsTextBuffer.SetData(theText);
    }
}
