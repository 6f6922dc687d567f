using System;
using System.Windows.Forms;

namespace TorreVio
{
	public class Program
	{
		/// <summary>
		/// The data folder is the first argument, else the current folder.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			string folder = Environment.CurrentDirectory;
			if (args.Length > 0)
			{
				folder = args[0];
			}
			Application.Run(new FormMain(folder));
		}
	}
}
