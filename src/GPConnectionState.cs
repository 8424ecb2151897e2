/// <summary>
/// Connection states from UNCONFIGURED 0 to CONNECTED 3; StanAsset gates its calls on
/// STATE_CONNECTED.
/// </summary>
public enum GPConnectionState
{
	STATE_UNCONFIGURED = 0,
	STATE_DISCONNECTED = 1,
	STATE_CONNECTING = 2,
	STATE_CONNECTED = 3
}
