/*
 * Runs Program.Main on scripted stdin events and checks the captured output for setup,
 * line-numbered errors on unknown and unparsable lines, and the quit dialog.
 */
using System;
using System.IO;
using Xunit;

public class StartTests : HostTest
{
	[Fact]
	public void The_start_reads_host_events_skips_bad_lines_and_ends_at_quit()
	{
		Console.SetIn(new StringReader("frames 0.5 2\nbogus line\nframes x 1\nmessage BannerAdController Exit\nmessage MessageBoxOK OnClick\nframes 1 1\n"));
		var output = Output(Program.Main);
		Assert.Contains("IAB setup succeed", output);
		Assert.Contains("error: line 2: unknown event", output);
		Assert.Contains("error: line 3: ", output);
		Assert.Contains("ui: MessageBoxText = Are you sure to quit?", output);
		// Output ends at the OK click, so the trailing frames line never runs.
		Assert.EndsWith("> message MessageBoxOK OnClick\nquit\nQuit\n", output);
	}
}
