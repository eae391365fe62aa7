/*
 * Unity component that gathers its five inspector-set phase configs into one static list on Awake,
 * so Item can look a config up by phase from anywhere.
 */
using System.Collections.Generic;
using UnityEngine;

public class PhaseConfigGroup : MonoBehaviour
{
    public PhaseConfig Preparation;
    public PhaseConfig FourtyEightHours;
    public PhaseConfig ThreeMonths;
    public PhaseConfig FirstYear;
    public PhaseConfig Future;

    public static List<PhaseConfig> PhaseList;
    void Awake()
    {
        List<PhaseConfig> phaseList = new List<PhaseConfig>();
        phaseList.Add(Preparation);
        phaseList.Add(FourtyEightHours);
        phaseList.Add(ThreeMonths);
        phaseList.Add(FirstYear);
        phaseList.Add(Future);
        // Each Awake replaces the shared list, so the last instance to wake wins.
        PhaseList = phaseList;
    }
    public static PhaseConfig Item(PhaseEnum phaseName)
    {
        // Returns null when no config matches; throws if called before any Awake has set
        // PhaseList.
        return PhaseList.Find(x => x.PhaseName == phaseName);
    }
}
