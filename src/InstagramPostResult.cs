/// <summary>
/// Post outcomes: RESULT_OK is 0, followed by four failure cases ending with INTERNAL_EXCEPTION.
/// </summary>
public enum InstagramPostResult {
	RESULT_OK,
	NO_APPLICATION_INSTALLED,
    USER_CANCELLED,
    SYSTEM_VERSION_ERROR,
    INTERNAL_EXCEPTION
}
