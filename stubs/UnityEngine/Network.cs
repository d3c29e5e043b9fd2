// Stand-in for UnityEngine's Network (not the real engine, nor the game's server): Connect dials nothing and reports a connection until Disconnect.
namespace UnityEngine
{
	public enum NetworkPeerType { Disconnected, Server, Client, Connecting }

	public enum NetworkConnectionError { NoError = 0, ConnectionFailed = 15, AlreadyConnectedToServer = 16 }

	public static class Network
	{
		public static NetworkPeerType peerType { get; internal set; }
		public static NetworkConnectionError Connect(string ip, int port, string password)
		{
			peerType = NetworkPeerType.Client;
			return NetworkConnectionError.NoError;
		}
		public static void Disconnect() => peerType = NetworkPeerType.Disconnected;
	}
}
