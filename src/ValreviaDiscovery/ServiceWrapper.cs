using System.ServiceModel;
namespace ValreviaDiscovery
{
	/// <summary>
	/// Opens a channel of contract T to the application server at net.tcp://valueA:valueB/,
	/// valueA being the host and valueB the port.
	/// </summary>
	public class ServiceWrapper<T>
	{
		public T Channel { get; }

		public ServiceWrapper(string valueA, string valueB)
		{
			var factory = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.None), new EndpointAddress("net.tcp://" + valueA + ":" + valueB + "/"));
			Channel = factory.CreateChannel();
		}
	}
}
