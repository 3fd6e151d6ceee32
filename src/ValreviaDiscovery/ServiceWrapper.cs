using System.ServiceModel;
namespace ValreviaDiscovery
{
	/// <summary>
	/// Opens a channel of contract T to the application server at net.tcp://host:port/.
	/// </summary>
	public class ServiceWrapper<T>
	{
		public T Channel { get; }

		public ServiceWrapper(string host, string port)
		{
			var factory = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.None), new EndpointAddress("net.tcp://" + host + ":" + port + "/"));
			Channel = factory.CreateChannel();
		}
	}
}
