using System.Diagnostics;
using System.Timers;
using UnityEngine;

/// <summary>
/// startTime starts the stopwatch; stopTime stops it and returns the seconds it measured.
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
        stopwatch.Restart();
    }

    public float stopTime()
    {
         stopwatch.Stop();
         seconds = stopwatch.Elapsed.TotalSeconds;
         return (float)seconds;
    }
}
