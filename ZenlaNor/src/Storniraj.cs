/*
 * Lets a waiter cancel an unpaid bill through the restaurant web service. Choosing a table loads
 * its occupied seats. Choosing a seat loads that seat's unpaid bills for the waiter in
 * Form1.intKonobarID into the grid. The button sends the current bill's id to DeleteRacun. Stol
 * and Stolica pass the chosen table and seat from the combo handlers to the bill query.
 */
namespace ZenlaNor
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;

	public class Storniraj : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGrid dgRacuni;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cboBrojStolice;
		private System.Windows.Forms.ComboBox cboBrojStola;
		private System.Windows.Forms.Button btnStorno;
		private System.Windows.Forms.Label label1;
		private DataSet objDSStolice;
		private DataSet objDSRacuni;
		private int Stol;
		private int Stolica;
		public Storniraj()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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
			this.dgRacuni = new System.Windows.Forms.DataGrid();
			this.label2 = new System.Windows.Forms.Label();
			this.cboBrojStolice = new System.Windows.Forms.ComboBox();
			this.cboBrojStola = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.btnStorno = new System.Windows.Forms.Button();
			//
			// dgRacuni
			//
			this.dgRacuni.Location = new System.Drawing.Point(16, 72);
			this.dgRacuni.Size = new System.Drawing.Size(208, 88);
			this.dgRacuni.Text = "dataGrid1";
			//
			// label2
			//
			this.label2.Location = new System.Drawing.Point(16, 32);
			this.label2.Size = new System.Drawing.Size(100, 16);
			this.label2.Text = "Broj stolice";
			//
			// cboBrojStolice
			//
			this.cboBrojStolice.Location = new System.Drawing.Point(120, 32);
			this.cboBrojStolice.SelectedIndexChanged += new System.EventHandler(this.cboBrojStolice_SelectedIndexChanged);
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
			// label1
			//
			this.label1.Location = new System.Drawing.Point(16, 8);
			this.label1.Text = "Broj stola";
			//
			// btnStorno
			//
			this.btnStorno.Location = new System.Drawing.Point(16, 216);
			this.btnStorno.Size = new System.Drawing.Size(208, 32);
			this.btnStorno.Text = "Storniraj";
			this.btnStorno.Click += new System.EventHandler(this.btnStorno_Click);
			//
			// Storniraj
			//
			this.Controls.Add(this.btnStorno);
			this.Controls.Add(this.dgRacuni);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cboBrojStolice);
			this.Controls.Add(this.cboBrojStola);
			this.Controls.Add(this.label1);
			this.Text = "Storniraj";

		}
		#endregion

		private void cboBrojStola_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int brojstola = Convert.ToInt32(this.cboBrojStola.SelectedItem);
			WSRestoran.Service1 objService1 = new ZenlaNor.WSRestoran.Service1();
			this.objDSStolice = objService1.UsedChairs(brojstola);
			// Detached during rebinding so the seat handler does not query with the previous
			// table's number; it then runs once for the seat shown.
			this.cboBrojStolice.SelectedIndexChanged -= new System.EventHandler(this.cboBrojStolice_SelectedIndexChanged);
			this.cboBrojStolice.DataSource = this.objDSStolice.Tables["Stolice"];
			this.cboBrojStolice.DisplayMember = "id";
			Stol = Convert.ToInt32(this.cboBrojStola.Text);
			// The handler is reattached only after Stol is updated, so later seat picks query with
			// the new table.
			this.cboBrojStolice.SelectedIndexChanged += new System.EventHandler(this.cboBrojStolice_SelectedIndexChanged);
			// When the table has no occupied seats, no bill query runs.
			if(this.cboBrojStolice.SelectedIndex >= 0)
				this.cboBrojStolice_SelectedIndexChanged(this.cboBrojStolice, System.EventArgs.Empty);
		}

		private void cboBrojStolice_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			WSRestoran.Service1 objService1 = new ZenlaNor.WSRestoran.Service1();
			// The seat number comes from the displayed id of the selected seat, and Stol must
			// already hold the chosen table.
			Stolica = Convert.ToInt32(this.cboBrojStolice.Text);	
			this.objDSRacuni = objService1.NeplaceniRacuni(Stol, Stolica, Form1.intKonobarID);
			// This grid has no table style, so it shows whatever columns the service returns.
			this.dgRacuni.DataSource = this.objDSRacuni.Tables["Racuni"];
		}

		private void btnStorno_Click(object sender, System.EventArgs e)
		{
			WSRestoran.Service1 objService1 = new ZenlaNor.WSRestoran.Service1();
			// The bill selected in the grid, taken from the grid's view, whatever its sort order.
			DataRowView objRacun = (DataRowView)this.dgRacuni.BindingContext[this.dgRacuni.DataSource, this.dgRacuni.DataMember].Current;
			// The id column identifies the bill to the service.
			int id_racuna =  Convert.ToInt32(objRacun["id"]);
			objService1.DeleteRacun(id_racuna);
			MessageBox.Show("Racun storniran", "Poruka");
			// Removes the cancelled bill from the grid.
			objRacun.Delete();
		}
	}
}
