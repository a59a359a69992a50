using System;
using System.IO;
using ContamBase;
using Xunit;

namespace ContamTools.Tests
{
	public class SimReaderTests
	{
		// Value of item (kind*10+item) in the time step record r of the test .sim file.
		static float V(int r, int kind, int item = 0) => r * 100 + kind * 10 + item;

		// Record of day d (1 or 2) and time index ti: each day takes (86400/tsres + 2) records in the layout clsSimReader reads.
		static int Rec(int d, int ti) => (d - 1) * 4 + ti;

		// Results of the test project (3 zones, 3 paths, 2 junctions of which 1 a terminal, 1 duct, 1 contaminant)
		// every 12 h from Jan 1 00:00:00 to Jan 2 12:00:00.
		static string WriteSim(string name)
		{
			string path = ContamProjectTests.TempFile(name + ".sim");
			using (var w = new BinaryWriter(File.Create(path)))
			{
				// The time step 43200 s is 12 h. The last three counts (6 flow nodes, 6 mass
				// nodes, 5 links) must match the tables written next.
				foreach (int h in new[] { 24, 3, 3, 1, 2, 1, 43200, 1, 0, 2, 43200, 1, 1, 1, 6, 6, 5 })
					w.Write(h);
				// nodes (ambient, zones, terminal, junction) twice, for flows and masses; then links (paths, duct, terminal)
				int[] nodeTypes = { 0, 0, 0, 0, 2, 1 }, nodeNrs = { 0, 1, 2, 3, 1, 2 };
				// Each table pair is written as types, then numbers. The node pair goes in once
				// for flow nodes and again for mass nodes.
				foreach (int[] table in new[] { nodeTypes, nodeNrs, nodeTypes, nodeNrs, new[] { 0, 0, 0, 1, 2 }, new[] { 1, 2, 3, 1, 1 } })
					foreach (int v in table)
						w.Write(v);
				for (int r = 0; r < 6; r++)
				{
					w.Write((short)(r / 4 + 1));
					w.Write((short)1);
					// Day 1 takes records 0 to 3 at 0, 12, 24 and 36 h, but the reader shows only
					// 0 and 12 h. Day 2 takes records 4 and 5.
					w.Write(r % 4 * 43200);
					// This is the ambient block. Four weather values come first (temperature
					// first, pressure second), then one concentration per contaminant, e.g. V(5,
					// 8) = 580.
					foreach (float f in new[] { V(r, 0, 1), V(r, 0, 2), V(r, 0, 3), V(r, 0, 4), V(r, 8) })
						w.Write(f);
					// Each link record holds number, pressure difference, primary flow and
					// secondary flow. Duct 1 is link 4 and the terminal is link 5.
					for (int k = 1; k <= 5; k++)
					{
						w.Write(k);
						w.Write(V(r, 1, k));
						w.Write(V(r, 2, k));
						w.Write(V(r, 3, k));
					}
					// Node records are numbered as in the node table and hold temperature,
					// pressure and density.
					for (int k = 1; k <= 5; k++)
					{
						w.Write(k);
						w.Write(V(r, 4, k));
						w.Write(V(r, 5, k));
						w.Write(V(r, 6, k));
					}
					// These are the concentrations of mass nodes 1 to 5. The ambient one is
					// already in the ambient block.
					for (int k = 1; k <= 5; k++)
					{
						w.Write(k);
						w.Write(V(r, 7, k));
					}
				}
			}
			return path;
		}

		/// <summary>
		/// CallerMemberName gives each test its own .sim file, so two tests do not write the same
		/// file.
		/// </summary>
		static clsProject Open([System.Runtime.CompilerServices.CallerMemberName] string name = "")
		{
			clsProject p = ContamProjectTests.Read(ContamProjectTests.Prj);
			Assert.True(p.Results.SimOpen(WriteSim(name), p));
			return p;
		}

		[Fact]
		public void SimOpenReadsTheHeaderAndNavigatesTheTimeSteps()
		{
			clsProject p = Open();
			ISimReader sim = p.Results;
			Assert.Equal(43200, sim.TimeStep);
			Assert.Equal(new short[] { 1, 2 }, sim.DaysInSim());
			Assert.Equal(new[] { 0, 43200 }, sim.TimesInCurrentDay());
			Assert.Equal(6, sim.FlowNodes.Count);
			Assert.Equal(linkType.term, sim.Links[4].Type);
			// afn_nr is the index in the flow node table, and junction 2 is its sixth entry.
			Assert.Equal(5, p.JctList[2].afn_nr);

			string seen = "";
			p.SimDateTimeValueChange += (date, index, begin, end, steps, last) => seen = $"{date} {index} {end} {steps} {last}";
			Assert.True(sim.NextTimeStep());
			Assert.True(sim.NextTimeStep());
			// Two steps from Jan 1 00:00:00 reach the first step of day 2. seen keeps only the
			// last event.
			Assert.Equal("2 0 12:00:00 1 False", seen);
			Assert.Equal(new[] { 0, 43200 }, sim.TimesInCurrentDay());
			Assert.True(sim.NextTimeStep());
			Assert.Equal("2 1 12:00:00 1 True", seen);
			Assert.False(sim.NextTimeStep());

			// back over the day change to the last step of Jan 1
			Assert.True(sim.PreviousTimeStep());
			Assert.True(sim.PreviousTimeStep());
			Assert.Equal(1, sim.DateIndex);
			Assert.Equal("12:00:00", sim.currentTimeString);
			// SetDate returns false when it finds the day and true for a day outside the results.
			// SetTime returns true on success.
			Assert.False(sim.SetDate((short)2));
			Assert.True(sim.SetDate((short)3));
			Assert.False(sim.SetDate("Jan01"));
			Assert.True(sim.SetTime("00:00:00"));
			Assert.Equal(0, sim.TimeIndex);
			Assert.False(sim.SetTime("06:00:00"));
			// The first time step of the results has nothing before it.
			Assert.False(sim.PreviousTimeStep());
		}

		[Fact]
		public void ReadsTheValuesOfTheCurrentTimeStep()
		{
			clsProject p = Open();
			ISimReader sim = p.Results;
			sim.SetDate((short)2);
			sim.SetTime(43200);
			// Day 1 takes four records, so index 1 of day 2 is record 5.
			int r = Rec(2, 1);
			sim.ReadAllCurrentNodeConditions();
			sim.ReadAllCurrentNodeConcentrations();
			sim.ReadAllCurrentLinkFlows();
			// False means the read succeeded. With no results open it returns true, as below.
			Assert.False(sim.ReadCurrentAmbientConditions());

			Assert.Equal(V(r, 4, 3), p.ZoneList[3].TemperatureResult);
			Assert.Equal(V(r, 6, 1), p.ZoneList[1].DensityResult);
			Assert.Equal(V(r, 5, 5), p.JctList[2].PressureResult);
			Assert.Equal(V(r, 7, 2), p.ZoneList[2].ConcentrationResults[0]);
			// Terminal junction 1 is mass node 4, and it takes the pressure difference and flow of
			// link 5.
			Assert.Equal(V(r, 7, 4), p.JctList[1].ConcentrationResults[0]);
			Assert.Equal(V(r, 2, 1), p.PathList[1].Flow0Result);
			Assert.Equal(V(r, 3, 4), p.DuctList[1].Flow1Result);
			Assert.Equal(V(r, 1, 5), p.JctList[1].PressureDiffResult);
			Assert.Equal(V(r, 2, 5), p.JctList[1].FlowResult);
			Assert.Equal(V(r, 0, 1), p.ambt.TemperatureResult);
			Assert.Equal(V(r, 8), p.ambt.ConcentrationResults[0]);

			AllCurrentData all = sim.GetAllCurrentData();
			Assert.Equal(2, all.wdat.dayofy);
			Assert.Equal(V(r, 0, 2), all.wdat.barpres);
			// Concentration rows follow the node table, with row 0 for ambient. fdat is 0-based by
			// link, while zdat is indexed by node number.
			Assert.Equal(V(r, 8), all.Concentrations[0, 0]);
			Assert.Equal(V(r, 7, 5), all.Concentrations[5, 0]);
			Assert.Equal(5, all.fdat.Count);
			Assert.Equal(V(r, 1, 1), all.fdat[0].dP);
			Assert.Equal(V(r, 3, 5), all.fdat[4].Flow1);
			Assert.Equal(V(r, 4, 1), all.zdat[1].T);
			Assert.Equal(V(r, 6, 5), all.zdat[5].dens);

			// a project that does not match the results is refused, and there is then nothing to read
			var other = new clsProject(null);
			bool opened = true;
			Assert.Contains("do not match the project", ContamProjectTests.Messages(() => opened = other.Results.SimOpen(WriteSim("other"), other)));
			Assert.False(opened);
			other.Results.ReadAllCurrentLinkFlows();
			Assert.True(other.Results.ReadCurrentAmbientConditions());
		}

		[Fact]
		public void GetItemDataOverTimeReadsEachTimeStepOfTheDays()
		{
			clsProject p = Open();
			var sim = (clsSimReader)p.Results;
			sim.SetTime(43200);
			var zone = new clsSimReader.DataNeeded { dtype = clsSimReader.DataNeeded.dataType.zonetemperature, iconNumber = 1, startDate = 1, endDate = 2, endTime = 43200 };
			clsSimReader.itemData data = sim.GetItemDataOverTime(zone);
			// The values come from records 0, 1, 4, 4 and 5. Jan 2 00:00:00 is read twice, and the
			// 24 h and 36 h records of day 1 are never read.
			Assert.Equal(new[] { V(0, 4, 1), V(1, 4, 1), V(4, 4, 1), V(4, 4, 1), V(5, 4, 1) }, data.valueData);
			Assert.Equal(new DateTime(2007, 1, 1, 12, 0, 0), data.timeData[1]);
			Assert.Equal(new DateTime(2007, 1, 2, 0, 0, 0), data.timeData[2]);
			Assert.Equal(new DateTime(2007, 1, 2, 12, 0, 0), data.timeData[4]);
			// Reading over time leaves the current step where it was.
			Assert.Equal(1, sim.TimeIndex);

			zone.dtype = clsSimReader.DataNeeded.dataType.jctconcentration;
			zone.iconNumber = 2;
			Assert.Equal(V(5, 7, 5), sim.GetItemDataOverTime(zone).valueData[4]);
			var duct = new clsSimReader.DataNeeded { dtype = clsSimReader.DataNeeded.dataType.ductprimaryflow, iconNumber = 1, startDate = 1, endDate = 1, endTime = 43200 };
			// A single day ending at 12:00:00 still yields Jan 2 00:00:00 (record 4) as its third
			// value.
			Assert.Equal(new[] { V(0, 2, 4), V(1, 2, 4), V(4, 2, 4) }, sim.GetItemDataOverTime(duct).valueData);
			duct.endDate = 3;
			// A range past the last day of the results gives null.
			Assert.Null(sim.GetItemDataOverTime(duct));
		}

		// Value of cell c of 1D zone z for contaminant k in record r of the test .rz1 file.
		static float C(int r, int z, int c, int k) => r * 100 + z * 10 + c + k / 4f;

		// 1D results: zones 1 (2 cells) and 3 (3 cells), 2 contaminants, every 12 h from Jan 1 00:00:00 to Jan 2 12:00:00;
		// each day takes (86400/ts + 1) records in the layout ReadRz1 reads. Returns the .rz1 path; the .rxr is beside it.
		static string Write1D(string name, int nzone)
		{
			string rz1 = ContamProjectTests.TempFile(name + ".rz1");
			int[] zones = { 1, 3 }, cells = { 2, 3 };
			using (var w = new BinaryWriter(File.Create(Path.ChangeExtension(rz1, ".rxr"))))
			{
				w.Write(1f);
				// nzone must equal the project's zone count (3) for the file to be accepted.
				foreach (int h in new[] { 43200, 1, 0, 2, 43200, 0, 0, 1, 2, nzone, 2, 5 })
					w.Write(h);
				for (int i = 0; i < 2; i++)
				{
					w.Write(zones[i]);
					w.Write(cells[i]);
					for (int f = 0; f < 6; f++)
						w.Write(1f);
				}
			}
			using (var w = new BinaryWriter(File.Create(rz1)))
				for (int r = 0; r < 5; r++)
				{
					// There are three records per day: day 1 at 0, 12 and 24 h, and day 2 at 0 and
					// 12 h.
					w.Write(r / 3 + 1);
					w.Write(r % 3 * 43200);
					for (int i = 0; i < 2; i++)
						for (int c = 0; c < cells[i]; c++)
							for (int k = 1; k <= 2; k++)
								w.Write(C(r, zones[i], c, k));
				}
			return rz1;
		}

		[Fact]
		public void ReadRxrAndReadRz1ReadThe1DCellsOfTheCurrentTimeStep()
		{
			clsProject p = Open();
			ISimReader sim = p.Results;
			string rz1 = Write1D("oned", 3);
			// ReadRxr and ReadRz1 return false on success, unlike SimOpen.
			Assert.False(sim.ReadRxr(Path.ChangeExtension(rz1, ".rxr"), p.ZoneList));
			Assert.Equal(2, p.ZoneList[1].numberOfCells);
			Assert.Equal(3, p.ZoneList[3].numberOfCells);

			sim.SetTime(43200);
			Assert.False(sim.ReadRz1(rz1, 1, p.ZoneList));
			// The second argument picks the contaminant. Jan 1 12:00:00 is record 1.
			Assert.Equal(new[] { C(1, 1, 0, 1), C(1, 1, 1, 1) }, p.ZoneList[1].cellData);
			// the second day starts after the 24:00:00 record of the first
			sim.SetDate((short)2);
			sim.SetTime(43200);
			Assert.False(sim.ReadRz1(rz1, 2, p.ZoneList));
			// The three records of day 1 plus index 1 give record 4.
			Assert.Equal(new[] { C(4, 3, 0, 2), C(4, 3, 1, 2), C(4, 3, 2, 2) }, p.ZoneList[3].cellData);
			// Zone 2 is not in the .rxr, so it gets no cells.
			Assert.Null(p.ZoneList[2].cellData);

			// 1D results of a building with another number of zones are refused
			bool failed = false;
			Assert.Contains("does not match the number of zones", ContamProjectTests.Messages(() => failed = sim.ReadRxr(Path.ChangeExtension(Write1D("other1d", 4), ".rxr"), p.ZoneList)));
			Assert.True(failed);
		}
	}
}
