/*
 * Exposes Turn, which makes this billboard motor appear.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DummyPlayerMotor : BillboardCharacterMotor
{
    public void Turn()
    {
        Appear();
    }
}
