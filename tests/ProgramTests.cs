/*
 * Checks that Program.Main sends a path to the stub process only when a path is given and the stub
 * is running, and that the stub echoes it back.
 */
using System.Diagnostics;
using Xunit;

public class ProgramTests
{
	[Fact]
	public void SendsPathToRunningMelnoDorUpOnly()
	{
		MelbeRio.Program.Main(new[] { @"C:\a b.txt" });
		var stub = Process.Start(new ProcessStartInfo("../../../../stubs/MelnoDorUp") { RedirectStandardOutput = true });
		try
		{
			// Consumes the stub's first output line, so the later reads see only lines the stub
			// writes for Main calls.
			stub.StandardOutput.ReadLine();
			MelbeRio.Program.Main(new string[0]);
			MelbeRio.Program.Main(new[] { @"C:\a b.txt" });
			// The call with no arguments produced no line, so this one comes from the call with
			// the path.
			Assert.Equal(@"0#<C:\a b.txt", stub.StandardOutput.ReadLine());
			MelbeRio.Program.Main(new[] { @"C:\ä ö.txt" });
			Assert.Equal(@"0#<C:\ä ö.txt", stub.StandardOutput.ReadLine());
		}
		finally
		{
			stub.Kill(true);
		}
	}
}
