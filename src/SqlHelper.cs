/*
 * Runs MySQL queries and commands on a new connection for each call, built from the connection
 * string named bhair; Command opens the connection and binds the arguments, and the callers
 * dispose it.
 */
using System.Configuration;
using System.Data;
using MySqlConnector;

namespace XLuSharpLibrary
{
	/// <summary>
	/// 数据库访问，参数依次名为 @0、@1…
	/// </summary>
	public static class SqlHelper
	{
		//查询到表
		public static DataTable Query(string sql, params object[] args)
		{
			DataTable dt = new DataTable();
			using (MySqlCommand cmd = Command(sql, args))
			using (cmd.Connection)
			{
				// The rows are read into the table before the using blocks close the connection,
				// so the returned table is still usable afterwards.
				dt.Load(cmd.ExecuteReader());
			}
			return dt;
		}
		//执行命令
		public static int Execute(string sql, params object[] args)
		{
			using (MySqlCommand cmd = Command(sql, args))
			using (cmd.Connection)
			{
				return cmd.ExecuteNonQuery();
			}
		}
		private static MySqlCommand Command(string sql, object[] args)
		{
			MySqlConnection conn = new MySqlConnection(ConfigurationManager.ConnectionStrings["bhair"].ConnectionString);
			conn.Open();
			MySqlCommand cmd = new MySqlCommand(sql, conn);
			for (int i = 0; i < args.Length; i++)
			{
				// Argument i becomes @i, so Query(sql, 5, "x") binds @0=5 and @1="x".
				cmd.Parameters.AddWithValue("@" + i, args[i]);
			}
			return cmd;
		}
	}
}
