/*
 * Holds only a public count of bombs, with no behaviour.
 */
using UnityEngine;

public class AirStrikeScript : MonoBehaviour
{
    public int mTotalBombs;
}
