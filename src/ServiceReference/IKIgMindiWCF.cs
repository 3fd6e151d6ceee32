namespace KIgMindiBD.ServiceReference
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.ServiceContractAttribute(Namespace = "http://valrevia", ConfigurationName = "ServiceReference.IKIgMindiWCF", SessionMode = System.ServiceModel.SessionMode.Required)]
	public interface IKIgMindiWCF
	{

		[System.ServiceModel.OperationContractAttribute(Action = "http://valrevia/IKIgMindiWCF/AS_ApplyUpdates", ReplyAction = "http://valrevia/IKIgMindiWCF/AS_ApplyUpdatesResponse"), System.ServiceModel.ServiceKnownType(typeof(object[]))]
		object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData);

		[System.ServiceModel.OperationContractAttribute(Action = "http://valrevia/IKIgMindiWCF/AS_GetRecords", ReplyAction = "http://valrevia/IKIgMindiWCF/AS_GetRecordsResponse"), System.ServiceModel.ServiceKnownType(typeof(object[]))]
		object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData);

		[System.ServiceModel.OperationContractAttribute(Action = "http://valrevia/IKIgMindiWCF/AS_DataRequest", ReplyAction = "http://valrevia/IKIgMindiWCF/AS_DataRequestResponse"), System.ServiceModel.ServiceKnownType(typeof(object[]))]
		object AS_DataRequest(string ProviderName, object[] Data);

		[System.ServiceModel.OperationContractAttribute(Action = "http://valrevia/IKIgMindiWCF/AS_GetProviderNames", ReplyAction = "http://valrevia/IKIgMindiWCF/AS_GetProviderNamesResponse")]
		object AS_GetProviderNames();

		[System.ServiceModel.OperationContractAttribute(Action = "http://valrevia/IKIgMindiWCF/AS_GetParams", ReplyAction = "http://valrevia/IKIgMindiWCF/AS_GetParamsResponse"), System.ServiceModel.ServiceKnownType(typeof(object[]))]
		object AS_GetParams(string ProviderName, ref object OwnerData);

		[System.ServiceModel.OperationContractAttribute(Action = "http://valrevia/IKIgMindiWCF/AS_RowRequest", ReplyAction = "http://valrevia/IKIgMindiWCF/AS_RowRequestResponse"), System.ServiceModel.ServiceKnownType(typeof(object[]))]
		object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData);

		[System.ServiceModel.OperationContractAttribute(Action = "http://valrevia/IKIgMindiWCF/AS_Execute", ReplyAction = "http://valrevia/IKIgMindiWCF/AS_ExecuteResponse"), System.ServiceModel.ServiceKnownType(typeof(object[]))]
		void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData);

		[System.ServiceModel.OperationContractAttribute(Action = "http://valrevia/IKIgMindiWCF/ProgramLogin", ReplyAction = "http://valrevia/IKIgMindiWCF/ProgramLoginResponse"), System.ServiceModel.ServiceKnownType(typeof(object[]))]
		int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError);

		[System.ServiceModel.OperationContractAttribute(Action = "http://valrevia/IKIgMindiWCF/Generic", ReplyAction = "http://valrevia/IKIgMindiWCF/GenericResponse"), System.ServiceModel.ServiceKnownType(typeof(object[]))]
		int Generic(object[] pDataIN, out object[] pDataOUT);

		[System.ServiceModel.OperationContractAttribute(Action = "http://valrevia/IKIgMindiWCF/BuscarFechaServidor", ReplyAction = "http://valrevia/IKIgMindiWCF/BuscarFechaServidorResponse")]
		System.DateTime BuscarFechaServidor();

		[System.ServiceModel.OperationContractAttribute(Action = "http://valrevia/IKIgMindiWCF/ActualizarSalidas", ReplyAction = "http://valrevia/IKIgMindiWCF/ActualizarSalidasResponse")]
		void ActualizarSalidas(string pStCodProg);

		[System.ServiceModel.OperationContractAttribute(Action = "http://valrevia/IKIgMindiWCF/BuscarPathProgramaArreglo", ReplyAction = "http://valrevia/IKIgMindiWCF/BuscarPathProgramaArregloResponse"), System.ServiceModel.ServiceKnownType(typeof(object[]))]
		void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT);

		[System.ServiceModel.OperationContractAttribute(Action = "http://valrevia/IKIgMindiWCF/GenerarRMT", ReplyAction = "http://valrevia/IKIgMindiWCF/GenerarRMTResponse"), System.ServiceModel.ServiceKnownType(typeof(object[]))]
		int GenerarRMT(object[] pDataIN);

		[System.ServiceModel.OperationContractAttribute(Action = "http://valrevia/IKIgMindiWCF/AsignaEmpresa", ReplyAction = "http://valrevia/IKIgMindiWCF/AsignaEmpresaResponse"), System.ServiceModel.ServiceKnownType(typeof(object[]))]
		void AsignaEmpresa(object[] pDataIN);

		[System.ServiceModel.OperationContractAttribute(Action = "http://valrevia/IKIgMindiWCF/EjecutarSQL", ReplyAction = "http://valrevia/IKIgMindiWCF/EjecutarSQLResponse"), System.ServiceModel.ServiceKnownType(typeof(object[]))]
		int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError);

		[System.ServiceModel.OperationContractAttribute(Action = "http://valrevia/IKIgMindiWCF/Procedimientos", ReplyAction = "http://valrevia/IKIgMindiWCF/ProcedimientosResponse"), System.ServiceModel.ServiceKnownType(typeof(object[]))]
		int Procedimientos(object[] pDataIn, out object[] pDataOut, out string pStError);

		[System.ServiceModel.OperationContractAttribute(Action = "http://valrevia/IKIgMindiWCF/CargarEmpresas", ReplyAction = "http://valrevia/IKIgMindiWCF/CargarEmpresasResponse"), System.ServiceModel.ServiceKnownType(typeof(object[]))]
		int CargarEmpresas(object[] pDataIn, out object[] pDataOut, out string pStError);
	}
}
