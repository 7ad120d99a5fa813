namespace YellowBarUtils
{
	/// <summary>
	/// The notes of the bottom bar, ranked: a note replaces the one shown only when its value is higher.
	/// </summary>
	public enum BarPriorities
	{
		None = 0,
		Debug = 400,
		NewPatches = 500,
		NewBuilds = 600,
		Updates = 700,
		Attendant = 800,
		NagSmaDays = 900,
		NagSmaExpired = 1000,
		NagEvalDays = 1100,
		NagEvalExpired = 1200,
		NagInvalid = 1300
	}

	/// <summary>
	/// Where the check for a newer product build stands.
	/// </summary>
	public enum CheckForNewBuildsState
	{
		NotChecked,
		NewBuildAvailable,
		NoNewerBuilds,
		ShownInBar
	}
}
