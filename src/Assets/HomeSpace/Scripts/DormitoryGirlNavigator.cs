/*
 * Moves an NPC along fixed grid routes by chaining step calls: each method issues one
 * StepEast/StepNorth/StepSouth/StepWest call and passes the next method as its completion
 * callback. The last method of each chain calls FixDirection and then the stored done signal. The
 * four public entry points store the caller's callback in itsDoneSignal and start a route.
 * Escape2a and Escape2b retrace the two eastward routes in reverse. A new entry call replaces any
 * callback still pending from an earlier route.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DormitoryGirlNavigator : NpcNavigator
{
    private Action itsDoneSignal;

    public void Escape1a(Action theDoneSignal)
    {
        itsDoneSignal = theDoneSignal;
        // Random.value lies in [0, 1], so roughly 45% of calls take the northern route (east 5,
        // north 4, east 22, south 5) and the rest take the southern one (south 6, east 27, north
        // 5).
        if (UnityEngine.Random.value < 0.45f)
        {
            Escape1u1();
        }
        else
        {
            Escape1d1();
        }
    }

    public void Escape1b(Action theDoneSignal)
    {
        itsDoneSignal = theDoneSignal;
        Escape1bd();
    }

    public void Escape1c(Action theDoneSignal)
    {
        itsDoneSignal = theDoneSignal;
        Escape1u1();
    }

    private void Escape1u1()
    {
        StepEast(5, Escape1u2);
    }

    private void Escape1u2()
    {
        StepNorth(4, Escape1u3);
    }

    private void Escape1u3()
    {
        StepEast(22, Escape1u4);
    }

    private void Escape1u4()
    {
        StepSouth(5, Escape1u5);
    }

    private void Escape1u5()
    {
        StepEast(0, Escape1u6);
    }

    private void Escape1u6()
    {
        FixDirection();
        itsDoneSignal();
    }

    /// <summary>
    /// Unlike the other public entry points, this one does not assign itsDoneSignal, so Escape1d5
    /// calls whatever callback an earlier entry call stored.
    /// </summary>
    public void Escape1bd()
    {
        StepEast(0, Escape1d1);
    }

    private void Escape1d1()
    {
        StepSouth(6, Escape1d2);
    }

    private void Escape1d2()
    {
        StepEast(27, Escape1d3);
    }

    private void Escape1d3()
    {
        StepNorth(5, Escape1d4);
    }

    private void Escape1d4()
    {
        StepEast(0, Escape1d5);
    }

    private void Escape1d5()
    {
        FixDirection();
        itsDoneSignal();
    }

    public void Escape2a(Action theDoneSignal)
    {
        itsDoneSignal = theDoneSignal;
        // Runs Escape1d's legs backwards: south 5, west 27, north 6 undoes north 5, east 27, south
        // 6.
        StepSouth(5, Escape2a2);
    }

    private void Escape2a2()
    {
        StepWest(27, Escape2a3);
    }

    private void Escape2a3()
    {
        StepNorth(6, Escape2a4);
    }

    private void Escape2a4()
    {
        StepWest(0, Escape2a5);
    }

    private void Escape2a5()
    {
        FixDirection();
        itsDoneSignal();
    }

    public void Escape2b(Action theDoneSignal)
    {
        itsDoneSignal = theDoneSignal;
        // Runs Escape1u's legs backwards: north 5, west 22, south 4, west 5 undoes east 5, north
        // 4, east 22, south 5.
        StepNorth(5, Escape2b2);
    }

    private void Escape2b2()
    {
        StepWest(22, Escape2b3);
    }

    private void Escape2b3()
    {
        StepSouth(4, Escape2b4);
    }

    private void Escape2b4()
    {
        StepWest(5, Escape2b5);
    }

    private void Escape2b5()
    {
        FixDirection();
        itsDoneSignal();
    }
}
