using System;
namespace KIgMindiBD
{
	[System.Runtime.InteropServices.ComVisible(true), System.Runtime.InteropServices.Guid("131D0867-7E51-44A6-AC7A-CF66449D714F")]
	public interface IKIgMindi
	{

		/// <summary>
		/// Must be called before any other member, because it creates the channel that every call
		/// uses. valueA is the application server's host and valueB its port; both names stay, as
		/// COM clients may pass them as named arguments.
		/// </summary>
		void Set_Appserver(string valueA, string valueB);

		/// <summary>
		/// Returns 1 on failure. A connection failure returns 0 with the error text in p_txtError.
		/// </summary>
		int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);

		int Generic(object pDataIN, out object pDataOUT);
		DateTime BuscarFechaServidor();
		void ActualizarSalidas(string pStCodProg);
		void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);
		int GenerarRMT(object pDataIN);
		void AsignaEmpresa(object pDataIN);
		int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
		int Procedimientos(object pDataIn, out object pDataOut, out string pStError);
		int CargarEmpresas(object pDataIn, out object pDataOut, out string pStError);
	}
}
