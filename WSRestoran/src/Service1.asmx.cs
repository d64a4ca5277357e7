/*
 * Exposes restaurant operations as web methods, each running one SQL Server stored procedure, or a
 * sequence of them, through command objects built once per instance on one shared connection. The
 * constructor builds the commands and then loads the connection string, so that order must stay.
 * Every call sets its parameters, opens the shared connection, executes, and closes it in a
 * finally block so the next call can open it again. Bill inserts take the new bill id from the
 * procedure's return value and then insert the bill's items under that id.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Web;
using System.Web.Services;
using System.Web.Mail;
using System.Data.SqlClient;
using System.Configuration;

namespace WSRestoran
{
	/// <summary>
	/// Summary description for Service1.
	/// </summary>
	public class Service1 : System.Web.Services.WebService
	{
		/// <summary>
		/// Commands keep parameter values between calls on the same instance, so each web method
		/// assigns every parameter it relies on before executing.
		/// </summary>
		private System.Data.SqlClient.SqlCommand comInsertRacun;
		private System.Data.SqlClient.SqlCommand comInsertStavka;
		private System.Diagnostics.EventLog eventLog;
		private System.Data.SqlClient.SqlCommand comLogin;
		private System.Data.SqlClient.SqlCommand comSlobodneStolice;
		private System.Data.SqlClient.SqlCommand comStorno;
		private System.Data.SqlClient.SqlConnection sqlConnection1;
		private System.Data.SqlClient.SqlCommand comReturnKonobarID;
		private System.Data.SqlClient.SqlCommand comSelectArtikli;
		private System.Data.SqlClient.SqlCommand comZauzeteStolice;
		private System.Data.SqlClient.SqlCommand comSelectRacuni;
		private System.Data.SqlClient.SqlCommand comNaplatiRacun;
		private System.Data.SqlClient.SqlCommand comDeleteRacun;
		private System.Data.SqlClient.SqlCommand comAktivirajAlarm;
		private System.Data.SqlClient.SqlCommand comDeAktivirajAlarm;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Service1()
		{
			//CODEGEN: This call is required by the ASP.NET Web Services Designer
			InitializeComponent();
			// Must run after InitializeComponent, because it writes to sqlConnection1, which that
			// method creates.
			SetConnString();
		}

		#region Component Designer generated code
		
		//NOTE: The following procedure is required by the Web Services Designer
		//It can be modified using the Web Services Designer.  
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]private void InitializeComponent()
		{
			this.comInsertRacun = new System.Data.SqlClient.SqlCommand();
			this.sqlConnection1 = new System.Data.SqlClient.SqlConnection();
			this.comInsertStavka = new System.Data.SqlClient.SqlCommand();
			this.eventLog = new System.Diagnostics.EventLog();
			this.comLogin = new System.Data.SqlClient.SqlCommand();
			this.comSlobodneStolice = new System.Data.SqlClient.SqlCommand();
			this.comStorno = new System.Data.SqlClient.SqlCommand();
			this.comReturnKonobarID = new System.Data.SqlClient.SqlCommand();
			this.comSelectArtikli = new System.Data.SqlClient.SqlCommand();
			this.comZauzeteStolice = new System.Data.SqlClient.SqlCommand();
			this.comSelectRacuni = new System.Data.SqlClient.SqlCommand();
			this.comNaplatiRacun = new System.Data.SqlClient.SqlCommand();
			this.comDeleteRacun = new System.Data.SqlClient.SqlCommand();
			this.comAktivirajAlarm = new System.Data.SqlClient.SqlCommand();
			this.comDeAktivirajAlarm = new System.Data.SqlClient.SqlCommand();
			((System.ComponentModel.ISupportInitialize)(this.eventLog)).BeginInit();
			// 
			// comInsertRacun
			// 
			this.comInsertRacun.CommandText = "dbo.[sp_insert_racun]";
			this.comInsertRacun.CommandType = System.Data.CommandType.StoredProcedure;
			this.comInsertRacun.Connection = this.sqlConnection1;
			this.comInsertRacun.Parameters.Add(new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, ((System.Byte)(0)), ((System.Byte)(0)), "", System.Data.DataRowVersion.Current, null));
			this.comInsertRacun.Parameters.Add(new System.Data.SqlClient.SqlParameter("@konobar_fk_1", System.Data.SqlDbType.BigInt, 8));
			this.comInsertRacun.Parameters.Add(new System.Data.SqlClient.SqlParameter("@stol_fk_2", System.Data.SqlDbType.BigInt, 8));
			this.comInsertRacun.Parameters.Add(new System.Data.SqlClient.SqlParameter("@stolica_fk_3", System.Data.SqlDbType.BigInt, 8));
			// 
			// sqlConnection1
			// 
			this.sqlConnection1.InfoMessage += new System.Data.SqlClient.SqlInfoMessageEventHandler(this.sqlConnection1_InfoMessage);
			// 
			// comInsertStavka
			// 
			this.comInsertStavka.CommandText = "dbo.[sp_insert_stavka]";
			this.comInsertStavka.CommandType = System.Data.CommandType.StoredProcedure;
			this.comInsertStavka.Connection = this.sqlConnection1;
			this.comInsertStavka.Parameters.Add(new System.Data.SqlClient.SqlParameter("@racun_fk_1", System.Data.SqlDbType.BigInt, 8));
			this.comInsertStavka.Parameters.Add(new System.Data.SqlClient.SqlParameter("@artikal_fk_2", System.Data.SqlDbType.BigInt, 8));
			this.comInsertStavka.Parameters.Add(new System.Data.SqlClient.SqlParameter("@kolicina_3", System.Data.SqlDbType.Decimal, 9, System.Data.ParameterDirection.Input, false, ((System.Byte)(18)), ((System.Byte)(0)), "", System.Data.DataRowVersion.Current, null));
			// 
			// eventLog
			// 
			this.eventLog.Source = "WSRestoran";
			// 
			// comLogin
			// 
			this.comLogin.CommandText = "dbo.[sp_check_konobar]";
			this.comLogin.CommandType = System.Data.CommandType.StoredProcedure;
			this.comLogin.Connection = this.sqlConnection1;
			this.comLogin.Parameters.Add(new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, ((System.Byte)(0)), ((System.Byte)(0)), "", System.Data.DataRowVersion.Current, null));
			this.comLogin.Parameters.Add(new System.Data.SqlClient.SqlParameter("@name", System.Data.SqlDbType.VarChar, 10));
			this.comLogin.Parameters.Add(new System.Data.SqlClient.SqlParameter("@pass", System.Data.SqlDbType.VarChar, 10));
			// 
			// comSlobodneStolice
			// 
			this.comSlobodneStolice.CommandText = "dbo.[sp_slobodne_stolice]";
			this.comSlobodneStolice.CommandType = System.Data.CommandType.StoredProcedure;
			this.comSlobodneStolice.Connection = this.sqlConnection1;
			this.comSlobodneStolice.Parameters.Add(new System.Data.SqlClient.SqlParameter("@stol", System.Data.SqlDbType.Int, 4));
			// 
			// comStorno
			// 
			this.comStorno.CommandText = "dbo.[sp_storno]";
			this.comStorno.CommandType = System.Data.CommandType.StoredProcedure;
			this.comStorno.Connection = this.sqlConnection1;
			this.comStorno.Parameters.Add(new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, ((System.Byte)(0)), ((System.Byte)(0)), "", System.Data.DataRowVersion.Current, null));
			this.comStorno.Parameters.Add(new System.Data.SqlClient.SqlParameter("@stol", System.Data.SqlDbType.Int, 4));
			this.comStorno.Parameters.Add(new System.Data.SqlClient.SqlParameter("@stolica", System.Data.SqlDbType.Int, 4));
			// 
			// comReturnKonobarID
			// 
			this.comReturnKonobarID.CommandText = "dbo.[Return_KonobarID]";
			this.comReturnKonobarID.CommandType = System.Data.CommandType.StoredProcedure;
			this.comReturnKonobarID.Connection = this.sqlConnection1;
			this.comReturnKonobarID.Parameters.Add(new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, ((System.Byte)(0)), ((System.Byte)(0)), "", System.Data.DataRowVersion.Current, null));
			this.comReturnKonobarID.Parameters.Add(new System.Data.SqlClient.SqlParameter("@username", System.Data.SqlDbType.VarChar, 20));
			// 
			// comSelectArtikli
			// 
			this.comSelectArtikli.CommandText = "dbo.[sp_Select_Artikli]";
			this.comSelectArtikli.CommandType = System.Data.CommandType.StoredProcedure;
			this.comSelectArtikli.Connection = this.sqlConnection1;
			this.comSelectArtikli.Parameters.Add(new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, ((System.Byte)(0)), ((System.Byte)(0)), "", System.Data.DataRowVersion.Current, null));
			// 
			// comZauzeteStolice
			// 
			this.comZauzeteStolice.CommandText = "dbo.[sp_zauzete_stolice]";
			this.comZauzeteStolice.CommandType = System.Data.CommandType.StoredProcedure;
			this.comZauzeteStolice.Connection = this.sqlConnection1;
			this.comZauzeteStolice.Parameters.Add(new System.Data.SqlClient.SqlParameter("@stol", System.Data.SqlDbType.Int, 4));
			// 
			// comSelectRacuni
			// 
			this.comSelectRacuni.CommandText = "dbo.[sp_SelectRacuni]";
			this.comSelectRacuni.CommandType = System.Data.CommandType.StoredProcedure;
			this.comSelectRacuni.Connection = this.sqlConnection1;
			this.comSelectRacuni.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Stol", System.Data.SqlDbType.Int, 4));
			this.comSelectRacuni.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Stolica", System.Data.SqlDbType.Int, 4));
			this.comSelectRacuni.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Konobar", System.Data.SqlDbType.Int, 4));
			// 
			// comNaplatiRacun
			// 
			this.comNaplatiRacun.CommandText = "dbo.[sp_NaplatiRacun]";
			this.comNaplatiRacun.CommandType = System.Data.CommandType.StoredProcedure;
			this.comNaplatiRacun.Connection = this.sqlConnection1;
			this.comNaplatiRacun.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Racun", System.Data.SqlDbType.Int, 4));

			// comDeleteRacun
			// 
			this.comDeleteRacun.CommandText = "dbo.[sp_delete_racun]";
			this.comDeleteRacun.CommandType = System.Data.CommandType.StoredProcedure;
			this.comDeleteRacun.Connection = this.sqlConnection1;
			this.comDeleteRacun.Parameters.Add(new System.Data.SqlClient.SqlParameter("@id_1", System.Data.SqlDbType.BigInt, 8));

			// comAktivirajAlarm
			// 
			this.comAktivirajAlarm.CommandText = "dbo.[AktivirajAlarm]";
			this.comAktivirajAlarm.CommandType = System.Data.CommandType.StoredProcedure;
			this.comAktivirajAlarm.Connection = this.sqlConnection1;
			this.comAktivirajAlarm.Parameters.Add(new System.Data.SqlClient.SqlParameter("@konobar", System.Data.SqlDbType.Int, 4));
			this.comAktivirajAlarm.Parameters.Add(new System.Data.SqlClient.SqlParameter("@stol", System.Data.SqlDbType.Int, 4));
			// 
			// comDeAktivirajAlarm
			// 
			this.comDeAktivirajAlarm.CommandText = "dbo.[DeAktivirajAlarm]";
			this.comDeAktivirajAlarm.CommandType = System.Data.CommandType.StoredProcedure;
			this.comDeAktivirajAlarm.Connection = this.sqlConnection1;
			this.comDeAktivirajAlarm.Parameters.Add(new System.Data.SqlClient.SqlParameter("@stol", System.Data.SqlDbType.Int, 4));
			((System.ComponentModel.ISupportInitialize)(this.eventLog)).EndInit();

		}
		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// InitializeComponent never assigns components, so it stays null here and only the
			// base disposal runs.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);		
		}

	
		#region Prodavnica metode
		
		/// <summary>
		/// Reads the ConnestionString appSettings key and throws ApplicationException when it is
		/// absent or empty, which makes the constructor fail.
		/// </summary>
		private void SetConnString()
		{
			string connString = System.Configuration.ConfigurationSettings.AppSettings["ConnestionString"];
			if (connString == null || connString.Length == 0)
			{
				throw new System.ApplicationException("Nevelja ti ConnectionString pasa !");
			}
			else
			{
				sqlConnection1.ConnectionString = connString;
			}
		
		}

		/// <summary>
		/// Inserts one bill for Konobar, Stol and Stolica, then every row of objDSStavke's Stavke
		/// table as its items; the bill is stored before any item, each in its own open and close.
		/// </summary>
		[WebMethod]
		public void InsertRacun(int Konobar, int Stol, int Stolica,DataSet objDSStavke)
		{
			//ovde gi postavuvame parametrite
			comInsertRacun.Parameters["@konobar_fk_1"].Value = Konobar;
			comInsertRacun.Parameters["@stol_fk_2"].Value = Stol;
			comInsertRacun.Parameters["@stolica_fk_3"].Value = Stolica;
			
			sqlConnection1.Open();
			try
			{
				comInsertRacun.ExecuteNonQuery();
			}
			finally
			{
				sqlConnection1.Close();
			}
			// The return value is only filled in after execution; Convert.ToInt32 turns it into
			// the bill id given to every item.
			int intRacunID = Convert.ToInt32(comInsertRacun.Parameters["@RETURN_VALUE"].Value) ; 
			InsertStavkeTable(intRacunID,objDSStavke);
		}

		/// <summary>
		/// Inserts each Racuni row as a bill, then the Stavke rows linked to it through
		/// Racuni_Stavke_Relation, after giving them the returned id.
		/// </summary>
		[WebMethod]
		public void Insert(DataSet ds)
		{
			// The items take their bill's new id, which no bill row of the DataSet holds.
			ds.EnforceConstraints = false;
			foreach(DataRow objRacuniRow in ds.Tables["Racuni"].Rows)
			{
				// These are unboxing casts, so the columns must hold Int32 values; DBNull or
				// another numeric type throws InvalidCastException.
				comInsertRacun.Parameters["@konobar_fk_1"].Value = (int)objRacuniRow["Konobar"];
				comInsertRacun.Parameters["@stol_fk_2"].Value = (int)objRacuniRow["Stol"];
				comInsertRacun.Parameters["@stolica_fk_3"].Value = (int)objRacuniRow["Stolica"];
				try
				{
					sqlConnection1.Open();
					comInsertRacun.ExecuteNonQuery();
				}
				catch(Exception ex)
				{
					// A failure is logged with a timestamp and rethrown, ending the loop; bills
					// inserted by earlier iterations are not undone here.
					WriteLog(System.DateTime.Now.ToString() + " " +ex.Message);
					throw;
				}
				finally
				{
					sqlConnection1.Close();
				}

				int intRacunID = (int)comInsertRacun.Parameters["@RETURN_VALUE"].Value;
				// Child rows are collected before RacunID changes; for example, a returned id of
				// 42 sets RacunID to 42 in each item of this bill before InsertStavke reads it.
				DataRow[] childRows = objRacuniRow.GetChildRows("Racuni_Stavke_Relation");
				foreach(DataRow objStavkiRow in childRows)
					objStavkiRow["RacunID"] = intRacunID;
				InsertStavke(childRows);
			}
		}

		/// <summary>
		/// Reads Artikl and Kolicina through Convert, so any convertible value type is accepted; an
		/// empty Stavke table inserts nothing.
		/// </summary>
		private void InsertStavkeTable(int RacunID, DataSet Stavke)
		{

			
			foreach(DataRow objStavkiRow in Stavke.Tables["Stavke"].Rows)
			{
				comInsertStavka.Parameters["@racun_fk_1"].Value = RacunID;
				comInsertStavka.Parameters["@artikal_fk_2"].Value = Convert.ToInt32(objStavkiRow["Artikl"]);
				comInsertStavka.Parameters["@kolicina_3"].Value = Convert.ToDecimal(objStavkiRow["Kolicina"]);

				sqlConnection1.Open();
				try
				{
					comInsertStavka.ExecuteNonQuery();
				}
				finally
				{
					sqlConnection1.Close();
				}

			}

		}

		/// <summary>
		/// Unlike InsertStavkeTable, this uses unboxing casts on RacunID, Artikal and Kolicina, so
		/// those columns must hold Int32, Int32 and Decimal; failures are logged and rethrown as in
		/// Insert.
		/// </summary>
		private void InsertStavke(DataRow[] dr)
		{
			
			foreach(DataRow objStavkiRow in dr)
			{
				comInsertStavka.Parameters["@racun_fk_1"].Value = (int)objStavkiRow["RacunID"];
				comInsertStavka.Parameters["@artikal_fk_2"].Value = (int)objStavkiRow["Artikal"];
				comInsertStavka.Parameters["@kolicina_3"].Value = (decimal)objStavkiRow["Kolicina"];
				
				try
				{
					sqlConnection1.Open();
					comInsertStavka.ExecuteNonQuery();
				}
				catch(Exception ex)
				{
					WriteLog(System.DateTime.Now.ToString() + " " +ex.Message);
					throw;
				}
				finally
				{
					sqlConnection1.Close();
				}

			}

		}
		 
		/// <summary>
		/// Registers the WSRestoran source under the Application log if it does not exist yet, then
		/// writes the message as an entry.
		/// </summary>
		private void WriteLog(string message)
		{
			if(!System.Diagnostics.EventLog.SourceExists("WSRestoran"))
			{
				System.Diagnostics.EventLog.CreateEventSource("WSRestoran", "Application");
			}
			
			eventLog.Source = "WSRestoran";
			eventLog.WriteEntry(message);
		}

		/// <summary>
		/// The id is the stored procedure's return value for the given user name.
		/// </summary>
		[WebMethod]
		public int KonobarID(string strUserName)
		{
			comReturnKonobarID.Parameters["@username"].Value = strUserName;

			
			sqlConnection1.Open();
			try
			{
				comReturnKonobarID.ExecuteNonQuery();
			}
			finally
			{
				sqlConnection1.Close();
			}

			int intReturnValue = (int)comReturnKonobarID.Parameters["@RETURN_VALUE"].Value;
			return intReturnValue; 

		}

		[WebMethod]
		public bool LogIn(string strUserName, string strPassword)
		{
			bool blnLogIn = false;
			comLogin.Parameters["@name"].Value = strUserName;
			comLogin.Parameters["@pass"].Value = strPassword;
			sqlConnection1.Open();
			try
			{
				comLogin.ExecuteNonQuery();
			}
			finally
			{
				sqlConnection1.Close();
			}
			// Convert.ToBoolean maps the integer return value: 0 gives false, and any other value,
			// such as 1, gives true.
			blnLogIn = Convert.ToBoolean(comLogin.Parameters["@RETURN_VALUE"].Value);
			return blnLogIn;
		}

		/// <summary>
		/// Because the connection is opened here, Fill leaves it open and the finally block closes
		/// it; the result holds one table named Artikli.
		/// </summary>
		[WebMethod]
		public DataSet Artikli()
		{
			DataSet ds = new DataSet();
			SqlDataAdapter da = new SqlDataAdapter(comSelectArtikli);
			sqlConnection1.Open();
			try
			{
				da.Fill(ds,"Artikli");
			}
			finally
			{
				sqlConnection1.Close();
			}
			da.Dispose();

			return ds;
		}


		/// <summary>
		/// The rows go into a table named Stolice, the same name that UsedChairs uses.
		/// </summary>
		[WebMethod]
		public DataSet FreeChairs(int intStol)
		{
			DataSet ds = new DataSet();
			SqlDataAdapter da = new SqlDataAdapter(comSlobodneStolice);
			comSlobodneStolice.Parameters["@stol"].Value = intStol;
			sqlConnection1.Open();
			try
			{
				da.Fill(ds,"Stolice");
			}
			finally
			{
				sqlConnection1.Close();
			}
			da.Dispose();

			return ds;
		}

		[WebMethod]
		public DataSet UsedChairs(int intStol)
		{
			DataSet ds = new DataSet();
			SqlDataAdapter da = new SqlDataAdapter(comZauzeteStolice);
			comZauzeteStolice.Parameters["@stol"].Value = intStol;
			sqlConnection1.Open();
			try
			{
				da.Fill(ds,"Stolice");
			}
			finally
			{
				sqlConnection1.Close();
			}
			da.Dispose();

			return ds;
		}

		/// <summary>
		/// Returns true whenever the procedure runs without an exception; failures reach the caller
		/// as exceptions, never as false.
		/// </summary>
		[WebMethod]
		public bool Storno(int intStol, int intStolica)
		{
			comStorno.Parameters["@stol"].Value = intStol;
			comStorno.Parameters["@stolica"].Value = intStolica;


			sqlConnection1.Open();
			try
			{
				comStorno.ExecuteNonQuery();
			}
			finally
			{
				sqlConnection1.Close();
			}

			return true;
		}

		[WebMethod]
		public DataSet NeplaceniRacuni(int intStol, int intStolica, int intKonobar)
		{
			
			DataSet ds = new DataSet();
			SqlDataAdapter da = new SqlDataAdapter(comSelectRacuni);
			comSelectRacuni.Parameters["@stol"].Value = intStol;
			comSelectRacuni.Parameters["@stolica"].Value = intStolica;
			comSelectRacuni.Parameters["@konobar"].Value = intKonobar;
			sqlConnection1.Open();
			try
			{
				da.Fill(ds,"Racuni");
			}
			finally
			{
				sqlConnection1.Close();
			}
			da.Dispose();

			return ds;
		}

		/// <summary>
		/// Returns nothing, so the caller learns of a failure only through an exception.
		/// </summary>
		[WebMethod]
		public void NaplatiRacun (int intRacun)
		{
			comNaplatiRacun.Parameters["@Racun"].Value = intRacun;

			sqlConnection1.Open();
			try
			{
				comNaplatiRacun.ExecuteNonQuery();
			}
			finally
			{
				sqlConnection1.Close();
			}
		}

		/// <summary>
		/// The int id is widened to the BigInt parameter without loss.
		/// </summary>
		[WebMethod]
		public void DeleteRacun(int intRacunID)
		{
			
			comDeleteRacun.Parameters["@id_1"].Value = intRacunID;

			sqlConnection1.Open();
			try
			{
				comDeleteRacun.ExecuteNonQuery();
			}
			finally
			{
				sqlConnection1.Close();
			}
			
		}

		/// <summary>
		/// Sets both Konobar and table, while DeAktiviraj_Alarm takes only the table.
		/// </summary>
		[WebMethod]
		public void Aktiviraj_Alarm(int intKonobar, int intStol)
		{
			
			comAktivirajAlarm.Parameters["@konobar"].Value = intKonobar;
			comAktivirajAlarm.Parameters["@stol"].Value = intStol;

			sqlConnection1.Open();
			try
			{
				comAktivirajAlarm.ExecuteNonQuery();
			}
			finally
			{
				sqlConnection1.Close();
			}
		}

		
		[WebMethod]
		public void DeAktiviraj_Alarm(int intStol)
		{
			comDeAktivirajAlarm.Parameters["@stol"].Value = intStol;

			sqlConnection1.Open();
			try
			{
				comDeAktivirajAlarm.ExecuteNonQuery();
			}
			finally
			{
				sqlConnection1.Close();
			}
		}
		#endregion

		/// <summary>
		/// Wired to the connection's InfoMessage event in InitializeComponent; the empty body drops
		/// the informational messages the server sends.
		/// </summary>
		private void sqlConnection1_InfoMessage(object sender, System.Data.SqlClient.SqlInfoMessageEventArgs e)
		{
		
		}
	}
}
