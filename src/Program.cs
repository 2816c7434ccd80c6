using System;
using System.Windows.Forms;

namespace ColorComboBoxTest
{
	static class Program
	{
		/// <summary>
		/// Точка входа: открывает главное окно
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new MainForm());
		}
	}
}
