/*
 * Lets a waiter settle open bills through the restaurant web service. Picking a table fetches its
 * occupied seats. Picking a seat fetches that seat's unpaid bills for the waiter in
 * Form1.intKonobarID, shows them in the grid and shows their sum. The button marks the grid's
 * current bill as paid. Stol and Stolica carry the chosen table and seat from the combo handlers
 * to the bill query, so a table must be chosen before a seat.
 */
namespace ZenlaNor
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;

	public class Naplata : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cboBrojStolice;
		private System.Windows.Forms.ComboBox cboBrojStola;
		private System.Windows.Forms.Label label1;
		private DataSet objDSStolice;
		private DataSet objDSRacuni;
		/// <summary>
		/// Table number, 1 to 10, from cboBrojStola; it is set on each table choice and read by the
		/// seat handler's bill query.
		/// </summary>
		private int Stol;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtUkupno;
		private System.Windows.Forms.Button btnNaplati;
		private System.Windows.Forms.DataGrid dgRacuni;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
		private System.Windows.Forms.DataGridTextBoxColumn Col_ID;
		private System.Windows.Forms.DataGridTextBoxColumn Col_Iznos;
		private System.Windows.Forms.DataGridTextBoxColumn Col_Vrijeme;
		private int Stolica;
		public Naplata()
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
			this.label2 = new System.Windows.Forms.Label();
			this.cboBrojStolice = new System.Windows.Forms.ComboBox();
			this.cboBrojStola = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.dgRacuni = new System.Windows.Forms.DataGrid();
			this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
			this.Col_ID = new System.Windows.Forms.DataGridTextBoxColumn();
			this.Col_Iznos = new System.Windows.Forms.DataGridTextBoxColumn();
			this.Col_Vrijeme = new System.Windows.Forms.DataGridTextBoxColumn();
			this.label3 = new System.Windows.Forms.Label();
			this.txtUkupno = new System.Windows.Forms.TextBox();
			this.btnNaplati = new System.Windows.Forms.Button();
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
			// dgRacuni
			//
			this.dgRacuni.Location = new System.Drawing.Point(16, 72);
			this.dgRacuni.Size = new System.Drawing.Size(208, 88);
			this.dgRacuni.TableStyles.Add(this.dataGridTableStyle1);
			this.dgRacuni.Text = "dataGrid1";
			//
			// dataGridTableStyle1
			//
			this.dataGridTableStyle1.GridColumnStyles.Add(this.Col_ID);
			this.dataGridTableStyle1.GridColumnStyles.Add(this.Col_Iznos);
			this.dataGridTableStyle1.GridColumnStyles.Add(this.Col_Vrijeme);
			this.dataGridTableStyle1.MappingName = "Racuni";
			//
			// Col_ID
			//
			this.Col_ID.HeaderText = "Broj racuna";
			this.Col_ID.MappingName = "id";
			this.Col_ID.NullText = "(null)";
			//
			// Col_Iznos
			//
			this.Col_Iznos.HeaderText = "Iznos";
			this.Col_Iznos.MappingName = "iznos";
			this.Col_Iznos.NullText = "(null)";
			//
			// Col_Vrijeme
			//
			this.Col_Vrijeme.HeaderText = "Vrijeme";
			this.Col_Vrijeme.MappingName = "vrijeme";
			this.Col_Vrijeme.NullText = "(null)";
			//
			// label3
			//
			this.label3.Location = new System.Drawing.Point(32, 176);
			this.label3.Text = "Ukupno";
			//
			// txtUkupno
			//
			this.txtUkupno.Location = new System.Drawing.Point(104, 176);
			this.txtUkupno.ReadOnly = true;
			this.txtUkupno.Text = "";
			//
			// btnNaplati
			//
			this.btnNaplati.Location = new System.Drawing.Point(16, 216);
			this.btnNaplati.Size = new System.Drawing.Size(208, 32);
			this.btnNaplati.Text = "Naplati";
			this.btnNaplati.Click += new System.EventHandler(this.btnNaplati_Click);
			//
			// Naplata
			//
			this.Controls.Add(this.btnNaplati);
			this.Controls.Add(this.txtUkupno);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.dgRacuni);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cboBrojStolice);
			this.Controls.Add(this.cboBrojStola);
			this.Controls.Add(this.label1);
			this.Text = "Naplata";

		}
		#endregion
		private void cboBrojStola_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int brojstola = Convert.ToInt32(this.cboBrojStola.SelectedItem);
			WSRestoran.Service1 objService1 = new ZenlaNor.WSRestoran.Service1();
			this.objDSStolice = objService1.UsedChairs(brojstola);
			this.cboBrojStolice.SelectedIndexChanged -= new System.EventHandler(this.cboBrojStolice_SelectedIndexChanged);
			this.cboBrojStolice.DataSource = this.objDSStolice.Tables["Stolice"];
			this.cboBrojStolice.DisplayMember = "id";
			Stol = Convert.ToInt32(this.cboBrojStola.Text);
			// Reattached only after Stol holds the new table, then run once for the seat shown, so
			// its bills are listed.
			this.cboBrojStolice.SelectedIndexChanged += new System.EventHandler(this.cboBrojStolice_SelectedIndexChanged);
			// The seat handler runs only when the new seat list is not empty; with no seats, no
			// bill query is made.
			if(this.cboBrojStolice.SelectedIndex >= 0)
				this.cboBrojStolice_SelectedIndexChanged(this.cboBrojStolice, System.EventArgs.Empty);
		}

		private void cboBrojStolice_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			WSRestoran.Service1 objService1 = new ZenlaNor.WSRestoran.Service1();
			// The seat number is parsed from the displayed id text of the selected seat row, so
			// that text must be an integer.
			Stolica = Convert.ToInt32(this.cboBrojStolice.Text);	
			this.objDSRacuni = objService1.NeplaceniRacuni(Stol, Stolica, Form1.intKonobarID);
			this.dgRacuni.DataSource = this.objDSRacuni.Tables["Racuni"];
			this.txtUkupno.Text = sum_iznos().ToString();
		
		}

		/// <summary>
		/// Adds the iznos column over every row of the last fetched Racuni table. For amounts 12.50
		/// and 7.50 it returns 20.00, and for no rows it returns 0.
		/// </summary>
		private decimal sum_iznos()
		{
			decimal suma_iznos = 0;
			foreach(DataRow row in this.objDSRacuni.Tables["Racuni"].Rows)
				suma_iznos += Convert.ToDecimal(row["iznos"]);
			return suma_iznos;
		}

		private void btnNaplati_Click(object sender, System.EventArgs e)
		{
			WSRestoran.Service1 objService1 = new ZenlaNor.WSRestoran.Service1();
			// The bill selected in the grid, taken from the grid's view, whatever its sort order.
			DataRowView objRacun = (DataRowView)this.dgRacuni.BindingContext[this.dgRacuni.DataSource, this.dgRacuni.DataMember].Current;
			// The bill's id column is the key the service uses to mark it paid.
			int id_racuna =  Convert.ToInt32(objRacun["id"]);
			objService1.NaplatiRacun(id_racuna);
			MessageBox.Show("Racun naplacen", "Poruka");
			// Delete marks the row deleted so the grid stops showing it.
			objRacun.Delete();
		}

	}
}
