using System;
using System.Threading;
using AppServer;
using KIgMindiBD;
using Xunit;
// Mono's configuration system is not safe when several threads read it first, as WCF does when a
// host or channel is built, so the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
namespace KIgMindiBD.Tests
{
	// Each test gets its own stand-in server on a localhost port of its own, and a client set to it.
	public abstract class ClientTests : IDisposable
	{
		private static int lastPort = 27400;
		protected readonly int port = Interlocked.Increment(ref lastPort);
		protected Host host;
		protected readonly KIgMindi client = new KIgMindi();

		protected ClientTests()
		{
			host = Host.Start(port);
			client.Set_Appserver("localhost", port.ToString());
		}

		protected int Login(string user = "ana") => client.ProgramLogin(new object[] { user, "secreto" }, out _, out _);

		public void Dispose()
		{
			client.Dispose();
			host.Close();
		}
	}

	public class LoginTests : ClientTests
	{
		[Fact]
		public void ProgramLoginReturnsTheUserOrTheServersRefusal()
		{
			Assert.Equal(0, client.ProgramLogin(new object[] { "ana", "secreto" }, out var dataOut, out _));
			Assert.Equal("ana", ((object[])dataOut)[0]);
			Assert.Equal(1, client.ProgramLogin(new object[] { "", "secreto" }, out _, out var error));
			Assert.Equal("Usuario vacio", error);
		}
	}
}
