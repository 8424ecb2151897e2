/// <summary>
/// Gender values with Unknown declared first, so Unknown is the default zero value.
/// </summary>
public enum GoogleGender
{
	Unknown,
	Male,
	Female
}
