using System.Collections.Generic;
using CFD0_Project;
using CFD0_Project.nsMesh;
using CFD0_Project.nsVar;
using Xunit;

namespace ContamTools.Tests
{
	public class CFD0ProjectTests
	{
		static void Near(double[] expected, double[] actual)
		{
			Assert.Equal(expected.Length, actual.Length);
			for (int i = 0; i < expected.Length; i++)
				Assert.Equal(expected[i], actual[i], 10);
		}

		[Fact]
		public void AutoSizeSpreadsTheVolumesOverTheRegionByThePowerLaw()
		{
			var even = new Region { Start = 1, End = 5, Exp = 1, Nvol = 4 };
			even.AutoSize();
			Near(new[] { 1.0, 1, 1, 1 }, even.Vol);

			// faces at 9 (i/3)^2: 0, 1, 4, 9
			var graded = new Region { Start = 2, End = 11, Exp = 2, Nvol = 3 };
			graded.AutoSize();
			Near(new[] { 1.0, 3, 5 }, graded.Vol);
		}

		[Fact]
		public void GetAvMagAveragesTheSpeedOverTheCellsOnAnySlice()
		{
			var air = new vectord("Airflow", "U", "V", "W");
			air.X.ResultData = new double[2, 2, 2];
			air.Y.ResultData = new double[2, 2, 2];
			air.Z.ResultData = new double[2, 2, 2];
			for (int i = 0; i < 2; i++)
				for (int j = 0; j < 2; j++)
					for (int k = 0; k < 2; k++)
					{
						air.X.ResultData[i, j, k] = 3 * (i + 1);
						air.Z.ResultData[i, j, k] = -4 * (i + 1);
					}

			Assert.Equal(10, air.getAvMag(new List<int> { 1 }, new List<int>(), new List<int>()), 10);
			// the four cells at x = 1 (speed 10) and the two more at z = 0 (speed 5), each counted once
			Assert.Equal(50.0 / 6, air.getAvMag(new List<int> { 1 }, new List<int>(), new List<int> { 0 }), 10);
			Assert.Equal(0, air.getAvMag(new List<int>(), new List<int>(), new List<int>()));
		}

		[Fact]
		public void SimParamsCopyIsIndependentOfTheOriginal()
		{
			var original = new CFD0_SimParams();
			original.St.Initial = 25;
			original.Airflow.X.Urf = 0.5;
			original.Sc2.active = 1;

			var copy = original.Copy();
			Assert.Equal(25, copy.St.Initial);
			Assert.Equal(0.5, copy.Airflow.X.Urf);
			Assert.Equal(1, copy.NumContam);

			copy.St.Initial = 30;
			copy.Airflow.X.Urf = 0.7;
			copy.Sc2.active = 0;
			Assert.Equal(25, original.St.Initial);
			Assert.Equal(0.5, original.Airflow.X.Urf);
			Assert.Equal(1, original.NumContam);
		}
	}
}
