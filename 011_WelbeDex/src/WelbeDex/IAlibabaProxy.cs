/*
 * Defines a WCF service contract. Init returns a bool and reports text through its out parameter;
 * Done takes and returns nothing. CreateMandant and the per-object operations take an
 * IAlibabaObject and return a result wrapper instead of a bare value.
 */
using ATM;
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace LORRADEX
{
    /// <summary>
    /// The data contract serializer cannot resolve a concrete type sent through a parameter
    /// declared as an interface, object or object[]. Each concrete type that may travel through
    /// those parameters or the result wrappers must be listed here, or serialization of that type
    /// fails.
    /// </summary>
    [ServiceContract]

    [ServiceKnownType(typeof(AccessType))]
    [ServiceKnownType(typeof(AlibabaAdresse))]
    [ServiceKnownType(typeof(AlibabaBank))]
    [ServiceKnownType(typeof(AlibabaBankstamm))]
    [ServiceKnownType(typeof(AlibabaBeleg))]
    [ServiceKnownType(typeof(AlibabaBuchung))]
    [ServiceKnownType(typeof(AlibabaBudget))]
    [ServiceKnownType(typeof(AlibabaEnumerableObject))]
    [ServiceKnownType(typeof(AlibabaKonto))]
    [ServiceKnownType(typeof(AlibabaMandant))]
    [ServiceKnownType(typeof(AlibabaNummernkreis))]
    [ServiceKnownType(typeof(AlibabaObject))]
    [ServiceKnownType(typeof(AlibabaObjectEnumerator))]
    [ServiceKnownType(typeof(AlibabaOP))]
    [ServiceKnownType(typeof(AlibabaPK))]
    [ServiceKnownType(typeof(AlibabaSteuer))]
    [ServiceKnownType(typeof(AlibabaStruktur))]
    [ServiceKnownType(typeof(AlibabaWaehrung))]
    [ServiceKnownType(typeof(AlibabaZahlbed))]

	[ServiceKnownType(typeof(AlibabaObjectResult))]
	[ServiceKnownType(typeof(AlibabaStringResult))]
	[ServiceKnownType(typeof(AlibabaMandantResult))]

	public interface IAlibabaProxy
	{
//maintenance
		[OperationContract]
        bool Init(out string message);
		[OperationContract]
		void Done();

//service
		[OperationContract]
		IAlibabaMandantResult CreateMandant();

//object
		[OperationContract]
		IAlibabaStringResult ObjectName(IAlibabaObject obj);

		[OperationContract]
		IAlibabaObjectResult GetProperty(IAlibabaObject obj, string property);

		[OperationContract]
		IAlibabaObjectResult SetProperty(IAlibabaObject obj, string property, object value);

		[OperationContract]
		IAlibabaObjectResult InvokeMethod(IAlibabaObject obj, string method, object[] args);
	}

	/// <summary>
	/// Pairs a Result with an AlibabaProxyException, so an error can return as data next to or in
	/// place of a value; ThrowIfExistException is the member that turns it back into a thrown
	/// exception.
	/// </summary>
	public interface IAlibabaResult<T>
	{
		AlibabaProxyException Exception{get;set;}

		void ThrowIfExistException();

		T Result{get;set;}
	}

	public interface IAlibabaMandantResult : IAlibabaResult<IAlibabaMandant> {}
	public interface IAlibabaStringResult : IAlibabaResult<string> {}
	public interface IAlibabaObjectResult : IAlibabaResult<object> {}
}
