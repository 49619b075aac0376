using System.Diagnostics;
using System.Timers;
using UnityEngine;

/// <summary>
/// startTime and stopTime do not use the stopwatch, and stopTime always returns 1.
/// </summary>
public class Timer : MonoBehaviour
{
    private Stopwatch stopwatch;
    private double seconds;
    private string time;

    void Start()
    {
        stopwatch = new Stopwatch();
    }

    public void startTime()
    {       
    }

    public float stopTime()
    {
         return 1.0f;
    }
}
