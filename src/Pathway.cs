/*
 * Serializable pathway record that owns its priorities and completion flag, and copies its
 * localisation key from the shared domain list.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[Serializable]
public class Pathway
{
	public PathwayEnum PathwayName;
	public string L10nName;
	public List<Priority> Priorities = new List<Priority>();

	public bool Completed = false;

	public Pathway() { }
	public Pathway(PathwayEnum pathway){
		PathwayName = pathway;
        // DomainList is indexed by the enum's integer value through PathwayIndex.
        L10nName = DomainConfigGroup.DomainList[PathwayIndex].L10nName;
	}

	public int PathwayIndex{
		get{
			return (int)PathwayName;
		}
	}
}//End of class
