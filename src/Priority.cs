/*
 * Serializable priority inside a pathway that owns its steps; the PDF report only lists steps from
 * completed pathways' priorities with Active set.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[Serializable]
public class Priority
{
    public int PriorityIndex;
    public string PriorityName;
    public string PriorityDescription;
    public bool Active = false;

    public string CustomName = string.Empty;

    public List<Step> Steps = new List<Step>();

    public Priority() { }
    public Priority(int index, string name, string description)
    {
        PriorityIndex = index;
        PriorityName = name;
        PriorityDescription = description;
    }
}//End of class
