// Stand-in for the application server behind ServiceReference.IKIgMindiWCF, which can't be had
// here: it lets KIgMindi run, and answers every call from what the call received.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using KIgMindiBD.ServiceReference;
namespace AppServer
{
	public class Host : ServiceHost
	{
		public int Logins;
		public readonly List<string> Exits = new List<string>();

		private Host(int port) : base(typeof(StandInServer))
		{
			AddServiceEndpoint(typeof(IKIgMindiWCF), new NetTcpBinding(SecurityMode.None), "net.tcp://localhost:" + port + "/");
		}

		public static Host Start(int port)
		{
			var host = new Host(port);
			host.Open();
			return host;
		}

		public static void Main(string[] args)
		{
			using (Start(int.Parse(args[0]))) {
				Console.WriteLine("Stand-in application server at net.tcp://localhost:" + args[0] + "/; Enter stops it.");
				Console.ReadLine();
			}
		}
	}

	// Mono's WCF sends a FaultException's message only with IncludeExceptionDetailInFaults.
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
	public class StandInServer : IKIgMindiWCF
	{
		private static readonly string[] Providers = { "dspClientes", "dspEmpresas" };
		private string user;
		private object company;

		private static Host Host => (Host)OperationContext.Current.Host;

		private void Check()
		{
			if (user == null)
				throw new FaultException("La sesion no ha iniciado con ProgramLogin");
		}
		// What the call received, followed by the session's user and company.
		private object[] Echo(object[] received)
		{
			Check();
			return received.Concat(new object[] { user, company }).ToArray();
		}
		// The provider name, followed by what the call received, as one string: Mono's WCF drops an
		// operation's known types, so a return of object can't carry an object[] here.
		private string Answer(string provider, params object[] received)
		{
			Check();
			return string.Join("|", new object[] { provider }.Concat(received));
		}

		public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
		{
			pDataOUT = null;
			pStError = "";
			if (string.IsNullOrEmpty(pDataIN[0] as string)) {
				pStError = "Usuario vacio";
				return 1;
			}
			user = (string)pDataIN[0];
			pDataOUT = new object[] { user, OperationContext.Current.SessionId };
			Interlocked.Increment(ref Host.Logins);
			return 0;
		}

		public DateTime BuscarFechaServidor() => DateTime.Now;

		public void ActualizarSalidas(string pStCodProg)
		{
			Check();
			lock (Host.Exits)
				Host.Exits.Add(pStCodProg);
		}

		public void AsignaEmpresa(object[] pDataIN)
		{
			Check();
			company = pDataIN[0];
		}

		public int GenerarRMT(object[] pDataIN)
		{
			Check();
			return pDataIN.Length;
		}

		public int Generic(object[] pDataIN, out object[] pDataOUT)
		{
			pDataOUT = Echo(pDataIN);
			return pDataIN.Length;
		}

		public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
		{
			pDataOUT = Echo(pArrPrograma.Concat(new object[] { pStParams, pStTipUsua, pStCodUsua }).ToArray());
		}

		public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError) => Generic(pDataIN, out pDataOUT, out pStError);
		public int Procedimientos(object[] pDataIn, out object[] pDataOut, out string pStError) => Generic(pDataIn, out pDataOut, out pStError);
		public int CargarEmpresas(object[] pDataIn, out object[] pDataOut, out string pStError) => Generic(pDataIn, out pDataOut, out pStError);
		private int Generic(object[] pDataIN, out object[] pDataOUT, out string pStError)
		{
			pStError = "";
			return Generic(pDataIN, out pDataOUT);
		}

		public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
		{
			Check();
			ErrorCount = 0;
			return null;
		}

		public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
		{
			RecsOut = Params.Length;
			return Answer(ProviderName, new object[] { Count, Options, CommandText }.Concat(Params).ToArray());
		}

		public object AS_DataRequest(string ProviderName, object[] Data) => Answer(ProviderName, Data);

		public object AS_GetProviderNames()
		{
			Check();
			return string.Join(";", Providers);
		}

		public object AS_GetParams(string ProviderName, ref object OwnerData)
		{
			var answer = Answer(ProviderName, OwnerData);
			OwnerData = ProviderName;
			return answer;
		}

		public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
		{
			var answer = Answer(ProviderName, Row, RequestType, OwnerData);
			OwnerData = ProviderName;
			return answer;
		}

		public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
		{
			Check();
			Params = CommandText;
		}
	}
}
