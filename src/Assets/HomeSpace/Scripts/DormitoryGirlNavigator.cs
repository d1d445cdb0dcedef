using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DormitoryGirlNavigator : NpcNavigator
{
    private Action itsDoneSignal;

    public void Escape1a(Action theDoneSignal)
    {
        this.itsDoneSignal = theDoneSignal;
        if (UnityEngine.Random.value < 0.45f)
        {
            this.Escape1u1();
        }
        else
        {
            this.Escape1d1();
        }
    }

    public void Escape1b(Action theDoneSignal)
    {
        this.itsDoneSignal = theDoneSignal;
        this.Escape1bd();
    }

    public void Escape1c(Action theDoneSignal)
    {
        this.itsDoneSignal = theDoneSignal;
        this.Escape1u1();
    }

    private void Escape1u1()
    {
        this.StepEast(5, new Action(this.Escape1u2));
    }

    private void Escape1u2()
    {
        this.StepNorth(4, new Action(this.Escape1u3));
    }

    private void Escape1u3()
    {
        this.StepEast(22, new Action(this.Escape1u4));
    }

    private void Escape1u4()
    {
        this.StepSouth(5, new Action(this.Escape1u5));
    }

    private void Escape1u5()
    {
        this.StepEast(0, new Action(this.Escape1u6));
    }

    private void Escape1u6()
    {
        this.FixDirection();
        this.itsDoneSignal();
    }

    public void Escape1bd()
    {
        this.StepEast(0, new Action(this.Escape1d1));
    }

    private void Escape1d1()
    {
        this.StepSouth(6, new Action(this.Escape1d2));
    }

    private void Escape1d2()
    {
        this.StepEast(27, new Action(this.Escape1d3));
    }

    private void Escape1d3()
    {
        this.StepNorth(5, new Action(this.Escape1d4));
    }

    private void Escape1d4()
    {
        this.StepEast(0, new Action(this.Escape1d5));
    }

    private void Escape1d5()
    {
        this.FixDirection();
        this.itsDoneSignal();
    }

    public void Escape2a(Action theDoneSignal)
    {
        this.itsDoneSignal = theDoneSignal;
        this.StepSouth(5, new Action(this.Escape2a2));
    }

    private void Escape2a2()
    {
        this.StepWest(27, new Action(this.Escape2a3));
    }

    private void Escape2a3()
    {
        this.StepNorth(6, new Action(this.Escape2a4));
    }

    private void Escape2a4()
    {
        this.StepWest(0, new Action(this.Escape2a5));
    }

    private void Escape2a5()
    {
        this.FixDirection();
        this.itsDoneSignal();
    }

    public void Escape2b(Action theDoneSignal)
    {
        this.itsDoneSignal = theDoneSignal;
        this.StepNorth(5, new Action(this.Escape2b2));
    }

    private void Escape2b2()
    {
        this.StepWest(22, new Action(this.Escape2b3));
    }

    private void Escape2b3()
    {
        this.StepSouth(4, new Action(this.Escape2b4));
    }

    private void Escape2b4()
    {
        this.StepWest(5, new Action(this.Escape2b5));
    }

    private void Escape2b5()
    {
        this.FixDirection();
        this.itsDoneSignal();
    }
}
