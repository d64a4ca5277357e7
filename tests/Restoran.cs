/*
 * A test-only subclass of the client proxy. It adds web methods that the waiters' program never
 * calls, under the same binding. It also has helpers that build a bill DataSet or pick the Racuni
 * table from a reply, and a static method that runs SQL through psql and returns its trimmed text
 * output.
 */
using System.Data;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

// The service as the README starts it: the client's web reference, with the web methods that only
// other callers use, and the database read through psql.
[WebServiceBinding(Name = "Service1Soap", Namespace = "http://tempuri.org/")]
public class Restoran : ZenlaNor.WSRestoran.Service1
{
    /// <summary>
    /// Waiter ids the tests expect for the users marko and ana. The login test checks Ana's against
    /// Form1.intKonobarID.
    /// </summary>
    public const int Marko = 1, Ana = 2;

    [SoapDocumentMethod("http://tempuri.org/Insert", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
    public void Insert(DataSet ds) { Invoke("Insert", new object[] { ds }); }

    [SoapDocumentMethod("http://tempuri.org/Storno", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
    public bool Storno(int intStol, int intStolica) { return (bool)Invoke("Storno", new object[] { intStol, intStolica })[0]; }

    [SoapDocumentMethod("http://tempuri.org/Aktiviraj_Alarm", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
    public void Aktiviraj_Alarm(int intKonobar, int intStol) { Invoke("Aktiviraj_Alarm", new object[] { intKonobar, intStol }); }

    [SoapDocumentMethod("http://tempuri.org/DeAktiviraj_Alarm", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
    public void DeAktiviraj_Alarm(int intStol) { Invoke("DeAktiviraj_Alarm", new object[] { intStol }); }

    // A bill as Racun sends it: pairs of article id and quantity.
    public void Bill(int konobar, int stol, int stolica, params int[] artikalKolicina)
    {
        // Both columns are Int16, so every article id and quantity must fit in a short.
        var stavke = new DataTable("Stavke");
        stavke.Columns.Add("Artikl", typeof(short));
        stavke.Columns.Add("Kolicina", typeof(short));
        // Bill(k, 10, 2, 4, 2, 5, 1) adds rows (4, 2) and (5, 1). An odd count of numbers makes
        // the last pair read past the array and throw.
        for (int i = 0; i < artikalKolicina.Length; i += 2)
            stavke.Rows.Add(artikalKolicina[i], artikalKolicina[i + 1]);
        var ds = new DataSet();
        ds.Tables.Add(stavke);
        InsertRacun(konobar, stol, stolica, ds);
    }

    public DataTable Unpaid(int stol, int stolica, int konobar)
    {
        // Gives null if the reply has no table named Racuni.
        return NeplaceniRacuni(stol, stolica, konobar).Tables["Racuni"];
    }

    public static string Sql(string query)
    {
        // The query sits inside double quotes on the command line, so it must not contain one. The
        // options -t and -A leave bare values without headers or alignment, and a NULL prints as
        // an empty string.
        var psi = new ProcessStartInfo("psql", "-h 127.0.0.1 -U restoran -tA -c \"" + query + "\" restoran")
        { UseShellExecute = false, RedirectStandardOutput = true };
        psi.EnvironmentVariables["PGPASSWORD"] = "restoran";
        // All output is read before waiting, so psql cannot stall on a full pipe.
        using (var p = Process.Start(psi)) { string output = p.StandardOutput.ReadToEnd().Trim(); p.WaitForExit(); return output; }
    }
}
