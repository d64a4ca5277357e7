/*
 * xUnit tests that drive the waiters' forms in process. They reach the forms' private controls by
 * reflection, set their values and click buttons with PerformClick, while a timer closes any modal
 * message box and reports its caption. Each test logs in through Form1. Most then create bills
 * straight through the Restoran proxy and check the outcome through the web service or through SQL
 * run with psql.
 */
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZenlaNor;

// The waiters' forms driven through their own controls and handlers; each test has a table of its
// own (1 to 6).
public class ClientTests
{
    /// <summary>
    /// A fresh proxy for every test, since xUnit builds a new instance of the class for each test.
    /// </summary>
    readonly Restoran service = new Restoran();

    static T Get<T>(Form form, string name)
    {
        // Reads a private instance field by name. A wrong name makes GetField return null, so the
        // call throws NullReferenceException, and a field of another type fails the cast.
        return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    // Clicks the button; returns the caption of the message box it showed, closed as the user would.
    static string Press(Form form, string button)
    {
        string caption = null;
        // The ticks run inside the modal loop that a message box starts within PerformClick, which
        // is how the box gets closed. If no box appears, the click returns and caption stays null.
        var timer = new Timer { Interval = 100 };
        timer.Tick += delegate
        {
            // Only the first modal form found is closed on a tick, and its caption overwrites any
            // earlier one.
            foreach (Form open in Application.OpenForms)
                if (open.Modal) { caption = open.Text; open.Close(); break; }
        };
        timer.Start();
        Get<Button>(form, button).PerformClick();
        timer.Stop();
        return caption;
    }

    static Form1 LogIn(string name, string password)
    {
        var form = new Form1();
        // The form is shown first because PerformClick does nothing on a button that cannot be
        // selected, such as one on a hidden form.
        form.Show();
        Get<TextBox>(form, "txtKorisnik").Text = name;
        Get<TextBox>(form, "txtLozinka").Text = password;
        // No message box means the login succeeded, since Form1 shows one only on a refused login.
        Assert.Null(Press(form, "btnLogIn"));
        return form;
    }

    static T Open<T>(int stol) where T : Form, new()
    {
        var form = new T();
        form.Show();
        // Index stol - 1 picks table stol, because the tests expect the combo box to list tables
        // from 1 in order. Setting the index raises SelectedIndexChanged just as a user's pick
        // would.
        Get<ComboBox>(form, "cboBrojStola").SelectedIndex = stol - 1;
        return form;
    }

    static DataView Grid(Form form)
    {
        // The grid must be bound to a DataTable. Its DefaultView is what the grid shows, so
        // sorting that view re-sorts the grid.
        return ((DataTable)Get<DataGrid>(form, "dgRacuni").DataSource).DefaultView;
    }

    [Fact]
    public void LogInRefusesAWrongPasswordThenLetsTheWaiterIn()
    {
        var form = new Form1();
        form.Show();
        Get<TextBox>(form, "txtKorisnik").Text = "ana";
        Get<TextBox>(form, "txtLozinka").Text = "marko1";
        // A wrong password shows the box captioned Poruka and leaves the buttons disabled.
        Assert.Equal("Poruka", Press(form, "btnLogIn"));
        Assert.False(Get<Button>(form, "btnRacun").Enabled);

        Get<TextBox>(form, "txtLozinka").Text = "ana1";
        Assert.Null(Press(form, "btnLogIn"));
        Assert.True(Get<Button>(form, "btnRacun").Enabled && Get<Button>(form, "btnNaplata").Enabled && Get<Button>(form, "btnStorniraj").Enabled);
        Assert.Equal(Restoran.Ana, Form1.intKonobarID);
        form.Close();
    }

    [Fact]
    public void NewBillIsSentForTheSeatShown()
    {
        LogIn("marko", "marko1");
        service.Bill(Restoran.Ana, 2, 1, 1, 1);  // seat 1 taken, so seat 2 is shown first
        var racun = Open<Racun>(2);
        Assert.Equal("2", Get<ComboBox>(racun, "cboBrojStolice").Text);
        Get<ComboBox>(racun, "cboStavka").SelectedIndex = 3;  // Pizza 8.50
        Get<NumericUpDown>(racun, "nudKolicina").Value = 2;
        // Price times quantity: 2 x 8.50 = 17.00.
        Assert.Equal(17.00m, decimal.Parse(Get<TextBox>(racun, "txtCijena").Text));
        Press(racun, "btnAddStavka");
        Get<ComboBox>(racun, "cboStavka").SelectedIndex = 0;  // Kava 1.50
        Get<NumericUpDown>(racun, "nudKolicina").Value = 3;
        Press(racun, "btnAddStavka");
        // 17.00 + 3 x 1.50 = 21.50.
        Assert.Equal(21.50m, decimal.Parse(Get<TextBox>(racun, "txtUkupno").Text));

        Assert.Equal("Poruka", Press(racun, "btnSendRacun"));

        // The bill is sent for the logged-in waiter, Marko, so it is found under his id for table
        // 2, seat 2.
        var racuni = service.Unpaid(2, 2, Restoran.Marko);
        Assert.Equal(1, racuni.Rows.Count);
        Assert.Equal(21.50m, racuni.Rows[0]["iznos"]);
    }

    [Fact]
    public void SettleShowsTheSeatsBillsAndPaysTheSelectedOne()
    {
        LogIn("marko", "marko1");
        service.Bill(Restoran.Marko, 4, 3, 1, 2);  // 3.00
        service.Bill(Restoran.Marko, 4, 3, 3, 1);  // 3.00
        service.Bill(Restoran.Ana, 4, 3, 4, 1);    // Ana's, not listed
        var naplata = Open<Naplata>(4);
        // Ana's bill on the same seat is left out, leaving two bills: 3.00 + 3.00 = 6.00.
        Assert.Equal(2, Grid(naplata).Count);
        Assert.Equal(6.00m, decimal.Parse(Get<TextBox>(naplata, "txtUkupno").Text));
        int first = (int)Grid(naplata)[0]["id"];

        Assert.Equal("Poruka", Press(naplata, "btnNaplati"));

        // With -tA, psql prints a true boolean as t.
        Assert.Equal("t", Restoran.Sql("select placen from racun where id = " + first));
        Assert.Equal(1, service.Unpaid(4, 3, Restoran.Marko).Rows.Count);
    }

    [Fact]
    public void CancelRemovesTheSelectedBill()
    {
        LogIn("marko", "marko1");
        service.Bill(Restoran.Marko, 6, 2, 5, 1);
        service.Bill(Restoran.Marko, 6, 2, 4, 1);
        var storniraj = Open<Storniraj>(6);
        Grid(storniraj).Sort = "id DESC";
        int id = (int)Grid(storniraj)[0]["id"];

        Assert.Equal("Poruka", Press(storniraj, "btnStorno"));

        // A count of 0 shows the row was deleted, not merely marked.
        Assert.Equal("0", Restoran.Sql("select count(*) from racun where id = " + id));
        Assert.Equal("Poruka", Press(storniraj, "btnStorno"));  // the bill now shown first
        Assert.Empty(service.Unpaid(6, 2, Restoran.Marko).Rows);
    }

    [Fact]
    public void PickingATableListsTheBillsOfTheSeatShown()
    {
        LogIn("marko", "marko1");
        var naplata = Open<Naplata>(1);  // no occupied seat: an empty list, no error
        Assert.Equal(0, Get<ComboBox>(naplata, "cboBrojStolice").Items.Count);
        service.Bill(Restoran.Marko, 3, 4, 2, 1);
        Get<ComboBox>(naplata, "cboBrojStola").SelectedIndex = 2;  // one occupied seat, 4

        Assert.Equal("4", Get<ComboBox>(naplata, "cboBrojStolice").Text);
        Assert.Equal(1, Grid(naplata).Count);
        // The one item is article 2, taken once, at 2.20.
        Assert.Equal(2.20m, decimal.Parse(Get<TextBox>(naplata, "txtUkupno").Text));
    }

    [Fact]
    public void PayingActsOnTheBillShownSelectedInASortedGridEachTime()
    {
        LogIn("marko", "marko1");
        for (int i = 1; i <= 3; i++)
            service.Bill(Restoran.Marko, 5, 1, i, 1);
        var naplata = Open<Naplata>(5);
        Grid(naplata).Sort = "id DESC";  // as a click on the column header sorts it
        int newest = (int)Grid(naplata)[0]["id"];

        Press(naplata, "btnNaplati");
        Press(naplata, "btnNaplati");  // the bill now shown first

        var left = service.Unpaid(5, 1, Restoran.Marko);
        Assert.Equal(1, left.Rows.Count);
        // The test expects the three bills to have consecutive ids. After the two newest are paid,
        // the bill left is newest - 2.
        Assert.Equal(newest - 2, left.Rows[0]["id"]);
    }
}
