/// <summary>
/// The twelve domains, in the order DomainConfigGroup lists them
/// </summary>
public enum PathwayEnum {
	Accomodation,
	Employment,
	Finance,
	Morals,
	Attitude,
	Health,
	Insurance,
	Addiction,
	Network,
	Family,
	Friends,
	Education
}
