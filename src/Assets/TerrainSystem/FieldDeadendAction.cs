/*
 * Dead-end tile that blocks player movement and posts a log message chosen by how many times it
 * has been reached. The block is lifted once the message chain finishes.
 */
using UnityEngine;

public class FieldDeadendAction : MonoBehaviour, IFieldObjectAction
{
    [SerializeField] private GameLogManager itsGameLog;
    private int itsEncountCount;
    
    private void Awake()
    {
        transform.Find("DeadendSign").GetComponent<SpriteRenderer>().sprite = GameSpriteProvider1.GetMap()[71];
    }

    public Vector3 Encounter(int theDirection)
    {
        // Movement stays blocked until DeadEndOut2 runs, which happens only after the first
        // message's callback posts the separator line and that line's callback fires.
        HomeBaseController.SetBlock(true);
        // The first encounter also plays a sound. The 33rd encounter (count 32) gets a distinct
        // message, and every other encounter gets the shorter one.
        if (itsEncountCount == 0)
        {
            itsGameLog.AddLog(0, "通路は基地の外部に続いていますが､これより先には進めません。", DeadEndOut1);
            AudioClipPlayer1.PlayDeadend();
        }
        else if (itsEncountCount == 32)
        {
            itsGameLog.AddLog(2, "ニャーゴ", DeadEndOut1);
        }
        else
        {
            itsGameLog.AddLog(0, "これより先には進めません。", DeadEndOut1);
        }
        itsEncountCount++;

        // A zero vector means this tile moves the player nowhere.
        return Vector3.zero;
    }

    private void DeadEndOut1()
    {
        itsGameLog.AddLog(0, "--", DeadEndOut2);
    }

    private void DeadEndOut2()
    {
        HomeBaseController.SetBlock(false);
    }
}
