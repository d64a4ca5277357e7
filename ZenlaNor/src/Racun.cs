/*
 * Builds a new bill for one seat and sends it to the restaurant web service. On load, the article
 * list fills cboStavka, and choosing a table fetches its free seats. Choosing an article and
 * quantity sets a line price, and each add appends a row to the local Stavke table and refreshes
 * the running total. Sending wraps that table in a DataSet with the waiter id, table and seat,
 * then closes the form.
 */
namespace ZenlaNor
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;

	public class Racun : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cboBrojStola;
		private System.Windows.Forms.ComboBox cboBrojStolice;
		private System.Windows.Forms.Label label2;
		private DataSet objDSStolice;
		private System.Windows.Forms.ComboBox cboStavka;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.NumericUpDown nudKolicina;
		private System.Windows.Forms.Button btnAddStavka;
		private System.Windows.Forms.Button btnSendRacun;
		/// <summary>
		/// Lines of the bill being built: article id, quantity and line amount. The table is
		/// created once in the constructor, and rows are only ever added to it.
		/// </summary>
		DataTable objTableStavke;
		private int Stol;
		private System.Windows.Forms.TextBox txtCijena;
		private System.Windows.Forms.Label label5;
		private int Stolica;
		/// <summary>
		/// Line amount for the chosen article and quantity, which the next add stores.
		/// decJedinicnaCijena holds the unit price it is derived from.
		/// </summary>
		private decimal decCijena;
		private decimal decJedinicnaCijena;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox txtUkupno;
		private System.Windows.Forms.CheckBox cbSameStol;
		private DataSet objDSStavke;
		public Racun()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.CreateTableStavke();
		}
		private void CreateTableStavke()
		{
			this.objTableStavke = new DataTable("Stavke");
			this.objTableStavke.Columns.Add("Artikl", typeof(System.Int16));
			this.objTableStavke.Columns.Add("Kolicina", typeof(System.Int16));
			this.objTableStavke.Columns.Add("Iznos", typeof(System.Decimal));
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.cboBrojStola = new System.Windows.Forms.ComboBox();
			this.cboBrojStolice = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.cboStavka = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.nudKolicina = new System.Windows.Forms.NumericUpDown();
			this.btnAddStavka = new System.Windows.Forms.Button();
			this.btnSendRacun = new System.Windows.Forms.Button();
			this.txtCijena = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.txtUkupno = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.cbSameStol = new System.Windows.Forms.CheckBox();
			//
			// label1
			//
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Text = "Broj stola";
			//
			// cboBrojStola
			//
			this.cboBrojStola.Items.Add("1");
			this.cboBrojStola.Items.Add("2");
			this.cboBrojStola.Items.Add("3");
			this.cboBrojStola.Items.Add("4");
			this.cboBrojStola.Items.Add("5");
			this.cboBrojStola.Items.Add("6");
			this.cboBrojStola.Items.Add("7");
			this.cboBrojStola.Items.Add("8");
			this.cboBrojStola.Items.Add("9");
			this.cboBrojStola.Items.Add("10");
			this.cboBrojStola.Location = new System.Drawing.Point(120, 8);
			this.cboBrojStola.SelectedIndexChanged += new System.EventHandler(this.cboBrojStola_SelectedIndexChanged);
			//
			// cboBrojStolice
			//
			this.cboBrojStolice.Enabled = false;
			this.cboBrojStolice.Location = new System.Drawing.Point(120, 32);
			this.cboBrojStolice.SelectedIndexChanged += new System.EventHandler(this.cboBrojStolice_SelectedIndexChanged);
			this.cboBrojStolice.LostFocus += new System.EventHandler(this.cboBrojStolice_LostFocus);
			//
			// label2
			//
			this.label2.Location = new System.Drawing.Point(8, 40);
			this.label2.Text = "Broj stolice";
			//
			// cboStavka
			//
			this.cboStavka.Location = new System.Drawing.Point(120, 88);
			this.cboStavka.SelectedIndexChanged += new System.EventHandler(this.cboStavka_SelectedIndexChanged);
			//
			// label3
			//
			this.label3.Location = new System.Drawing.Point(8, 88);
			this.label3.Text = "Stavka";
			//
			// label4
			//
			this.label4.Location = new System.Drawing.Point(8, 119);
			this.label4.Text = "Kolicina";
			//
			// nudKolicina
			//
			this.nudKolicina.Location = new System.Drawing.Point(120, 120);
			this.nudKolicina.Maximum = new System.Decimal(new int[] {20, 0, 0, 0});
			this.nudKolicina.ValueChanged += new System.EventHandler(this.nudKolicina_ValueChanged);
			//
			// btnAddStavka
			//
			this.btnAddStavka.Location = new System.Drawing.Point(12, 179);
			this.btnAddStavka.Size = new System.Drawing.Size(208, 24);
			this.btnAddStavka.Text = "Dodaj Stavku";
			this.btnAddStavka.Click += new System.EventHandler(this.btnAddStavka_Click);
			//
			// btnSendRacun
			//
			this.btnSendRacun.Location = new System.Drawing.Point(12, 240);
			this.btnSendRacun.Size = new System.Drawing.Size(208, 24);
			this.btnSendRacun.Text = "Posalji racun";
			this.btnSendRacun.Click += new System.EventHandler(this.btnSendRacun_Click);
			//
			// txtCijena
			//
			this.txtCijena.Location = new System.Drawing.Point(120, 150);
			this.txtCijena.ReadOnly = true;
			this.txtCijena.Text = "";
			//
			// label5
			//
			this.label5.Location = new System.Drawing.Point(8, 150);
			this.label5.Text = "Cijena";
			//
			// txtUkupno
			//
			this.txtUkupno.Location = new System.Drawing.Point(120, 212);
			this.txtUkupno.ReadOnly = true;
			this.txtUkupno.Text = "";
			//
			// label6
			//
			this.label6.Location = new System.Drawing.Point(8, 216);
			this.label6.Text = "Ukupno";
			//
			// cbSameStol
			//
			this.cbSameStol.Location = new System.Drawing.Point(120, 64);
			this.cbSameStol.Text = "Isti stol";
			//
			// Racun
			//
			this.Controls.Add(this.cbSameStol);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.txtUkupno);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.txtCijena);
			this.Controls.Add(this.btnSendRacun);
			this.Controls.Add(this.btnAddStavka);
			this.Controls.Add(this.nudKolicina);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.cboStavka);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cboBrojStolice);
			this.Controls.Add(this.cboBrojStola);
			this.Controls.Add(this.label1);
			this.Text = "Racun";
			this.Load += new System.EventHandler(this.Racun_Load);

		}
		#endregion

		private void cboBrojStola_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int brojstola = Convert.ToInt32(this.cboBrojStola.SelectedItem);
			WSRestoran.Service1 objService1 = new ZenlaNor.WSRestoran.Service1();
			this.objDSStolice = objService1.FreeChairs(brojstola);
			// Detached while rebinding so the seat handler does not run before Stol is set for the
			// new table; it then runs once for the seat shown.
			this.cboBrojStolice.SelectedIndexChanged -= new System.EventHandler(this.cboBrojStolice_SelectedIndexChanged);
			this.cboBrojStolice.DataSource = this.objDSStolice.Tables["Stolice"];
			this.cboBrojStolice.DisplayMember = "id";
			Stol = Convert.ToInt32(this.cboBrojStola.Text);
			this.cboBrojStolice.SelectedIndexChanged += new System.EventHandler(this.cboBrojStolice_SelectedIndexChanged);
			if(this.cboBrojStolice.SelectedIndex >= 0)
				this.cboBrojStolice_SelectedIndexChanged(this.cboBrojStolice, System.EventArgs.Empty);
			// The seat list becomes usable only after a table is picked, and it is disabled again
			// when it loses focus.
			this.cboBrojStolice.Enabled = true;
		}

		private void Racun_Load(object sender, System.EventArgs e)
		{
			WSRestoran.Service1 objService1 = new ZenlaNor.WSRestoran.Service1();
			this.objDSStavke = objService1.Artikli();
			this.cboStavka.DataSource = this.objDSStavke.Tables["Artikli"];
			this.cboStavka.DisplayMember = "naziv";
			this.cboStavka.ValueMember = "id";
		}

		private void btnAddStavka_Click(object sender, System.EventArgs e)
		{
			DataRow row = objTableStavke.NewRow();
			// SelectedValue is the article id because Racun_Load sets ValueMember to id.
			row["Artikl"] = Convert.ToInt32(this.cboStavka.SelectedValue);
			row["Kolicina"] = this.nudKolicina.Value;
			row["Iznos"] = this.decCijena;
			this.objTableStavke.Rows.Add(row);
			this.txtUkupno.Text = sum_iznos().ToString();
			

		}

		private void btnSendRacun_Click(object sender, System.EventArgs e)
		{

			DataSet objDS = new DataSet();
			WSRestoran.Service1 objService1 = new ZenlaNor.WSRestoran.Service1();
			// A DataTable can belong to only one DataSet, so this step works once per form; the
			// form closes right after sending.
			objDS.Tables.Add(this.objTableStavke);
			// With Isti stol checked, the seat sent is 99 instead of the chosen seat.
			if(this.cbSameStol.Checked)
				this.Stolica = 99;
			objService1.InsertRacun(Form1.intKonobarID, this.Stol, this.Stolica, objDS);
			MessageBox.Show("Poslan racun", "Poruka");
			this.Close();
		}

		private void cboBrojStolice_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Stolica = Convert.ToInt32(this.cboBrojStolice.Text);	

		} 

		private void cboBrojStolice_LostFocus(object sender, System.EventArgs e)
		{
			this.cboBrojStolice.Enabled = false;
		}

		private void nudKolicina_ValueChanged(object sender, System.EventArgs e)
		{
			// Example: a unit price of 15 and a quantity of 3 give 45, which is shown in
			// txtCijena.
			decCijena = decJedinicnaCijena * this.nudKolicina.Value;
			this.txtCijena.Text = decCijena.ToString();
		}

		private void cboStavka_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Looks the price up by position, so the combo's index must match the row order of the
			// Artikli table it is bound to.
			decCijena = Convert.ToDecimal(this.objDSStavke.Tables["Artikli"].Rows[this.cboStavka.SelectedIndex]["cijena"]);
			decJedinicnaCijena = decCijena;
			this.txtCijena.Text = decCijena.ToString();
			// Setting the quantity to 1 fires ValueChanged when the old value differed, which
			// recomputes the line amount as the unit price times 1.
			this.nudKolicina.Value = 1;
		}

		/// <summary>
		/// Sums Iznos over all added lines: for example, lines of 45 and 8 give 53, and with no
		/// lines the result is 0.
		/// </summary>
		private decimal sum_iznos()
		{
			decimal suma_iznos = 0;
			foreach(DataRow row in this.objTableStavke.Rows)
				suma_iznos += Convert.ToDecimal(row["Iznos"]);
			return suma_iznos;
		}
	}
}
