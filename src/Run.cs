/*
 * Starts cmd.exe with no window to run a fixed batch file, waits until it exits, and logs any
 * exception to the Unity console instead of throwing it.
 */
using UnityEngine;
using System.Diagnostics;

public static class Run
{
	public static void ExternalProg() 
	{
		try
		{
			using Process p = new Process();  
			p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
			p.StartInfo.CreateNoWindow = true;        		
			p.StartInfo.UseShellExecute = false;     
	        p.StartInfo.FileName = "C:\\Windows\\system32\\cmd.exe"; 
			string ext = "C:\\Users\\someuser\\Desktop\\testFile.bat";
			p.StartInfo.Arguments = "/c" + ext;
			
			p.EnableRaisingEvents = true;

			p.Start();
			// Blocks the caller until the batch run ends.
			p.WaitForExit();
			int ExitCode = p.ExitCode;				
		}
		catch (System.Exception ee)
		{
			UnityEngine.Debug.Log(ee);
		}
		return;
	}
}
