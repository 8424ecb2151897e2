/// <summary>
/// Int-backed delivery modes RELIABLE 0 and UNRELIABLE 1, matching GP_RTM_MessageType.
/// </summary>
public enum GP_RTM_PackageType : int
{
	RELIABLE = 0,
	UNRELIABLE = 1
}
