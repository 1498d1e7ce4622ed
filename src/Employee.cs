/*
 * Looks up WeChat ids in the employee table, either for one employee or for every 店长 and 经理 who
 * has one.
 */
using System.Data;
using XLuSharpLibrary;

namespace BHair.Business.Entity
{
	/// <summary>
	/// 员工
	/// </summary>
	public class Employee
	{
		//员工的微信号，没有则为空
		public string getEmpWxno(string empId)
		{
			DataTable dt = SqlHelper.Query("select wxid from employee where id=@0", empId);
			// An unknown employee id gives the same empty string as an employee with no WeChat id.
			return dt.Rows.Count > 0 ? dt.Rows[0][0].ToString() : "";
		}
		//所有有微信号的店长和经理
		public DataTable getSyyWxno()
		{
			return SqlHelper.Query("select wxid from employee where post in (@0,@1) and wxid<>''", "店长", "经理");
		}
	}
}
