/// <summary>
/// Int-backed activity result codes, with OK at -1, CANCELED at 0 and FIRST_USER at 1.
/// </summary>
public enum AdroidActivityResultCodes : int
{		
	RESULT_OK = -1,
	RESULT_CANCELED = 0,
	RESULT_FIRST_USER = 1
}
