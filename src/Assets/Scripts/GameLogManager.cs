/*
 * Runs a seven-row message log. AddLog, OverwriteLog and AddPrompt each store text in the buffer
 * and start LogSequence, which shows buffered lines one by one and scrolls when the rows are full.
 * It then either signals done or waits for a number key and returns it. Only one request runs at a
 * time: while busy, a new request is refused at once through its callback (-1 for prompts), but
 * AppendLog can add lines to the running one. No request is accepted until ActionStart opens the
 * log.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameLogManager : MonoBehaviour
{
    private GameObject itsFrameObject;
    /// <summary>
    /// Rows run from LogLine0 at the top to LogLine6 at the bottom; itsLogLine counts the filled
    /// rows, from 0 to 7.
    /// </summary>
    private UnityEngine.UI.Text[] itsText = new Text[7];
    private Transform itsTextTransform;
    /// <summary>
    /// Holds texts waiting to be shown; LogSequence stops when it reads an empty string.
    /// </summary>
    private RingBuffer<string> itsLogBuffer;
    private int itsLogLine;
    /// <summary>
    /// When true, ActionStart appends the control help; GameStatusOpend sets it from the status
    /// holder.
    /// </summary>
    private bool itsMeddlerMode = true;

    private bool itsBusyFlag = true;
    private bool itsPromptFlag;
    private int itsPromptLimit;
    private System.Action itsDoneSignal;
    private System.Action<int> itsResultSignal;

    /// <summary>
    /// Text colours, indexed by the caller's type from 0 to 3.
    /// </summary>
    private readonly Color[] itsColorTable = {
        new Color(0.4f,0.8f,1.0f),
        new Color(0.2f,0.8f,0.4f),
        new Color(1.0f,1.0f,0.4f),
        new Color(1.0f,0.8f,0.8f)};

    private void Awake()
    {
		Transform theTransform = transform.Find("LogFrame");
		itsFrameObject = theTransform.gameObject;
		itsFrameObject.GetComponent<Image>().sprite = GameSpriteProvider1.GetLogFrame();
        itsFrameObject.SetActive(false);
        itsTextTransform = theTransform.Find("LogText");
        itsText[0] = itsTextTransform.Find("LogLine0").GetComponent<Text>();
        itsText[1] = itsTextTransform.Find("LogLine1").GetComponent<Text>();
        itsText[2] = itsTextTransform.Find("LogLine2").GetComponent<Text>();
        itsText[3] = itsTextTransform.Find("LogLine3").GetComponent<Text>();
        itsText[4] = itsTextTransform.Find("LogLine4").GetComponent<Text>();
        itsText[5] = itsTextTransform.Find("LogLine5").GetComponent<Text>();
        itsText[6] = itsTextTransform.Find("LogLine6").GetComponent<Text>();

        itsLogBuffer = new RingBuffer<string>(10,"");

		NpcDialogManager.SetGameLog(this);
	}

	private void ActionStart()
	{
        itsFrameObject.SetActive(true);
        itsBusyFlag = false;
		// The log stays busy after this call, so the help lines appended below join the same
		// sequence; its done signal calls HomeBaseController.SetBlock(false).
		AddLog(0,"Log Start.",LogOpend);
		if(itsMeddlerMode){
			AppendLog("矢印（又はWASD）キーで基地内を移動します。");
			AppendLog("移動速度は[ . ]キーで加速 [ , ]キーで減速 [ / ]キーで設定を保存します。");
			AppendLog("１〜９の数字キーでエリアを選択し空白キーで出撃します。");
			AppendLog("[esc]キーで開始画面に戻ります。");
			AppendLog("赤文字で指示・質問が表示された場合は､その内容に従って下さい。");
			AppendLog("特に指定の無い限り､質問には数字キーで応答します。");
			AppendLog("--");
		}
	}

    private void LogOpend()
    {
		HomeBaseController.SetBlock(false);
	}

    private void ActionStop()
    {
        // Later requests are refused, but a sequence that is already running still finishes.
        itsBusyFlag = true;
        itsFrameObject.SetActive(false);
    }

    public void GameStatusOpend(GameStatusHolder theStatusHolder)
    {
        itsMeddlerMode = theStatusHolder.GetMeddlerMode();
    }

    public void AddLog(int theType,string theText,System.Action theDoneSignal)
    {
        if (!itsBusyFlag){
            itsDoneSignal = theDoneSignal;
            itsPromptFlag = false;
            itsBusyFlag = true;
            itsLogBuffer.SetData(theText);
            StartCoroutine(LogSequence(theType));
        }else{
			if(Application.isEditor) print("Log duplicate.");
            theDoneSignal();
        }
    }

    public void OverwriteLog(int theType,string theText,System.Action theDoneSignal)
    {
        if (!itsBusyFlag){
            // Stepping back one row makes the new text replace the last shown line: with all seven
            // rows full, itsLogLine goes from 7 to 6 and the text lands in row 6 without
            // scrolling.
            if (0 < itsLogLine) itsLogLine--;
            itsDoneSignal = theDoneSignal;
            itsPromptFlag = false;
            itsBusyFlag = true;
            itsLogBuffer.SetData(theText);
            StartCoroutine(LogSequence(theType));
        }else{
			if(Application.isEditor) print("Log duplicate.");
            theDoneSignal();
        }
	}

    public void AddPrompt(int theType,string theText,int theLimit,System.Action<int> theResultSignal)
    {
        if (!itsBusyFlag){
            itsResultSignal =  theResultSignal;
            // theLimit is the highest answer that will be accepted.
            itsPromptLimit = theLimit;
            itsPromptFlag = true;
            itsBusyFlag = true;
            itsLogBuffer.SetData(theText);
            StartCoroutine(LogSequence(theType));
        }else{
			if(Application.isEditor) print("Log duplicate.");
            theResultSignal(-1);
	    }
    }

    private IEnumerator LogSequence(int theType)
    {
        // Waiting a frame lets lines appended in the same frame join this sequence.
        yield return null;
        while(true){
            string theNextText = itsLogBuffer.GetData();
            if (theNextText.Length == 0) break;
            if (itsLogLine < 7){
                yield return new WaitForSeconds(0.1f);
                itsText[itsLogLine].color = itsColorTable[theType];
		    	itsText[itsLogLine].text = theNextText;
                itsLogLine++;
		    }else{
                // With all rows full, the text block slides up 18 units at 90 per second (about
                // 0.2 s). Each row then takes the next row's text and colour, the block snaps
                // back, and the new text fills the bottom row.
                Vector3 theBasePosition = itsTextTransform.localPosition;
                Vector3 theMovePosition = theBasePosition;

                float theMoveY = 0.0f;
                while(theMoveY < 18.0f){
                    theMoveY += 90.0f*Time.deltaTime;
                    // Skipping the last step keeps the block from overshooting 18 before the
                    // reset.
                    if (theMoveY < 18.0f){
                        theMovePosition.y = theMoveY;
                        itsTextTransform.localPosition = theMovePosition;
                    }
                    yield return null;
                }
                for(int theIndex = 0;theIndex < 6;theIndex++){
                    itsText[theIndex].color = itsText[theIndex+1].color;
            		itsText[theIndex].text = itsText[theIndex+1].text;
                }
                itsText[6].text = "";
                itsTextTransform.localPosition = theBasePosition;
                yield return null;
                itsText[6].color = itsColorTable[theType];
            	itsText[6].text = theNextText;
        	}
        }
        if (itsPromptFlag){
            int theResult = -1;
            while (theResult < 0){
                // Keys count only while the void button is not held; a key above the limit is
                // ignored, e.g. with limit 1, pressing Select2 keeps it waiting.
                if (!Input.GetButton("void")){
		            if(Input.GetButtonDown("Select0")){
                        theResult = 0;
                    }else if(Input.GetButtonDown("Select1")){
                        theResult = 1;
                    }else if(Input.GetButtonDown("Select2")){
                        theResult = 2;
                    }else if(Input.GetButtonDown("Select3")){
                        theResult = 3;
                    }
                    if (itsPromptLimit < theResult) theResult = -1;
    	        }
                yield return null;
            }
            // Busy is cleared before each callback, so the callback can start the next request.
            itsBusyFlag = false;
            itsResultSignal(theResult);
	    }else{
            itsBusyFlag = false;
            itsDoneSignal();
	    }       
    }

    public void AppendLog(string theText)
    {
		// Text is taken only while a request is running; otherwise it is dropped.
		if(itsBusyFlag){
        	itsLogBuffer.SetData(theText);
		}
    }
}
