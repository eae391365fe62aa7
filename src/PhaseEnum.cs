/// <summary>
/// The five phases of a roadmap; PhaseConfig.L10nName is "txt_" + the name
/// </summary>
public enum PhaseEnum {
	phase_0,
	phase_1,
	phase_2,
	phase_3,
	phase_4
}
