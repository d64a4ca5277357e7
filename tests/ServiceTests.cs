/*
 * xUnit tests that call the web methods directly through the Restoran proxy and check each result
 * with other web methods or with SQL through psql. They cover inserting bills with their items,
 * including refused ones, cancelling one seat's bills, setting and clearing a table's alarm, seat
 * lists and unpaid bills around paying and deleting, and connections left open after database
 * errors.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Web.Services.Protocols;
using Xunit;

// The web methods over SOAP; each test has a table of its own (7 to 10).
public class ServiceTests
{
    readonly Restoran service = new Restoran();

    static decimal[] Iznosi(DataTable racuni)
    {
        // The cast throws if the iznos column comes back with any type other than decimal.
        return racuni.Rows.Cast<DataRow>().Select(r => (decimal)r["iznos"]).ToArray();
    }

    [Fact]
    public void InsertStoresEachBillWithItsItems()
    {
        var ds = new DataSet();
        var racuni = ds.Tables.Add("Racuni");
        racuni.Columns.Add("ID", typeof(int));
        racuni.Columns.Add("Konobar", typeof(int));
        racuni.Columns.Add("Stol", typeof(int));
        racuni.Columns.Add("Stolica", typeof(int));
        var stavke = ds.Tables.Add("Stavke");
        stavke.Columns.Add("RacunID", typeof(int));
        stavke.Columns.Add("Artikal", typeof(int));
        stavke.Columns.Add("Kolicina", typeof(decimal));
        // Items point to their bills through RacunID. The sums below show that each bill is stored
        // with only its own items.
        ds.Relations.Add("Racuni_Stavke_Relation", racuni.Columns["ID"], stavke.Columns["RacunID"]);
        racuni.Rows.Add(1, Restoran.Ana, 7, 1);
        racuni.Rows.Add(2, Restoran.Ana, 7, 1);
        stavke.Rows.Add(1, 1, 2m);  // 2 x 1.50
        stavke.Rows.Add(1, 4, 1m);  // 8.50
        stavke.Rows.Add(2, 3, 3m);  // 3 x 3.00
        stavke.Rows.Add(2, 2, 1m);  // 2.20

        service.Insert(ds);

        // 2 x 1.50 + 8.50 = 11.50 and 3 x 3.00 + 2.20 = 11.20, in the order the assertion expects.
        Assert.Equal(new[] { 11.50m, 11.20m }, Iznosi(service.Unpaid(7, 1, Restoran.Ana)));
        // Four items in all, two for each bill.
        Assert.Equal("4", Restoran.Sql("select count(*) from stavka s join racun r on r.id = s.racun_fk where r.stol_fk = 7"));

        // A bill, then an item, that the database refuses: a fault, and no item lands on another bill.
        stavke.Clear();
        racuni.Clear();
        racuni.Rows.Add(3, Restoran.Ana, 7, 2);
        racuni.Rows.Add(4, 99, 7, 2);  // no such waiter
        stavke.Rows.Add(3, 1, 1m);
        stavke.Rows.Add(4, 5, 1m);
        Assert.Throws<SoapException>(() => service.Insert(ds));
        // Only bill 3 is found, at 1.50 from its own item. The earlier bill is kept, and the
        // refused bill's 4.75 item is not added to it.
        Assert.Equal(new[] { 1.50m }, Iznosi(service.Unpaid(7, 2, Restoran.Ana)));
        stavke.Clear();
        racuni.Clear();
        racuni.Rows.Add(5, Restoran.Ana, 7, 2);
        stavke.Rows.Add(5, 99, 1m);  // no such article
        Assert.Throws<SoapException>(() => service.Insert(ds));
    }

    [Fact]
    public void StornoRemovesTheUnpaidBillsOfThatSeatOnly()
    {
        service.Bill(Restoran.Marko, 8, 1, 1, 1);
        service.Bill(Restoran.Marko, 8, 1, 2, 1);
        service.Bill(Restoran.Marko, 8, 2, 3, 1);

        Assert.True(service.Storno(8, 1));

        // Both bills of seat 1 and their items are gone, while seat 2 keeps its 3.00 bill.
        Assert.Empty(service.Unpaid(8, 1, Restoran.Marko).Rows);
        Assert.Equal(new[] { 3.00m }, Iznosi(service.Unpaid(8, 2, Restoran.Marko)));
        Assert.Equal("0", Restoran.Sql("select count(*) from stavka s join racun r on r.id = s.racun_fk where r.stol_fk = 8 and r.stolica_fk = 1"));
    }

    [Fact]
    public void AlarmIsSetWithItsWaiterThenCleared()
    {
        service.Aktiviraj_Alarm(Restoran.Ana, 9);
        Assert.Equal("2", Restoran.Sql("select alarm_konobar from stol where id = 9"));

        service.DeAktiviraj_Alarm(9);
        // Once the alarm is cleared, the column is NULL and psql prints it as an empty string.
        Assert.Equal("", Restoran.Sql("select alarm_konobar from stol where id = 9"));
    }

    [Fact]
    public void SeatsAndUnpaidBillsFollowTheBills()
    {
        DataTable used() => service.UsedChairs(10).Tables["Stolice"];
        int[] ids(DataTable t) => t.Rows.Cast<DataRow>().Select(r => (int)r["id"]).ToArray();
        // Table 10 is expected to have seats 1 to 4. Before any bill, all of them are free and
        // none is used.
        Assert.Equal(new[] { 1, 2, 3, 4 }, ids(service.FreeChairs(10).Tables["Stolice"]));
        Assert.Empty(used().Rows);

        service.Bill(Restoran.Marko, 10, 2, 4, 2, 5, 1);  // 2 x 8.50 + 4.75
        service.Bill(Restoran.Marko, 10, 99, 1, 1);        // the whole table

        // Seat 99 shows among the used seats but not the free ones, which list only the table's
        // four seats.
        Assert.Equal(new[] { 1, 3, 4 }, ids(service.FreeChairs(10).Tables["Stolice"]));
        Assert.Equal(new[] { 2, 99 }, ids(used()));
        // The two items make one bill of 21.75, which a query under Ana's id does not return.
        Assert.Equal(new[] { 21.75m }, Iznosi(service.Unpaid(10, 2, Restoran.Marko)));
        Assert.Empty(service.Unpaid(10, 2, Restoran.Ana).Rows);

        service.NaplatiRacun((int)service.Unpaid(10, 2, Restoran.Marko).Rows[0]["id"]);
        // One bill is paid and the other deleted, and the checks below show that both ways free
        // the seat.
        service.DeleteRacun((int)service.Unpaid(10, 99, Restoran.Marko).Rows[0]["id"]);

        Assert.Empty(service.Unpaid(10, 2, Restoran.Marko).Rows);
        Assert.Empty(used().Rows);
        Assert.Equal(new[] { 1, 2, 3, 4 }, ids(service.FreeChairs(10).Tables["Stolice"]));
    }

    // Established connections to the SQL Server stand-in (port 1433, 0599 in /proc/net/tcp).
    static int Connections()
    {
        // In each line, field 1 is the local address and port in hex, and field 3 is the state,
        // where 01 means established. Only the server end of each connection has 1433 as its local
        // port, so a connection counts once.
        return File.ReadAllLines("/proc/net/tcp").Select(l => l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            .Count(f => f[1].EndsWith(":0599") && f[3] == "01");
    }

    [Fact]
    public void ADatabaseErrorComesBackAsAFaultAndFreesItsConnection()
    {
        // A successful call comes first, so the baseline includes any connection the service keeps
        // open after normal use.
        service.Artikli();
        int before = Connections();
        for (int i = 0; i < 3; i++)
        {
            // Waiter 99 does not exist, so the insert breaks a foreign key. With no pairs, Bill
            // sends no items.
            var fault = Assert.Throws<SoapException>(() => service.Bill(99, 10, 1));
            Assert.Contains("violates foreign key constraint", fault.Message);
        }
        service.Artikli();
        // Three failures must leave no more open connections than before. Fewer are allowed.
        Assert.InRange(Connections(), 0, before);
    }
}
