/*
 * Pairs a target Transform with a flag saying whether it is free.
 */
using UnityEngine;

public class SPData
{
    public bool isFree;
    public Transform targetPos;
}
