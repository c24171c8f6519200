/*
 * Describes one game server: id, name, address and status flags.
 */
namespace weldarel.model {
	public class ServerModel {
		public int  id;
		public string name;
		public string ip;
		public bool newServer;
		public bool playing;
	}	
}
