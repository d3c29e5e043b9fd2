/// <summary>
/// Lazily created singleton that joins one fixed remote host through Unity's legacy Network API.
/// GetInstance builds the single instance on its first call. ConnectToServer attempts a connection
/// only while this peer is disconnected. DisconnectFromServer closes whatever connection or server
/// is open.
/// </summary>
[System.Serializable]
public class NetworkManagerScript
{
	[System.NonSerialized]
	private static NetworkManagerScript Instance;
	[System.NonSerialized]
	private static string remoteIP = "192.168.0.21";
	[System.NonSerialized]
	private static int remotePort = 25000;
	[System.NonSerialized]
	private static string password = "<server-password>";
	
	private NetworkManagerScript() : 
		base()
	{
	}
	
	public static  NetworkManagerScript GetInstance()
	{
		if (NetworkManagerScript.Instance == null)
		{
			NetworkManagerScript.Instance = new NetworkManagerScript();
		}
		return NetworkManagerScript.Instance;
	}
	
	public virtual  void ConnectToServer()
	{
		// Skipping the call when this peer is already a client or server avoids a second connect
		// attempt.
		if (UnityEngine.Network.peerType == UnityEngine.NetworkPeerType.Disconnected)
		{
			UnityEngine.NetworkConnectionError netConnError = UnityEngine.Network.Connect(NetworkManagerScript.remoteIP, NetworkManagerScript.remotePort, NetworkManagerScript.password);
		}
		
	}
	
	public virtual  void DisconnectFromServer()
	{
		UnityEngine.Network.Disconnect();
	}
}
