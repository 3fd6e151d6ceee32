/*
 * Exposes a WCF service to COM clients. Members of IKIgMindi and Midas.IAppServer turn COM
 * variants into object arrays, forward the call over the channel in com, and convert WCF failures
 * into COMException. Set_Appserver opens the channel, and ProgramLogin records the login payload.
 * AS_ApplyUpdates, AS_GetRecords, AS_DataRequest, AS_GetProviderNames, AS_GetParams, AS_RowRequest
 * and EjecutarSQL react to a lost connection by calling InicializaServer and retrying the call
 * once. The other members report the failure using the session-expired text in Message. Dispose
 * closes the channel, or aborts it if it has faulted.
 */
using System;
using ValreviaDiscovery;
using System.Runtime.InteropServices;
namespace KIgMindiBD
{
	/// <summary>
	/// AutoDual exposes the class's own members to COM as a dual interface. ProgId lets late-bound
	/// clients create the object by name.
	/// </summary>
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual), System.Runtime.InteropServices.Guid("EDB5DBD6-A969-45D6-8492-8D5FA4660D20"), System.Runtime.InteropServices.ProgId("KIgMindiBD.KIgMindi"), System.Runtime.InteropServices.ComVisible(true)]
	public class KIgMindi : IKIgMindi, Midas.IAppServer, IDisposable
	{
		/// <summary>
		/// Session-expired text used in errors for dropped or timed-out connections in members that
		/// do not reconnect.
		/// </summary>
		private string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";
		/// <summary>
		/// Channel proxy that every member calls through. It stays null until Set_Appserver runs,
		/// so any earlier call fails with a NullReferenceException wrapped in a COMException.
		/// </summary>
		private ServiceReference.IKIgMindiWCF com = null;

		/// <summary>
		/// Payload of the last ProgramLogin call, replayed by InicializaServer after a reconnect.
		/// </summary>
		private object g_data_in;
		/// <summary>
		/// Receives the outputs of the replayed login; nothing else reads it.
		/// </summary>
		private object g_data_out;

		/// <summary>
		/// Receives the error text of the replayed login, which becomes the COMException message
		/// when that login returns 1.
		/// </summary>
		private string g_Txterror;
		/// <summary>
		/// Host and port saved by Set_Appserver so that InicializaServer can reopen the same
		/// endpoint.
		/// </summary>
		private string g_host;
		private string g_port;
		/// <summary>
		/// Reconnects and logs in again using the saved host, port and login payload. It depends on
		/// Set_Appserver and ProgramLogin having run earlier. Because ProgramLogin returns 0 for
		/// connection failures, only a result of 1 stops the reconnect here.
		/// </summary>
		private void InicializaServer()
		{
			Set_Appserver(g_host, g_port);
			if (ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1) {
				throw new COMException(g_Txterror);
			}
		}

		public void Set_Appserver(string valueA, string valueB)
		{
			g_host = valueA;
			g_port = valueB;
			// The previous channel, often dropped or faulted by the time a reconnect replaces it, is
			// aborted once the new one is open.
			var previous = com;
			com = new ServiceWrapper<ServiceReference.IKIgMindiWCF>(valueA, valueB).Channel;
			if (previous != null)
				((System.ServiceModel.IClientChannel)previous).Abort();
		}
		private void OnChannelFaulted(object sender, EventArgs e)
		{

		}
		#region Implementacion Interfaz IAppServer

		public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
		{
			object _AS_ApplyUpdates = null;
			// FaultException derives from CommunicationException, so its catch must come first.
			// Otherwise server-side faults would trigger a reconnect. TimeoutException is not a
			// CommunicationException, which is why it has its own handler.
			try {
				_AS_ApplyUpdates = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
				// A null result is returned as DBNull.Value, so the COM client gets a Null variant
				// rather than an empty one.
				if (_AS_ApplyUpdates == null)
					return DBNull.Value;
				return _AS_ApplyUpdates;
			} catch (System.ServiceModel.FaultException ex) {
				throw new COMException(ex.Message);
			} catch (System.ServiceModel.CommunicationException ex) {
				// Retries once on a fresh session. An exception thrown by InicializaServer or by
				// the retried call is not caught here and leaves the method unchanged.
				InicializaServer();
				_AS_ApplyUpdates = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
				if (_AS_ApplyUpdates == null)
					return DBNull.Value;
				return _AS_ApplyUpdates;
			} catch (TimeoutException ex) {
				InicializaServer();
				_AS_ApplyUpdates = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
				if (_AS_ApplyUpdates == null)
					return DBNull.Value;
				return _AS_ApplyUpdates;
			} catch (Exception ex) {
				throw new COMException(ex.GetType().FullName + ex.Message);
			}
		}

		public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
		{
			// The null and DBNull substitutions give the service concrete values to serialize.
			if (CommandText == null) {
				CommandText = "";
			}
			if (Params is DBNull) {
				Params = "";
			}
			object[] _Params;
			// The service expects an array. A scalar is wrapped, so Params = 5 becomes {5}, and a
			// DBNull becomes {""}.
			if (Params is object[]) {
				_Params = (object[])Params;
			} else {
				_Params = new object[1];
				_Params[0] = Params;
			}

			object _AS_GetRecords = null;
			try {
				_AS_GetRecords = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref _Params, ref OwnerData);
				// On success the caller's Params is reset to an empty string. The array the
				// service returns through _Params is not copied back.
				Params = "";
				return _AS_GetRecords;
			} catch (System.ServiceModel.FaultException ex) {
				throw new COMException(ex.Message);
			} catch (System.ServiceModel.CommunicationException ex) {
				InicializaServer();
				_AS_GetRecords = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref _Params, ref OwnerData);
				Params = "";
				return _AS_GetRecords;
			} catch (TimeoutException ex) {
				InicializaServer();
				_AS_GetRecords = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref _Params, ref OwnerData);
				Params = "";
				return _AS_GetRecords;
			} catch (Exception ex) {
				throw new COMException(ex.GetType().FullName + ex.Message);
			}
		}
		public object AS_DataRequest(string ProviderName, object Data)
		{
			object[] _Data;
			// The cast is outside the try, so a non-array Data raises a plain InvalidCastException
			// instead of a COMException.
			if (!(Data is DBNull)) {
				_Data = (object[])Data;
			} else {
				_Data = new object[1];
				_Data[0] = "";
			}
			try {
				return com.AS_DataRequest(ProviderName, _Data);
			} catch (System.ServiceModel.FaultException ex) {
				throw new COMException(ex.Message);
			} catch (System.ServiceModel.CommunicationException ex) {
				InicializaServer();
				return com.AS_DataRequest(ProviderName, _Data);
			} catch (TimeoutException ex) {
				// Here a timeout is not retried; the caller gets the exception type name followed
				// by the session-expired text.
				throw new COMException(ex.GetType().FullName + Message);
			} catch (Exception ex) {
				throw new COMException(ex.GetType().FullName + ex.Message);
			}
		}
		public object AS_GetProviderNames()
		{
			try {
				return com.AS_GetProviderNames();
			} catch (System.ServiceModel.FaultException ex) {
				throw new COMException(ex.Message);
			} catch (System.ServiceModel.CommunicationException ex) {
				InicializaServer();
				return com.AS_GetProviderNames();
			} catch (TimeoutException ex) {
				throw new COMException(ex.GetType().FullName + Message);
			} catch (Exception ex) {
				throw new COMException(ex.GetType().FullName + ex.Message);
			}
		}
		public object AS_GetParams(string ProviderName, ref object OwnerData)
		{
			try {
				return com.AS_GetParams(ProviderName, ref OwnerData);
			} catch (System.ServiceModel.FaultException ex) {
				throw new COMException(ex.Message);
			} catch (System.ServiceModel.CommunicationException ex) {
				InicializaServer();
				return com.AS_GetParams(ProviderName, ref OwnerData);
			} catch (TimeoutException ex) {
				throw new COMException(ex.GetType().FullName + Message);
			} catch (Exception ex) {
				throw new COMException(ex.GetType().FullName + ex.Message);
			}
		}
		public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
		{
			try {
				return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
			} catch (System.ServiceModel.FaultException ex) {
				throw new COMException(ex.Message);
			} catch (System.ServiceModel.CommunicationException ex) {
				InicializaServer();
				return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
			} catch (TimeoutException ex) {
				throw new COMException(ex.GetType().FullName + Message);
			} catch (Exception ex) {
				throw new COMException(ex.GetType().FullName + ex.Message);
			}
		}
		/// <summary>
		/// AS_Execute never reconnects. A communication failure is reported with the WCF message
		/// itself.
		/// </summary>
		public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
		{
			try {
				com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
			} catch (System.ServiceModel.FaultException ex) {
				throw new COMException(ex.Message);
			} catch (System.ServiceModel.CommunicationException ex) {
				throw new COMException(ex.Message);
			} catch (TimeoutException ex) {
				throw new COMException(ex.GetType().FullName + Message);
			} catch (Exception ex) {
				throw new COMException(ex.GetType().FullName + ex.Message);
			}
		}
		#endregion

		#region Implementacion Interfaz IKIgMindi
		/// <summary>
		/// Returns the service's result code and forwards its output array and error text.
		/// </summary>
		public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
		{
			try {
				// The payload is stored before the cast so that InicializaServer can replay it on
				// later reconnects.
				g_data_in = p_data_in;
				var p_data_in_inner = (object[])p_data_in;
				var l_ProgramLogin = com.ProgramLogin(p_data_in_inner, out var p_data_out_inner, out p_txtError);
				p_data_out = p_data_out_inner;
				return l_ProgramLogin;
			} catch (System.ServiceModel.FaultException ex) {
				throw new COMException(ex.Message);
			} catch (System.ServiceModel.CommunicationException ex) {
				// A connection failure or timeout is not thrown. The method returns 0, sets
				// p_data_out to the boxed integer 0, and puts the WCF message in p_txtError.
				p_data_out = 0;
				p_txtError = ex.Message;
				return 0;
			} catch (TimeoutException ex) {
				p_data_out = 0;
				p_txtError = ex.Message;
				return 0;
			} catch (Exception ex) {
				throw new COMException(ex.Message);
			}
		}
		#endregion

		#region Generico Complejo
		/// <summary>
		/// A DBNull input is replaced by {""}; any other value must be an object array. The cast
		/// happens before the try, so a wrong type is not converted to a COMException.
		/// </summary>
		public int Generic(object pDataIN, out object pDataOUT)
		{
			object[] _DataIn;
			if (pDataIN is DBNull) {
				_DataIn = new object[1];
				_DataIn[0] = "";
			} else {
				_DataIn = (object[])pDataIN;
			}

			try {
				var _Generic = com.Generic(_DataIn, out var _DataOUT);
				pDataOUT = _DataOUT;
				return _Generic;
			} catch (System.ServiceModel.FaultException ex) {
				throw new COMException(ex.Message);
			} catch (System.ServiceModel.CommunicationException ex) {
				// Connection loss is not retried here. The caller gets the exception type name
				// joined to the session-expired text.
				throw new COMException(ex.GetType().FullName + Message);

			} catch (TimeoutException ex) {
				throw new COMException(ex.GetType().FullName + Message);
			} catch (Exception ex) {
				throw new COMException(ex.GetType().FullName + ex.Message);
			}

		}
		public DateTime BuscarFechaServidor()
		{
			try {
				return com.BuscarFechaServidor();
			} catch (System.ServiceModel.FaultException ex) {
				throw new COMException(ex.Message);
			} catch (System.ServiceModel.CommunicationException ex) {
				// From here on, messages separate the exception type name and the text with two
				// spaces; the earlier members concatenate them directly.
				throw new COMException(ex.GetType().FullName + "  " + Message);
			} catch (TimeoutException ex) {
				throw new COMException(ex.GetType().FullName + "  " + Message);
			} catch (Exception ex) {
				throw new COMException(ex.GetType().FullName + "  " + ex.Message);
			}
		}
		public void ActualizarSalidas(string pStCodProg)
		{
			try {
				com.ActualizarSalidas(pStCodProg);
			} catch (System.ServiceModel.FaultException ex) {
				throw new COMException(ex.Message);
			} catch (System.ServiceModel.CommunicationException ex) {
				throw new COMException(ex.GetType().FullName + "  " + Message);
			} catch (TimeoutException ex) {
				throw new COMException(ex.GetType().FullName + "  " + Message);
			} catch (Exception ex) {
				throw new COMException(ex.GetType().FullName + "  " + ex.Message);
			}
		}
		public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT)
		{
			try {
				// The cast happens inside the try, so a non-array argument reaches the last catch.
				// It is reported as "System.InvalidCastException" plus its message.
				var _pArrPrograma = (object[])pArrPrograma;
				com.BuscarPathProgramaArreglo(_pArrPrograma, pStParams, pStTipUsua, pStCodUsua, out var _pDataOUT);
				pDataOUT = _pDataOUT;
			} catch (System.ServiceModel.FaultException ex) {
				throw new COMException(ex.Message);
			} catch (System.ServiceModel.CommunicationException ex) {
				throw new COMException(ex.GetType().FullName + "  " + Message);
			} catch (TimeoutException ex) {
				throw new COMException(ex.GetType().FullName + "  " + Message);
			} catch (Exception ex) {
				throw new COMException(ex.GetType().FullName + "  " + ex.Message);
			}
		}

		public int GenerarRMT(object pDataIN)
		{
			try {
				var _pDataIN = (object[])pDataIN;
				return com.GenerarRMT(_pDataIN);
			} catch (System.ServiceModel.FaultException ex) {
				throw new COMException(ex.Message);
			} catch (System.ServiceModel.CommunicationException ex) {
				throw new COMException(ex.GetType().FullName + "  " + Message);
			} catch (TimeoutException ex) {
				throw new COMException(ex.GetType().FullName + "  " + Message);
			} catch (Exception ex) {
				throw new COMException(ex.GetType().FullName + "  " + ex.Message);
			}
		}

		public void AsignaEmpresa(object pDataIN)
		{
			try {
				var _pDataIN = (object[])pDataIN;
				com.AsignaEmpresa(_pDataIN);
			} catch (System.ServiceModel.FaultException ex) {
				throw new COMException(ex.Message);
			} catch (System.ServiceModel.CommunicationException ex) {
				throw new COMException(ex.GetType().FullName + "  " + Message);
			} catch (TimeoutException ex) {
				throw new COMException(ex.GetType().FullName + "  " + Message);
			} catch (Exception ex) {
				throw new COMException(ex.GetType().FullName + "  " + ex.Message);
			}
		}
		/// <summary>
		/// Like AS_ApplyUpdates, this method retries once after InicializaServer on a connection
		/// loss or timeout. Exceptions thrown during the retry propagate unchanged.
		/// </summary>
		public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError)
		{
			try {
				var _pDataIN = (object[])pDataIN;
				var _EjecutarSQL = com.EjecutarSQL(_pDataIN, out var _pDataOUT, out pStError);
				pDataOUT = _pDataOUT;
				return _EjecutarSQL;
			} catch (System.ServiceModel.FaultException ex) {
				throw new COMException(ex.Message);
			} catch (System.ServiceModel.CommunicationException ex) {
				InicializaServer();
				// The payload is cast again because the variable declared in the try block is out
				// of scope in the catch.
				var _pDataIN = (object[])pDataIN;
				var _EjecutarSQL = com.EjecutarSQL(_pDataIN, out var _pDataOUT, out pStError);
				pDataOUT = _pDataOUT;
				return _EjecutarSQL;
			} catch (TimeoutException ex) {
				InicializaServer();
				var _pDataIN = (object[])pDataIN;
				var _EjecutarSQL = com.EjecutarSQL(_pDataIN, out var _pDataOUT, out pStError);
				pDataOUT = _pDataOUT;
				return _EjecutarSQL;
			} catch (Exception ex) {
				throw new COMException(ex.GetType().FullName + "  " + ex.Message);
			}
		}
		public int Procedimientos(object pDataIn, out object pDataOut, out string pStError)
		{
			try {
				var _pDataIN = (object[])pDataIn;
				var _Procedimientos = com.Procedimientos(_pDataIN, out var _pDataOUT, out pStError);
				pDataOut = _pDataOUT;
				return _Procedimientos;
			} catch (System.ServiceModel.FaultException ex) {
				throw new COMException(ex.Message);
			} catch (System.ServiceModel.CommunicationException ex) {
				throw new COMException(ex.GetType().FullName + "  " + Message);
			} catch (TimeoutException ex) {
				throw new COMException(ex.GetType().FullName + "  " + Message);
			} catch (Exception ex) {
				throw new COMException(ex.GetType().FullName + "  " + ex.Message);
			}
		}
		public int CargarEmpresas(object pDataIn, out object pDataOut, out string pStError)
		{

			try {
				var _pDataIN = (object[])pDataIn;
				var _CargarEmpresas = com.CargarEmpresas(_pDataIN, out var _pDataOUT, out pStError);
				pDataOut = _pDataOUT;
				return _CargarEmpresas;
			} catch (System.ServiceModel.FaultException ex) {
				throw new COMException(ex.Message);
			} catch (System.ServiceModel.CommunicationException ex) {
				throw new COMException(ex.GetType().FullName + "  " + Message);
			} catch (TimeoutException ex) {
				throw new COMException(ex.GetType().FullName + "  " + Message);
			} catch (Exception ex) {
				throw new COMException(ex.GetType().FullName + "  " + ex.Message);
			}
		}
		#endregion

		#region "IDisposable Support"
		/// <summary>
		/// Closing a faulted WCF channel throws, so a faulted channel is aborted instead. The cast
		/// to IClientChannel relies on com being a channel created by a channel factory.
		/// </summary>
		public void Dispose()
		{
			if (com != null) {
				if (((System.ServiceModel.IClientChannel)com).State == System.ServiceModel.CommunicationState.Faulted) {
					((System.ServiceModel.IClientChannel)com).Abort();
				} else {
					((System.ServiceModel.IClientChannel)com).Close();
				}
			}
		}
		#endregion
	}
}
