using System;
using System.Runtime.InteropServices;
using AppServer;
using Xunit;
namespace KIgMindiBD.Tests
{
	public class ErrorPathTests : ClientTests
	{
		// The server goes away after a first call and comes back on the same port.
		private void Restart()
		{
			client.BuscarFechaServidor();
			host.Close();
			host = Host.Start(port);
		}

		[Fact]
		public void AFaultFromTheServerReachesTheCallerAsACOMException()
		{
			Assert.Equal("La sesion no ha iniciado con ProgramLogin", Assert.Throws<COMException>(() => client.GenerarRMT(new object[] { 1, 2 })).Message);
		}

		[Fact]
		public void ProgramLoginAfterTheServerHasGoneReturnsZeroWithTheError()
		{
			client.BuscarFechaServidor();
			host.Close();
			// The test expects 0 here, not the refusal code 1, with the error text filled in.
			Assert.Equal(0, client.ProgramLogin(new object[] { "ana", "secreto" }, out _, out var error));
			Assert.NotEmpty(error);
		}

		[Theory]
		[InlineData("EjecutarSQL")]
		[InlineData("AS_GetRecords")]
		[InlineData("AS_ApplyUpdates")]
		public void ACallAfterTheServerRestartedLogsInAgainAndAnswers(string call)
		{
			Login();
			Restart();
			object param = "a", owner = null;
			switch (call) {
			case "EjecutarSQL":
				Assert.Equal(2, client.EjecutarSQL(new object[] { "SELECT 1", 1 }, out var dataOut, out _));
				Assert.Equal("ana", ((object[])dataOut)[2]);
				break;
			case "AS_GetRecords":
				Assert.Equal("dsp|-1|0|T|a", client.AS_GetRecords("dsp", -1, out _, 0, "T", ref param, ref owner));
				break;
			case "AS_ApplyUpdates":
				Assert.Equal(DBNull.Value, client.AS_ApplyUpdates("dsp", "delta", 0, out _, ref owner));
				break;
			}
			// The test's Login went to the old host, so 1 on the new one means the client logged
			// in again by itself before answering.
			Assert.Equal(1, host.Logins);
		}

		// Mono's WCF reports a session that the server dropped as a TimeoutException.
		[Theory]
		[InlineData("Generic")]
		[InlineData("AS_DataRequest")]
		public void ACallAfterTheServerRestartedThatDoesNotRetryRaisesTheInactivityMessage(string call)
		{
			Login();
			Restart();
			var error = Assert.Throws<COMException>(() => {
				if (call == "Generic")
					client.Generic(new object[] { "a", "b" }, out _);
				else
					client.AS_DataRequest("dsp", new object[] { "a", "b" });
			});
			Assert.EndsWith("El tiempo de inactividad ha sido superado, por favor ingrese nuevamente", error.Message);
			// These calls fail without logging in again on the new host.
			Assert.Equal(0, host.Logins);
		}

		[Fact]
		public void AReconnectAfterARefusedLoginRaisesTheServersError()
		{
			Login("");
			Restart();
			// The test expects the server's refusal of the empty user as the message, not the
			// inactivity message.
			Assert.Equal("Usuario vacio", Assert.Throws<COMException>(() => client.EjecutarSQL(new object[] { "SELECT 1", 1 }, out _, out _)).Message);
		}
	}
}
