/*
 * Base for enemy part animation: Update calls the subclass MoveMotor only while the move flag is
 * set. Sight events from PlayerDistanceTest2, or SetActive(true), turn motion on. Losing sight
 * clears only the active flag, and motion ends when the subclass calls StopMove at its rest pose.
 */
using UnityEngine;

/// <summary>
///	敵の動力制御基本クラス
///	駆動部品以外を全て無効化し、CPU使用量を削減する
/// </summary>
public class EnemyMotor : MonoBehaviour
{
    bool itsActiveFlag = false;
    bool itsMoveFlag = false;

    void Start()
    {
        SetupMotor();

        PlayerDistanceTest2 a_pd_TestComp = GetComponent<PlayerDistanceTest2>();

        a_pd_TestComp?.StartSightTest(SightIn, SightOut, 1.0f);
    }

    protected virtual void SetupMotor()
    {
    }

    private void Update()
    {
        if (itsMoveFlag)
        {
            MoveMotor(itsActiveFlag);
        }
    }

    protected virtual void MoveMotor(bool theActiveFlag)
    {
    }

    /// <summary>
    /// Ignored while active, so a subclass can call it at every rest point and motion stops only
    /// once out of sight.
    /// </summary>
    protected void StopMove()
    {
        if (!itsActiveFlag)
        {
            itsMoveFlag = false;
        }
    }

    private void SightIn()
    {
        itsActiveFlag = true;
        itsMoveFlag = true;
    }

    private void SightOut()
    {
        itsActiveFlag = false;
    }

    public void SetActive(bool theValue)
    {
        itsActiveFlag = theValue;
        if(theValue)
        {
            itsMoveFlag = true;
        }
    }
}
