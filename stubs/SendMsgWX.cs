// 替身：微信服务在此无法使用。每条消息连同接收者追加到工作目录下的 outbox.txt。
// Stand-in for the WeChat service, which can't be had here: each message is appended with its recipient to outbox.txt.
using System.IO;

namespace wxmanage.Common
{
	public static class SendMsgWX
	{
		public static void sendTxtMsg(string msg, string wxno)
		{
			File.AppendAllText("outbox.txt", "[" + wxno + "]\n" + msg + "\n");
		}
	}
}
