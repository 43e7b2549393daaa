using System;
using UnityEngine;

/// <summary>
/// Holds when the last life was lost, for the life timer.
/// </summary>
public class TimeDisplay : MonoBehaviour
{
    public DateTime lostLifeTimeStamp;
}
