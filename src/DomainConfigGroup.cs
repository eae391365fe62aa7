/*
 * Collects the twelve inspector-assigned domain configs into the static DomainList in a fixed
 * order and initialises each one when this component wakes.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Core config - Configures core domains
/// </summary>
public class DomainConfigGroup : MonoBehaviour {

	public DomainConfig Accomodation;
	public DomainConfig Employment;
	public DomainConfig Finance;
	public DomainConfig Morals;
	public DomainConfig Attitude;
	public DomainConfig Health;
	public DomainConfig Insurance;
	public DomainConfig Addiction;
	public DomainConfig Network;
	public DomainConfig Family;
	public DomainConfig Friends;
	public DomainConfig Education;
	public static List<DomainConfig> DomainList;

	void Awake() {
		List<DomainConfig> domainList = new List<DomainConfig>();
		domainList.Add(Accomodation);
		domainList.Add(Employment);
		domainList.Add(Finance);
		domainList.Add(Morals);
		domainList.Add(Attitude);
		domainList.Add(Health);
		domainList.Add(Insurance);
		domainList.Add(Addiction);
		domainList.Add(Network);
		domainList.Add(Family);
		domainList.Add(Friends);
		domainList.Add(Education);

		DomainList = domainList;
		// Init reads Translator.Translations, so translations must already be loaded; each Awake
		// builds a new list and replaces the previous one.
		foreach (DomainConfig d in DomainList) {
			d.Init();
		}
	}
}
