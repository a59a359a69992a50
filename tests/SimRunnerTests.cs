using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace ContamTools.Tests
{
	public class SimRunnerTests
	{
		// A steady, laminar 2 x 2 x 3 room at 20 C with one output slice normal to z (the second)
		const string Cfd = @"'Room.cfd'
Steady Airflow?(1=Yes,0=No),Steady Contaminant Transport?(1=Yes,0=No),WPP
1,1,0

Time Step,Max Time,Criterion for C,Max Iteration for C,Tecplot Printing Step
1, 100, 1e-06, 1000, 5

Energy Calculation?(1=Yes,0=No)
1

Contaminant Calculation?(1=Yes,0=No)
0,0,0,0,0,0,0

Laminar Airflow?(T=Yes,F=No)
T

Size of the Enclosure
X(L),	Y(W),	Z(H)
2, 2, 3

Number of Control Volumes in Three Directions
X(L),	Y(W),	Z(H)
2, 2, 3

Size of Control Volumes
X Direction
1 1 
Y Direction
1 1 
Z Direction
1 1 1 

Initial Values for Temperature, Reference Temperature
20, 20

OUT File Output Slices X
0

OUT File Output Slices Y
0

OUT File Output Slices Z
1, 2

Reference Density
1.2
";

		[Fact]
		public void RunsTheCFD0StandInOnTheCfdFileAndSaysWhenItHasFinished()
		{
			// A fixed subdirectory of the temp folder, reused by every run.
			string dir = Path.Combine(Path.GetTempPath(), "SimRunnerTests");
			Directory.CreateDirectory(dir);
			string cfd = Path.Combine(dir, "Room.cfd");
			string output = Path.ChangeExtension(cfd, ".out");
			File.WriteAllText(cfd, Cfd);
			// Deleting an old .out stops a previous run from passing the test. File.Delete does
			// nothing when the file is absent.
			File.Delete(output);

			// SimRunner is internal to the editor: reached by reflection (Mono can't check the editor's friends without WPF)
			bool? failed = null;
			// failed stays null unless SimulationFinished is raised before RunSimulation returns,
			// and Assert.False fails on null.
			Action<bool> finished = ReturnValue => failed = ReturnValue;
			Type type = Type.GetType("CFD0_Editor.SimRunner, CFD0 Editor", true);
			object runner = Activator.CreateInstance(type, cfd, Enum.Parse(type.GetNestedType("SimEngines"), "CFD0"));
			EventInfo ev = type.GetEvent("SimulationFinished");
			// The handler type is known only at run time, so the lambda's target and method are
			// bound to it.
			ev.AddEventHandler(runner, Delegate.CreateDelegate(ev.EventHandlerType, finished.Target, finished.Method));
			type.GetMethod("RunSimulation").Invoke(runner, null);

			Assert.False(failed);
			using (BinaryReader br = new BinaryReader(File.OpenRead(output)))
			{
				// start day and time, end day and time, time step
				Assert.Equal(new[] { 1, 0, 1, 0, 1 }, new[] { br.ReadInt32(), br.ReadInt32(), br.ReadInt32(), br.ReadInt32(), br.ReadInt32() });
				// The enclosure size in metres comes first, then the control volume counts.
				Assert.Equal(new[] { 2.0, 2, 3 }, new[] { br.ReadDouble(), br.ReadDouble(), br.ReadDouble() });
				Assert.Equal(new[] { 2, 2, 3 }, new[] { br.ReadInt32(), br.ReadInt32(), br.ReadInt32() });
				// no x or y slices, one z slice: the second
				Assert.Equal(new[] { 0, 0, 1, 2 }, new[] { br.ReadInt32(), br.ReadInt32(), br.ReadInt32(), br.ReadInt32() });
				// P, U, V, W and T active, then nothing else
				for (int i = 0; i < 13; i++)
					Assert.Equal(i < 5 ? 1 : 0, br.ReadInt32());
				// control volume centres
				Assert.Equal(new[] { 0.5, 1.5, 0.5, 1.5, 0.5, 1.5, 2.5 }, new[] { br.ReadDouble(), br.ReadDouble(), br.ReadDouble(), br.ReadDouble(), br.ReadDouble(), br.ReadDouble(), br.ReadDouble() });
				// the first record: day, time, cell (1, 1, 2), then P, U, V, W, speed and T
				Assert.Equal(new[] { 1, 0, 1, 1, 2 }, new[] { br.ReadInt32(), br.ReadInt32(), br.ReadInt32(), br.ReadInt32(), br.ReadInt32() });
				// Hydrostatic pressure at centre height 1.5 m with reference density 1.2 is -1.2 ×
				// 9.81 × 1.5 = -17.658.
				Assert.Equal(-1.2 * 9.81 * 1.5, br.ReadDouble(), 10);
				// The air is still, at the initial 20 C.
				Assert.Equal(new[] { 0.0, 0, 0, 0, 20 }, new[] { br.ReadDouble(), br.ReadDouble(), br.ReadDouble(), br.ReadDouble(), br.ReadDouble() });
			}
		}
	}
}
