/// <summary>
/// Message delivery modes Reliable 0 and Unreliable 1, the same values as GP_RTM_PackageType.
/// </summary>
public enum GP_RTM_MessageType {
	Reliable = 0,
	Unreliable = 1
}
