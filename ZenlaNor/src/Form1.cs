/*
 * A Windows Forms start window for waiters. Main runs it, and the login button asks the web
 * service to check the user name and password. On success it stores the waiter's id in the static
 * intKonobarID and enables the three buttons that open the Racun, Naplata and Storniraj windows.
 * Those buttons start disabled, so from here intKonobarID is always set before any of those
 * windows can open.
 */
namespace ZenlaNor
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;

	/// <summary>
	/// Main form: the waiter logs in, then opens a new bill, settles a bill or cancels a bill.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Id of the logged-in waiter, read by Racun, Naplata and Storniraj.
		/// </summary>
		public static int intKonobarID;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtKorisnik;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtLozinka;
		private System.Windows.Forms.Button btnLogIn;
		private System.Windows.Forms.Button btnRacun;
		private System.Windows.Forms.Button btnNaplata;
		private System.Windows.Forms.Button btnStorniraj;
		public Form1()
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
			this.label1 = new System.Windows.Forms.Label();
			this.txtKorisnik = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtLozinka = new System.Windows.Forms.TextBox();
			this.btnLogIn = new System.Windows.Forms.Button();
			this.btnRacun = new System.Windows.Forms.Button();
			this.btnNaplata = new System.Windows.Forms.Button();
			this.btnStorniraj = new System.Windows.Forms.Button();
			//
			// label1
			//
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Text = "Korisnik";
			//
			// txtKorisnik
			//
			this.txtKorisnik.Location = new System.Drawing.Point(120, 8);
			this.txtKorisnik.Text = "";
			//
			// label2
			//
			this.label2.Location = new System.Drawing.Point(8, 40);
			this.label2.Text = "Lozinka";
			//
			// txtLozinka
			//
			this.txtLozinka.Location = new System.Drawing.Point(120, 32);
			this.txtLozinka.PasswordChar = '*';
			this.txtLozinka.Text = "";
			//
			// btnLogIn
			//
			this.btnLogIn.Location = new System.Drawing.Point(12, 64);
			this.btnLogIn.Size = new System.Drawing.Size(208, 24);
			this.btnLogIn.Text = "Prijava";
			this.btnLogIn.Click += new System.EventHandler(this.btnLogIn_Click);
			//
			// btnRacun
			//
			this.btnRacun.Enabled = false;
			this.btnRacun.Location = new System.Drawing.Point(12, 112);
			this.btnRacun.Size = new System.Drawing.Size(208, 24);
			this.btnRacun.Text = "Novi racun";
			this.btnRacun.Click += new System.EventHandler(this.btnRacun_Click);
			//
			// btnNaplata
			//
			this.btnNaplata.Enabled = false;
			this.btnNaplata.Location = new System.Drawing.Point(12, 144);
			this.btnNaplata.Size = new System.Drawing.Size(208, 24);
			this.btnNaplata.Text = "Naplata";
			this.btnNaplata.Click += new System.EventHandler(this.btnNaplata_Click);
			//
			// btnStorniraj
			//
			this.btnStorniraj.Enabled = false;
			this.btnStorniraj.Location = new System.Drawing.Point(12, 176);
			this.btnStorniraj.Size = new System.Drawing.Size(208, 24);
			this.btnStorniraj.Text = "Storniraj";
			this.btnStorniraj.Click += new System.EventHandler(this.btnStorniraj_Click);
			//
			// Form1
			//
			this.Controls.Add(this.btnStorniraj);
			this.Controls.Add(this.btnNaplata);
			this.Controls.Add(this.btnRacun);
			this.Controls.Add(this.btnLogIn);
			this.Controls.Add(this.txtLozinka);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtKorisnik);
			this.Controls.Add(this.label1);
			this.Text = "ZenlaNor";

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.Run(new Form1());
		}

		private void btnLogIn_Click(object sender, System.EventArgs e)
		{
			WSRestoran.Service1 objService1 = new ZenlaNor.WSRestoran.Service1();
			// A failed check shows a message and returns before intKonobarID or the buttons
			// change, so an earlier successful login stays in effect.
			if(!objService1.LogIn(this.txtKorisnik.Text, this.txtLozinka.Text))
			{
				MessageBox.Show("Pogresno korisnicko ime ili lozinka", "Poruka");
				return;
			}
			// The id comes from a second call keyed on the user name alone.
			intKonobarID = objService1.KonobarID(this.txtKorisnik.Text);
			this.btnRacun.Enabled = true;
			this.btnNaplata.Enabled = true;
			this.btnStorniraj.Enabled = true;
		}

		private void btnRacun_Click(object sender, System.EventArgs e)
		{
			// Show is non-modal, so each click opens one more window and several can be open at
			// once.
			new Racun().Show();
		}

		private void btnNaplata_Click(object sender, System.EventArgs e)
		{
			new Naplata().Show();
		}

		private void btnStorniraj_Click(object sender, System.EventArgs e)
		{
			new Storniraj().Show();
		}
	}
}
