/*
 * Holds static helpers shared by the gameplay scripts. Pausing works only through timeScale:
 * pauseGame sets it to 0, isPaused checks for exactly 0, and _sync builds on that check to hold
 * frame loops still while paused. The coroutines here are started on the caller's MonoBehaviour,
 * so they stop when that owner's coroutines are stopped or it is disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Methods
{
    // Both ends included: (17, 20) gives 17 to 20.
    public static int getRandomNumber(int min, int max)
    {
        return Random.Range(min, max + 1);
    }

    public static void playSound(AudioSource sound)
    {
        // A null source or emitter is skipped, so objects without sound or particles can call
        // these freely.
        if (sound != null)
            sound.Play();
    }

    public static void stopSound(AudioSource sound)
    {
        if (sound != null)
            sound.Stop();
    }

    public static void emitParticles(ParticleEmitter emitter, bool emit)
    {
        if (emitter != null)
            emitter.emit = emit;
    }

    public static HudScript getHud()
    {
        return Constants.getHud();
    }

    public static GameObject getPlayer()
    {
        return GameObject.FindGameObjectWithTag("Player");
    }

    public static bool isPaused()
    {
        // Only exactly zero counts, so the 0.1 slow motion of a shark kill shot is not a pause.
        return Time.timeScale == 0;
    }

    public static void pauseGame()
    {
        Time.timeScale = 0;
    }

    // Yielded by frame loops: one frame, then held while the game is paused.
    public static Coroutine _sync(MonoBehaviour owner)
    {
        // The wait runs on the owner, so stopping the owner's coroutines ends it too.
        return owner.StartCoroutine(nextFrame());
    }

    static IEnumerator nextFrame()
    {
        // This one frame is waited even when the game is not paused.
        yield return null;
        while (isPaused())
            yield return null;
    }

    public static void lookAtTarget(MonoBehaviour owner, GameObject rotateObject, GameObject target, float speed, bool rotateY)
    {
        // The turning routine has no end of its own and runs until the owner's coroutines stop.
        if (rotateObject != null)
            owner.StartCoroutine(turnToTarget(rotateObject.transform, target.transform, speed, rotateY));
    }

    static IEnumerator turnToTarget(Transform rotateObject, Transform target, float speed, bool rotateY)
    {
        while (true)
        {
            Vector3 direction = target.position - rotateObject.position;
            if (rotateY)
                direction.y = 0;
            // Each frame covers speed times deltaTime of the remaining turn, so speed 3 at 60
            // frames a second closes 5% per frame. Zeroing y keeps the turn level, and while
            // paused deltaTime is 0, so nothing turns.
            rotateObject.rotation = Quaternion.Slerp(rotateObject.rotation, Quaternion.LookRotation(direction), speed * Time.deltaTime);
            yield return null;
        }
    }

    // Every subset of the characters, by bitmask order: "01" gives "", "0", "1", "01".
    public static List<string> generateSubset(string chars)
    {
        List<string> subsets = new List<string>();
        // There is one mask per subset, 2 to the power of the length, so 3 characters give 8
        // strings.
        for (int mask = 0; mask < 1 << chars.Length; mask++)
        {
            string subset = "";
            for (int i = 0; i < chars.Length; i++)
                if ((mask & 1 << i) != 0)
                    subset += chars[i];
            subsets.Add(subset);
        }
        return subsets;
    }
}
