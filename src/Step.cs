using System;

[Serializable]
public class Step
{
    public string name;
    public string PriorityName;
    public string L10PathwayName;
    /// <summary>
    /// The default of -1 places new steps in the report's first phase table.
    /// </summary>
    public int Phase = -1;
    public string StepText;

    public Step() { }
    public Step(string priorityName){
        PriorityName = priorityName;
    }
}//End of class
