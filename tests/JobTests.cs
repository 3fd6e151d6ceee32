using System;
using System.Runtime.InteropServices;
using Xunit;
namespace KIgMindiBD.Tests
{
	// One test a job of KIgMindi, each through a logged-in client.
	public class JobTests : ClientTests
	{
		public JobTests() => Login();

		[Fact]
		public void GenericSendsItsItemsAndDBNullAsOneEmptyItem()
		{
			Assert.Equal(2, client.Generic(new object[] { "a", 2 }, out var dataOut));
			// The company is still null because AsignaEmpresa has not run.
			Assert.Equal(new object[] { "a", 2, "ana", null }, (object[])dataOut);
			Assert.Equal(1, client.Generic(DBNull.Value, out dataOut));
			// DBNull goes out as one empty string, so the count is 1.
			Assert.Equal("", ((object[])dataOut)[0]);
		}

		[Fact]
		public void BuscarFechaServidorReturnsTheServersTime()
		{
			Assert.InRange(client.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
		}

		[Fact]
		public void ActualizarSalidasRecordsTheProgram()
		{
			client.ActualizarSalidas("PRG01");
			// The host runs in this process, so its list can be read directly.
			Assert.Equal(new[] { "PRG01" }, host.Exits);
		}

		[Fact]
		public void BuscarPathProgramaArregloSendsTheProgramsAndTheStrings()
		{
			client.BuscarPathProgramaArreglo(new object[] { "P1", "P2" }, "x=1", "A", "U7", out var dataOut);
			Assert.Equal(new object[] { "P1", "P2", "x=1", "A", "U7", "ana", null }, (object[])dataOut);
		}

		[Fact]
		public void GenerarRMTReturnsTheServersCount()
		{
			Assert.Equal(3, client.GenerarRMT(new object[] { 1, 2, 3 }));
		}

		[Fact]
		public void EjecutarSQLReturnsItsDataWithTheCompanyAssigned()
		{
			Assert.Equal(2, client.EjecutarSQL(new object[] { "SELECT 1", 1 }, out var dataOut, out var error));
			Assert.Equal(new object[] { "SELECT 1", 1, "ana", null }, (object[])dataOut);
			client.AsignaEmpresa(new object[] { "E01", "Empresa uno" });
			client.EjecutarSQL(new object[] { "SELECT 1", 1 }, out dataOut, out error);
			// The echo's last item is now the company, which is the first item given to
			// AsignaEmpresa.
			Assert.Equal("E01", ((object[])dataOut)[3]);
			Assert.Equal("", error);
		}

		[Fact]
		public void ProcedimientosReturnsItsData()
		{
			Assert.Equal(2, client.Procedimientos(new object[] { "SP_A", 5 }, out var dataOut, out _));
			Assert.Equal(new object[] { "SP_A", 5, "ana", null }, (object[])dataOut);
		}

		[Fact]
		public void CargarEmpresasReturnsItsData()
		{
			Assert.Equal(2, client.CargarEmpresas(new object[] { "E01", "E02" }, out var dataOut, out _));
			Assert.Equal(new object[] { "E01", "E02", "ana", null }, (object[])dataOut);
		}

		[Fact]
		public void AS_GetRecordsSendsCommandTextAndParamsAsArraysAndClearsParams()
		{
			object owner = null;
			// Each case pairs Params with what should follow Count, Options and CommandText; the
			// null CommandText shows up as the empty item between "0" and the params.
			foreach (var (param, sent) in new[] { ((object)DBNull.Value, ""), ("7", "7"), (new object[] { "a", "b" }, "a|b") }) {
				var records = param;
				Assert.Equal("dsp|-1|0||" + sent, client.AS_GetRecords("dsp", -1, out var recsOut, 0, null, ref records, ref owner));
				Assert.Equal(sent.Split('|').Length, recsOut);
				// The client leaves Params as "" after each call.
				Assert.Equal("", records);
			}
		}

		[Fact]
		public void AS_ApplyUpdatesTurnsANullResultIntoDBNull()
		{
			object owner = null;
			Assert.Equal(DBNull.Value, client.AS_ApplyUpdates("dsp", "delta", 0, out var errors, ref owner));
			Assert.Equal(0, errors);
		}

		[Fact]
		public void AS_DataRequestSendsItsArrayAndDBNullAsOneEmptyItem()
		{
			Assert.Equal("dsp|a|b", client.AS_DataRequest("dsp", new object[] { "a", "b" }));
			Assert.Equal("dsp|", client.AS_DataRequest("dsp", DBNull.Value));
		}

		[Fact]
		public void AS_GetProviderNamesReturnsTheServersProviders()
		{
			Assert.Equal("dspClientes;dspEmpresas", client.AS_GetProviderNames());
		}

		[Fact]
		public void AS_GetParamsAndAS_RowRequestReturnTheOwnerDataSetByTheServer()
		{
			object owner = "mio";
			Assert.Equal("dsp|mio", client.AS_GetParams("dsp", ref owner));
			Assert.Equal("dsp", owner);
			owner = "mio";
			Assert.Equal("dsp|fila|2|mio", client.AS_RowRequest("dsp", "fila", 2, ref owner));
			Assert.Equal("dsp", owner);
		}

		[Fact]
		public void AS_ExecuteReturnsTheParamsSetByTheServer()
		{
			object param = "", owner = null;
			client.AS_Execute("dsp", "UPDATE X", ref param, ref owner);
			Assert.Equal("UPDATE X", param);
		}

		[Fact]
		public void ACallAfterDisposeRaisesACOMException()
		{
			client.Dispose();
			// A call after Dispose is expected to raise COMException.
			Assert.Throws<COMException>(() => client.BuscarFechaServidor());
		}
	}
}
