// Does a COM client's part: Example.exe HOST PORT USER PASSWORD
using System;
using KIgMindiBD;
namespace Example
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			// args must hold host, port, user and password in that order; the client is disposed
			// when the block ends.
			using (var client = new KIgMindi()) {
				client.Set_Appserver(args[0], args[1]);
				Console.WriteLine("ProgramLogin: " + client.ProgramLogin(new object[] { args[2], args[3] }, out var login, out var error) + " " + Show(login) + " " + error);
				Console.WriteLine("BuscarFechaServidor: " + client.BuscarFechaServidor());
				Console.WriteLine("EjecutarSQL: " + client.EjecutarSQL(new object[] { "SELECT 1", 1 }, out var rows, out error) + " " + Show(rows) + " " + error);
				// Params and OwnerData are passed by ref, so they must be variables.
				object param = "1", owner = null;
				Console.WriteLine("AS_GetRecords: " + Show(client.AS_GetRecords("dspClientes", -1, out var recs, 0, "SELECT * FROM CLIENTES", ref param, ref owner)) + " RecsOut=" + recs);
			}
		}

		/// <summary>
		/// An object[] prints as its items in brackets, so { "ana", 5 } gives "[ana, 5]"; anything
		/// else goes through Convert.ToString, which gives "" for null.
		/// </summary>
		private static string Show(object value) => value is object[] items ? "[" + string.Join(", ", items) + "]" : Convert.ToString(value);
	}
}
