/// <summary>
/// Four in-app purchase resolution outcomes, with SUCCESS first at implicit value zero.
/// </summary>
public enum GADInAppResolution
{
	RESOLUTION_SUCCESS,
	RESOLUTION_FAILURE,
	RESOLUTION_INVALID_PRODUCT,
	RESOLUTION_CANCELLED,
}
