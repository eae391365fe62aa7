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
        List<PhaseConfig> temp = new List<PhaseConfig>();
        temp.Add(Preparation);
        temp.Add(FourtyEightHours);
        temp.Add(ThreeMonths);
        temp.Add(FirstYear);
        temp.Add(Future);
        PhaseList = temp;
    }
    public static PhaseConfig Item(PhaseEnum nom)
    {
        return PhaseList.Find(x => x.PhaseName == nom);
    }
}
