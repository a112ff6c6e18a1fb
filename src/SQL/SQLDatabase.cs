using UnityEngine;
using System;
using System.Text;
using System.Security.Cryptography;
using System.Data;
//Use MySQL Dlls
using MySql.Data.MySqlClient;

public class SQLDatabase : MonoBehaviour
{
	public SQLDatabase()
	{
		this.text = "";
	}
	
	public void Awake()
	{
		// The query runs synchronously in Awake, blocking until it finishes.
		openSqlConnection();
	}
	private void openSqlConnection()
	{
		// The password comes from the DB_PASSWORD environment variable.
		string connectionString = "SERVER=localhost;" + "DATABASE=test;" + "UID=root;" + "PASSWORD=" + Environment.GetEnvironmentVariable("DB_PASSWORD") + ";";
		
		MySqlConnection dbConnection = new MySqlConnection(connectionString);
		MySqlCommand dbCommand = dbConnection.CreateCommand();
		dbCommand.CommandText = "SELECT * FROM testtable";
		dbConnection.Open();
		//Open a Test connection:
		
		MySqlDataReader reader = dbCommand.ExecuteReader();
		while (reader.Read())
		{
			string row = "";
			
			for (int i = 0; i < reader.FieldCount; i++)
			{
				// Every field is followed by ", " and rows are joined with no separator between
				// them.
				row += reader.GetValue(i) + ", ";
			}
			this.text += row;
		}
		dbConnection.Close();
		UnityEngine.Debug.Log("Connected to database.");
		
		//close the Connection (If not it keeps open and this could cause a error if you open the Database a second time
		dbConnection.Close();
		dbConnection = null;
		UnityEngine.Debug.Log("Disconnected from database.");
	}
	
	private static void closeSqlConnection()
	{
		dbConnection.Close();
		dbConnection = null;
		
		Debug.Log("Disconnected from database.");
	}
	//Script for all the GUI stuff
	void OnGUI()
	{
		// Shows the label only once the query has returned some text.
		if (this.text != "")
		{
			Rect position = new Rect(20f, 20f, 300f, 800f);
			GUI.Label(position, this.text);
		}
	}
	/// <summary>
	/// Hashes the UTF-8 bytes; the 16-byte digest becomes 32 lower-case hex characters.
	/// </summary>
	private static string Md5AddSecret(string stringPassword)
	{
		MD5CryptoServiceProvider MD5 = new MD5CryptoServiceProvider();
		var data = Encoding.UTF8.GetBytes(stringPassword);
		data = MD5.ComputeHash(data); //MD5 Password (hashes the string to 32 hex chars)
		StringBuilder s = new StringBuilder();
		foreach (byte x in data)
		{
			s.Append(x.ToString("x2").ToLower());
		}
		return s.ToString();
	}
	
	private static IDbConnection dbConnection;
	private string text;
}
