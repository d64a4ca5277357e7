/*
 * A SOAP client proxy for the restaurant web service. Each method packs its arguments into an
 * object array, sends it through SoapHttpClientProtocol.Invoke under the web method's name, and
 * casts the first result element to its own return type. The calls are synchronous and block until
 * the reply arrives. A SOAP fault from the server surfaces as a SoapException, which the tests
 * expect on database errors.
 */
namespace ZenlaNor.WSRestoran
{
	using System.Data;
	using System.Web.Services;
	using System.Web.Services.Protocols;
	using System.Web.Services.Description;

	/// <summary>
	/// Web reference to the WSRestoran service (document/literal SOAP, namespace http://tempuri.org/),
	/// with the web methods that the waiters' program calls.
	/// </summary>
	[WebServiceBinding(Name="Service1Soap", Namespace="http://tempuri.org/")]
	public class Service1 : SoapHttpClientProtocol
	{
		public Service1()
		{
			// Every new instance points at a service on the local machine. Assign Url after
			// construction to reach another host.
			this.Url = "http://localhost:8080/Service1.asmx";
		}

		[SoapDocumentMethod("http://tempuri.org/LogIn", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public bool LogIn(string strUserName, string strPassword)
		{
			// The values must be in the same order as this method's parameters, because Invoke
			// pairs them with that parameter list. The cast throws if the reply holds no boolean.
			object[] results = this.Invoke("LogIn", new object[] {strUserName, strPassword});
			return ((bool)(results[0]));
		}

		[SoapDocumentMethod("http://tempuri.org/KonobarID", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public int KonobarID(string strUserName)
		{
			object[] results = this.Invoke("KonobarID", new object[] {strUserName});
			return ((int)(results[0]));
		}

		[SoapDocumentMethod("http://tempuri.org/Artikli", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public DataSet Artikli()
		{
			object[] results = this.Invoke("Artikli", new object[0]);
			// The DataSet is rebuilt from the reply's XML, so its tables and columns carry the
			// names the service gave them. The tests read tables named Stolice and Racuni.
			return ((DataSet)(results[0]));
		}

		[SoapDocumentMethod("http://tempuri.org/FreeChairs", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public DataSet FreeChairs(int intStol)
		{
			// Free and used seats are asked for per table. The tests read an id column from the
			// Stolice table of both replies.
			object[] results = this.Invoke("FreeChairs", new object[] {intStol});
			return ((DataSet)(results[0]));
		}

		[SoapDocumentMethod("http://tempuri.org/UsedChairs", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public DataSet UsedChairs(int intStol)
		{
			object[] results = this.Invoke("UsedChairs", new object[] {intStol});
			return ((DataSet)(results[0]));
		}

		[SoapDocumentMethod("http://tempuri.org/InsertRacun", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public void InsertRacun(int Konobar, int Stol, int Stolica, DataSet objDSStavke)
		{
			// Void methods discard Invoke's result, so a failure shows only as an exception.
			this.Invoke("InsertRacun", new object[] {Konobar, Stol, Stolica, objDSStavke});
		}

		[SoapDocumentMethod("http://tempuri.org/NeplaceniRacuni", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public DataSet NeplaceniRacuni(int intStol, int intStolica, int intKonobar)
		{
			// The arguments are table, seat and waiter, in that order, unlike InsertRacun, which
			// takes the waiter first.
			object[] results = this.Invoke("NeplaceniRacuni", new object[] {intStol, intStolica, intKonobar});
			return ((DataSet)(results[0]));
		}

		[SoapDocumentMethod("http://tempuri.org/NaplatiRacun", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public void NaplatiRacun(int intRacun)
		{
			this.Invoke("NaplatiRacun", new object[] {intRacun});
		}

		[SoapDocumentMethod("http://tempuri.org/DeleteRacun", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public void DeleteRacun(int intRacunID)
		{
			// DeleteRacun and NaplatiRacun both take a bill id. The tests show that either call
			// frees the bill's seat.
			this.Invoke("DeleteRacun", new object[] {intRacunID});
		}
	}
}
