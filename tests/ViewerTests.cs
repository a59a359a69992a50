using System.IO;
using System.Linq;
using ContamBase;
using Contam_Results_Viewer;
using Xunit;

namespace ContamTools.Tests
{
	public class ViewerTests
	{
		// The viewer's maxima over a .sim written here for the test project: every time step holds the same results,
		// zone/junction node n at pressure -2n, link n (paths, then ducts) with flow -1.5n and pressure difference 0.5n.
		[Fact]
		public void SimMaxima()
		{
			var project = new clsProject(null);
			// Set before reading so that project.Results is the viewer's reader, which is cast to
			// below.
			project.OverrideSimReaderOnject(new ContamRVSimReader());
			Assert.False(project.prjRead(ContamProjectTests.TempFile("viewer.prj", ContamProjectTests.Prj), false));
			int nz = project.ZoneList.Count, nj = project.JctList.Count, np = project.PathList.Count, nd = project.DuctList.Count;
			string sim = ContamProjectTests.TempFile("viewer.sim");
			using (var w = new BinaryWriter(File.Create(sim)))
			{
				// header: version, counts, one day hourly, path and zone flow data, no mass data, flow nodes, mass nodes, links
				foreach (int v in new[] { 1, nz, np, project.ContamElements.nCtms, nj, nd, 3600, 1, 0, 1, 86400, 1, 1, 0, 1 + nz + nj, 0, np + nd })
					w.Write(v);
				// cross references: ambient, zones, junctions; paths, ducts (types, then numbers)
				foreach (int v in new[] { 0 }.Concat(Enumerable.Repeat(0, nz)).Concat(Enumerable.Repeat(1, nj))
					.Concat(new[] { 0 }).Concat(Enumerable.Range(1, nz)).Concat(Enumerable.Range(1, nj))
					.Concat(Enumerable.Repeat(0, np)).Concat(Enumerable.Repeat(1, nd)).Concat(Enumerable.Range(1, np)).Concat(Enumerable.Range(1, nd)))
					w.Write(v);
				// There are 86400/3600 + 2 = 26 records, the per-day layout the reader expects.
				for (int t = 0; t <= 25; t++)
				{
					// A zeroed ambient block: two shorts and an int (8 bytes), then four weather
					// values and one value per contaminant.
					w.Write(new byte[8 + (project.ContamElements.nCtms + 4) * 4]);
					for (int x = 1; x <= np + nd; x++)
					{
						// Link x holds number, pressure difference 0.5x, primary flow -1.5x and
						// secondary flow 0.25.
						w.Write(x); w.Write(0.5f * x); w.Write(-1.5f * x); w.Write(0.25f);
					}
					for (int x = 1; x <= nz + nj; x++)
					{
						// Node x holds number, 293.15 K, pressure -2x and density 1.2.
						w.Write(x); w.Write(293.15f); w.Write(-2f * x); w.Write(1.2f);
					}
				}
			}
			Assert.True(project.Results.SimOpen(sim, project));
			var reader = (ContamRVSimReader)project.Results;

			ContamRVSimReader.MaxPressureInfo mpi = reader.FindMaxPressure(project.ZoneList);
			// Only zones count, and only those with bit 0x8 clear, so the maximum is at the
			// highest such zone.
			int z = Enumerable.Range(1, nz).Last(i => (project.ZoneList[i].flags & 0x8) == 0);
			Assert.Equal(2f * z, mpi.MaxAbs, 3);
			Assert.Equal(z, mpi.MaxZoneNumber);
			Assert.Equal(project.ZoneList[z].pld.Name, mpi.MaxLevelName);
			Assert.Equal(ContamBase.nsDate.DateUtilities.DayOfYear(1), mpi.MaxDate);

			ContamRVSimReader.MaxFlowInfo mfi = reader.FindMaxFlow(project.PathList, project.DuctList);
			Assert.Equal(1.5f * (np + nd), mfi.MaxFlow, 3);
			Assert.Equal(0.5f * (np + nd), mfi.MaxAbsPressDiff, 3);
			Assert.Equal(nd > 0 ? ContamRVSimReader.MaxFlowInfo.enuMaxType.duct : ContamRVSimReader.MaxFlowInfo.enuMaxType.path, mfi.MaxFlowType);
			// The largest flow is at the last link, which is the last duct if there is one.
			Assert.Equal(nd > 0 ? nd : np, mfi.MaxFlowNumber);
			// The search leaves the reader at the first time step.
			Assert.Equal(0, reader.TimeIndex);
			project.Results.SimClose();
		}
	}
}
