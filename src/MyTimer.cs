/*
 * Go zeroes the elapsed time and starts the timer. Tick adds delta only while it is running, until
 * elapsed reaches duration. It then stays FINISHED until Go is called again.
 */
using UnityEngine;

public class MyTimer
{
    public enum TIMER_STATE { IDLE, RUN, FINISHED };
    public float duration = 1f; 
    public TIMER_STATE state; 
    public float elapsedTime; 
    public void Tick(float _deltaTimer) 
    {
        switch (state) 
        {
            case TIMER_STATE.IDLE:
                break;
            case TIMER_STATE.RUN:
                // With duration 1 and ticks of 0.4, it finishes on the third tick at elapsed 1.2,
                // which is not clamped.
                elapsedTime += _deltaTimer; if (elapsedTime >= duration)
                {
                    state = TIMER_STATE.FINISHED;
                }
                break;
            case TIMER_STATE.FINISHED:
                break; 
        } 
    }
    public void Go() 
    {
        elapsedTime = 0.0F; state = TIMER_STATE.RUN;
    }
} // class MyTimer
