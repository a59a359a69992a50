/*
 * Drives the editor's time-step navigation, one shared slider popup, output-slice decimation, and
 * the create, edit and delete commands for blockages, inlets, outlets and walls. Each Pick method
 * checks that no popup is open, records its use in popupUse, loads the slider range, value and
 * PopupCV label, and opens the popup beside the given element. ClosePopup then applies the slider
 * value according to popupUse, while CancelPopup discards it. Boundary commands hand a new object
 * or a copy to a modal BoundaryEdit dialog, show it in IndividualThingsToDraw3D while the dialog
 * is open, and keep it only when the dialog returns true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Microsoft.Win32;
using OpenGLViewModel;
using ShapePrimitives;
using OpenGLViewModel._3D;
using CFD0_Project;
using CFD0_Project.nsBoundary;

namespace CFD0_Editor
{
	// View model for the whole program.
	public partial class MainWindowViewModel : OpenGlViewModel
	{
		// Read-only data.
		public static readonly string APPNAME = "CFD0 Editor";

		// Types of things that are used to select what is shown in popups.
		private enum PopupUse { CVCV, VectorCV, VectorScale, VectorSkip, FloodCV, Time, FrameRate};

		// The types of control volume dimension present in the project.  Because we must cover the
		// possibility of slice directions not followed by the mesh, I cannot assume that the CV dimensions are
		// the same as the slice dimensions, so, for example, it is not mandatory that a y-slice be restricted
		// to a y-direction control volume.
		private enum Dimension { X, Y, Z };

		// Animation methods===================================================================================
		public void GotoNextTimestep()
		{
			// At the last step of the day nothing happens, so TimeIndex never passes
			// numberOfTimeStepsForCurrentDay - 1. For example, with 24 steps, index 23 returns
			// here.
			if (CFD0prj.TimeIndex >= CFD0prj.numberOfTimeStepsForCurrentDay - 1)
				return;

			// The index is advanced before CreatePlots so the plots are built from the new step.
			CFD0prj.TimeIndex++;

			//==========================================
			CreatePlots();

			CurrentTime = CFD0prj.CurrentTime;
			CurrentDateTime = CFD0prj.CurrentDate + " / " + CurrentTime;
			// The button label follows this order: the last step gives "Reset", a running timer
			// gives "Stop", and anything else gives "Run". ClosePopup repeats the same choice for
			// the Time picker.
			if (CFD0prj.TimeIndex == CFD0prj.numberOfTimeStepsForCurrentDay - 1)
				RunButtonContent = "Reset";
			else if (timer.IsEnabled)
				RunButtonContent = "Stop";
			else
				RunButtonContent = "Run";
		}

		/// <summary>
		/// Mirrors GotoNextTimestep, one step back.
		/// </summary>
		public void GototPreviousTimeStep()
		{
			// At step 0 nothing happens, so TimeIndex never goes negative.
			if (CFD0prj.TimeIndex <= 0)
				return;

			CFD0prj.TimeIndex--;

			//==========================================
			CreatePlots();

			CurrentTime = CFD0prj.CurrentTime;
			CurrentDateTime = CFD0prj.CurrentDate + " / " + CurrentTime;
			// Stepping back from the last step is the only way this call removes the "Reset"
			// label. For example, going from index 23 to 22 of 24 shows "Stop" or "Run".
			if (CFD0prj.TimeIndex == CFD0prj.numberOfTimeStepsForCurrentDay - 1)
				RunButtonContent = "Reset";
			else if (timer.IsEnabled)
				RunButtonContent = "Stop";
			else
				RunButtonContent = "Run";
		}

		//=======================Methods for popups from tab controls================================
		public void PickaCVCV(FrameworkElement PopupPlacementTarget)
		{
			// Only one popup may be open. A second pick while it is open is ignored, so popupUse
			// is not switched while the slider still serves another picker.
			if (PopupIsOpen)
				return;

			popupUse = PopupUse.CVCV;
			PickerSliderMaximum = CVCV_Max;
			PickerSliderMinimum = CVCV_Min;
			PickerSliderValue = CVCV_Value;

			// The label is the mesh centre coordinate at CVCV_Value, indexed directly. The vector
			// and flood pickers instead go through the result slice lists.
			switch(ControlVolumeDimension)
			{
				case Dimension.X:
					PopupCV = CFD0prj.RegionMesh.Centx[CVCV_Value].ToString("g4");
					break;

				case Dimension.Y:
					PopupCV = CFD0prj.RegionMesh.Centy[CVCV_Value].ToString("g4");
					break;

				case Dimension.Z:
					PopupCV = CFD0prj.RegionMesh.Centz[CVCV_Value].ToString("g4");
					break;
			}

			this.PopupPlacementTarget = PopupPlacementTarget;
			// The horizontal offset is the target width minus 300. For example, a 500-wide target
			// gives an offset of 200.
			PopupHOffset = PopupPlacementTarget.ActualWidth - 300.0;
			PopupIsOpen = true;
		}

		// Close popup.
		public void ClosePopup()
		{
			// The popup is closed first, so the early returns below for out-of-range values close
			// it without applying anything.
			PopupIsOpen = false;
			switch(popupUse)
			{
				case PopupUse.CVCV:
					// A value outside the CV range leaves CVCV_Value and the plot unchanged.
					if (PickerSliderValue < CVCV_Min || PickerSliderValue > CVCV_Max)
						return;

					// The cast truncates, so a slider value of 4.7 becomes CV 4.
					CVCV_Value = (int)PickerSliderValue;

					// The plot is rebuilt before the displayed coordinate is updated from the new
					// CVCV_Value.
					CreateCVPlot();

					switch(ControlVolumeDimension)
					{
						case Dimension.X:
							CurrentCVPLotControlVolume = CFD0prj.RegionMesh.Centx[CVCV_Value];
							break;

						case Dimension.Y:
							CurrentCVPLotControlVolume = CFD0prj.RegionMesh.Centy[CVCV_Value];
							break;

						case Dimension.Z:
							CurrentCVPLotControlVolume = CFD0prj.RegionMesh.Centz[CVCV_Value];
							break;
					}

					break;

				case PopupUse.VectorCV:
					if (PickerSliderValue < VectorSlice_Min || PickerSliderValue > VectorSlice_Max)
						return;

					VectorSlice_Value = (int)PickerSliderValue;

					CreatePlots();

					switch(VectorPlotDimension)
					{
						case Dimension.X:
							// The slider value indexes the result slice list, which yields a mesh
							// CV index. For example, VectorSlice_Value 2 with resultXSlices [0, 5,
							// 10] shows Centx[10].
							CurrentVectorPlotControlVolume = CFD0prj.RegionMesh.Centx[CFD0prj.resultXSlices[VectorSlice_Value]];
							break;

						case Dimension.Y:
							CurrentVectorPlotControlVolume = CFD0prj.RegionMesh.Centy[CFD0prj.resultYSlices[VectorSlice_Value]];
							break;

						case Dimension.Z:
							CurrentVectorPlotControlVolume = CFD0prj.RegionMesh.Centz[CFD0prj.resultZSlices[VectorSlice_Value]];
							break;
					}

					break;

				case PopupUse.VectorScale:
					// There is no range check here. The range comes only from the 0.1 to 3.0
					// limits set in PickaMultiplierVector.
					VectorMultiplier = PickerSliderValue;
					
					CreatePlots();
					break;

				case PopupUse.VectorSkip:
					// Truncated to a whole cell count within the 0 to 10 slider range.
					CellsToSkip = (int)PickerSliderValue;

					CreatePlots();
					break;

				case PopupUse.FloodCV:
					if (PickerSliderValue < FloodSlice_Min || PickerSliderValue > FloodSlice_Max)
						return;

					FloodSlice_Value = (int)PickerSliderValue;

					CreatePlots();

					switch (FloodPlotDimension)
					{
						case Dimension.X:
							CurrentFloodControlVolume = CFD0prj.RegionMesh.Centx[CFD0prj.resultXSlices[FloodSlice_Value]];
							break;

						case Dimension.Y:
							CurrentFloodControlVolume = CFD0prj.RegionMesh.Centy[CFD0prj.resultYSlices[FloodSlice_Value]];
							break;

						case Dimension.Z:
							CurrentFloodControlVolume = CFD0prj.RegionMesh.Centz[CFD0prj.resultZSlices[FloodSlice_Value]];
							break;
					}

					break;

				case PopupUse.Time:
					// Jumps directly to the chosen step, then refreshes the plots, the time text
					// and the button label exactly as the step methods do.
					CFD0prj.TimeIndex = (int)PickerSliderValue;

					CreatePlots();

					CurrentTime = CFD0prj.CurrentTime;
					CurrentDateTime = CFD0prj.CurrentDate + " / " + CurrentTime;
					if (CFD0prj.TimeIndex == CFD0prj.numberOfTimeStepsForCurrentDay - 1)
						RunButtonContent = "Reset";
					else if (timer.IsEnabled)
						RunButtonContent = "Stop";
					else
						RunButtonContent = "Run";

					break;

				case PopupUse.FrameRate:
					TimerRate = (int)PickerSliderValue;
					// Integer division gives whole milliseconds. For example, 60 fps gives 16 ms
					// and 7 fps gives 142 ms.
					timer.Interval = TimeSpan.FromMilliseconds(1000 / TimerRate);
					TimerRateString = TimerRate.ToString() + " fps";
					break;
			}
		}

		/// <summary>
		/// Same pattern as PickaCVCV, but the label maps the slider value through the result slice
		/// list for the vector plot's dimension.
		/// </summary>
		public void PickaCVVector(FrameworkElement PopupPlacementTarget)
		{
			if (PopupIsOpen)
				return;

			popupUse = PopupUse.VectorCV;
			PickerSliderMaximum = VectorSlice_Max;
			PickerSliderMinimum = VectorSlice_Min;
			PickerSliderValue = VectorSlice_Value;

			switch(VectorPlotDimension)
			{
				case Dimension.X:
					PopupCV = CFD0prj.RegionMesh.Centx[CFD0prj.resultXSlices[VectorSlice_Value]].ToString("g4");
					break;

				case Dimension.Y:
					PopupCV = CFD0prj.RegionMesh.Centy[CFD0prj.resultYSlices[VectorSlice_Value]].ToString("g4");
					break;

				case Dimension.Z:
					PopupCV = CFD0prj.RegionMesh.Centz[CFD0prj.resultZSlices[VectorSlice_Value]].ToString("g4");
					break;
			}

			this.PopupPlacementTarget = PopupPlacementTarget;
			PopupHOffset = PopupPlacementTarget.ActualWidth - 300.0;
			PopupIsOpen = true;
		}

		/// <summary>
		/// Closes without applying the slider. popupUse keeps its last value until the next pick.
		/// </summary>
		public void CancelPopup()
		{
			PopupIsOpen = false;
		}

		public void PickaMultiplierVector(FrameworkElement PopupPlacementTarget)
		{
			if (PopupIsOpen)
				return;

			popupUse = PopupUse.VectorScale;
			// The multiplier slider spans 0.1 to 3.0.
			PickerSliderMaximum = 3.0;
			PickerSliderMinimum = 0.1;
			PickerSliderValue = VectorMultiplier;

			// The label starts as the current multiplier formatted to four significant digits.
			PopupCV = PickerSliderValue.ToString("g4");

			this.PopupPlacementTarget = PopupPlacementTarget;
			PopupHOffset = PopupPlacementTarget.ActualWidth - 300.0;
			PopupIsOpen = true;
		}

		public void PickCellsToSkip(FrameworkElement PopupPlacementTarget)
		{
			if (PopupIsOpen)
				return;

			popupUse = PopupUse.VectorSkip;
			// Skip counts range from 0 to 10.
			PickerSliderMaximum = 10;
			PickerSliderMinimum = 0;

			PickerSliderValue = CellsToSkip;

			PopupCV = PickerSliderValue.ToString("g4");

			this.PopupPlacementTarget = PopupPlacementTarget;
			PopupHOffset = PopupPlacementTarget.ActualWidth - 300.0;
			PopupIsOpen = true;
		}

		/// <summary>
		/// Same pattern as PickaCVVector, using the flood slice range and the flood plot's
		/// dimension.
		/// </summary>
		public void PickaCVFlood(FrameworkElement PopupPlacementTarget)
		{
			if (PopupIsOpen)
				return;

			popupUse = PopupUse.FloodCV;

			PickerSliderMaximum = FloodSlice_Max;
			PickerSliderMinimum = FloodSlice_Min;
			PickerSliderValue = FloodSlice_Value;

			switch (FloodPlotDimension)
			{
				case Dimension.X:
					PopupCV = CFD0prj.RegionMesh.Centx[CFD0prj.resultXSlices[FloodSlice_Value]].ToString("g4");
					break;

				case Dimension.Y:
					PopupCV = CFD0prj.RegionMesh.Centy[CFD0prj.resultYSlices[FloodSlice_Value]].ToString("g4");
					break;

				case Dimension.Z:
					PopupCV = CFD0prj.RegionMesh.Centz[CFD0prj.resultZSlices[FloodSlice_Value]].ToString("g4");
					break;
			}

			this.PopupPlacementTarget = PopupPlacementTarget;
			PopupHOffset = PopupPlacementTarget.ActualWidth - 300.0;
			PopupIsOpen = true;
		}

		public void PickaTime(FrameworkElement PopupPlacementTarget)
		{
			if (PopupIsOpen)
				return;

			popupUse = PopupUse.Time;
			// The range 0 to numberOfTimeStepsForCurrentDay - 1 matches the bounds kept by the
			// step methods.
			PickerSliderMaximum = CFD0prj.numberOfTimeStepsForCurrentDay - 1;
			PickerSliderMinimum = 0;
			PickerSliderValue = CFD0prj.TimeIndex;

			// The label shows the current time text rather than the slider's number.
			PopupCV = CFD0prj.CurrentTime;

			this.PopupPlacementTarget = PopupPlacementTarget;
			PopupHOffset = PopupPlacementTarget.ActualWidth - 300.0;
			PopupIsOpen = true;
		}

		public void PickaFrameRate(FrameworkElement PopupPlacementTarget)
		{
			if (PopupIsOpen)
				return;

			popupUse = PopupUse.FrameRate;
			// The frame rate is picked from 1 to 60 fps.
			PickerSliderMaximum = 60;
			PickerSliderMinimum = 1;
			PickerSliderValue = TimerRate;

			PopupCV = TimerRate.ToString("g4") + " fps";

			this.PopupPlacementTarget = PopupPlacementTarget;
			PopupHOffset = PopupPlacementTarget.ActualWidth - 300.0;
			PopupIsOpen = true;
		}
		//=======================End of Methods for popups from tab controls================================

		public void UseEveryNthOutputSlice()
		{
			// Reads n from SliceInterval. If the conversion fails for any reason, a message is
			// shown and no slices change.
			int decimation;
			try {
				decimation = Convert.ToInt32(SliceInterval);
			} catch {
				MessageBox.Show("An integer must be given for n.", "Non-integer given.", MessageBoxButton.OK, MessageBoxImage.Hand);
				return;
			}
			// Zero or a negative n is rejected before any slice list is cleared.
			if (decimation < 1) {
				MessageBox.Show("A positive integer must be given for n.", "Non-positive integer given.", MessageBoxButton.OK, MessageBoxImage.Hand);
				return;
			}

			// Only the slice list for the current CV-plot dimension is replaced. The other two
			// lists keep their contents.
			switch (this.ControlVolumeDimension) {
				case Dimension.X:
					// Counting starts at n - 1, so every nth CV is taken counting from 1. For
					// example, n = 3 with Ncvx = 10 gives 2, 5 and 8, while n = 1 gives every CV.
					int dx = decimation - 1;
					CFD0prj.XSlices.Clear();
					while (dx < CFD0prj.RegionMesh.Ncvx) {
						CFD0prj.XSlices.Add(dx);
						dx += decimation;
					}
					// IncludeCurrentSlice tells whether the CV currently shown in the CV plot is
					// in the new list.
					IncludeCurrentSlice = CFD0prj.XSlices.Contains(this.CVCV_Value);
					CreateCVPlot();
					return;
				case Dimension.Y:
					int dy = decimation - 1;
					CFD0prj.YSlices.Clear();
					while (dy < CFD0prj.RegionMesh.Ncvy) {
						CFD0prj.YSlices.Add(dy);
						dy += decimation;
					}
					IncludeCurrentSlice = CFD0prj.YSlices.Contains(this.CVCV_Value);
					CreateCVPlot();
					return;
				case Dimension.Z:
					int dz = decimation - 1;
					CFD0prj.ZSlices.Clear();
					while (dz < CFD0prj.RegionMesh.Ncvz) {
						CFD0prj.ZSlices.Add(dz);
						dz += decimation;
					}
					IncludeCurrentSlice = CFD0prj.ZSlices.Contains(this.CVCV_Value);
					CreateCVPlot();
					return;
			}
		}

		//======================================================================================================

		//==============================Blockage stuff==========================================================
		public void CreateNewBlockage()
		{
			// The new blockage is drawn while the modal dialog edits it. It is removed from that
			// list afterwards whatever the result, and it joins Blockages only when the dialog
			// returns true. A false or null result discards it.
			Blockage newBlockage = new Blockage();
			newBlockage.SetDrawFunction(Cube3DDrawFunction.Draw);
			BoundaryEdit myBoundaryEdit = new BoundaryEdit(this);
			myBoundaryEdit.by = newBlockage;
			myBoundaryEdit.Owner = OwnerWindow;
			IndividualThingsToDraw3D.Add(newBlockage);
			Boolean? confirm = myBoundaryEdit.ShowDialog();
			if (confirm == true)
			{
				Blockages.Add(newBlockage);
				changeMade = true;
			}
			IndividualThingsToDraw3D.Remove(newBlockage);

			// A redraw is requested in every case, because the temporary drawing has just been
			// removed.
			DrawingNeeded = true;
		}

		public void EditBlockage()
		{
			if (SelectedBlockage == null)
				return;
			BoundaryEdit myBoundaryEdit = new BoundaryEdit(this);
			myBoundaryEdit.Owner = OwnerWindow;
			// The dialog edits a copy, so cancelling leaves the original untouched. The original
			// is taken out of Blockages during the dialog and reinserted at the same index either
			// way, which keeps the list order.
			Blockage newBlockage = SelectedBlockage.Copy();
			myBoundaryEdit.by = newBlockage;
			Blockage oldBlockage = SelectedBlockage;
			Int32 index = Blockages.IndexOf(SelectedBlockage);
			Blockages.Remove(SelectedBlockage);
			IndividualThingsToDraw3D.Add(newBlockage);
			Boolean? confirm = myBoundaryEdit.ShowDialog();
			// This accepts only a true result, the same test as confirm == true.
			if((confirm != null) && ((bool)confirm))
			{
				newBlockage.SetDrawFunction(Cube3DDrawFunction.Draw);
				Blockages.Insert(index, newBlockage);
				SelectedBlockage = newBlockage;
				changeMade = true;
			}
			else
			{
				Blockages.Insert(index, oldBlockage);
				SelectedBlockage = oldBlockage;
			}
			IndividualThingsToDraw3D.Remove(newBlockage);
			DrawingNeeded = true;
		}

		public void DeleteBlockage()
		{
			// Clears the selection and marks the project changed after DeleteBoundary runs.
			DeleteBoundary(SelectedBlockage);
			SelectedBlockage = null;
			changeMade = true;
		}
		//==============================End of Blockage stuff===================================================

		//============================== Inlet Stuff==========================================================
		public void CreateNewInlet()
		{
			// Same flow as CreateNewBlockage, but confirmed objects go into Inlets.
			Inlet newInlet = new Inlet();
			newInlet.SetDrawFunction(Cube3DDrawFunction.Draw);
			BoundaryEdit myBoundaryEdit = new BoundaryEdit(this);
			myBoundaryEdit.by = newInlet;
			myBoundaryEdit.Owner = OwnerWindow;
			IndividualThingsToDraw3D.Add(newInlet);
			Boolean? confirm = myBoundaryEdit.ShowDialog();
			if (confirm == true)
			{
				Inlets.Add(newInlet);
				changeMade = true;
			}
			IndividualThingsToDraw3D.Remove(newInlet);

			DrawingNeeded = true;
		}

		public void EditInlet()
		{
			if (SelectedInlet == null)
				return;

			BoundaryEdit myBoundaryEdit = new BoundaryEdit(this);
			myBoundaryEdit.Owner = OwnerWindow;
			// The original inlet is kept so it can be put back at its old index if the dialog is
			// cancelled.
			Inlet oldInlet = this.SelectedInlet;
			Inlet newInlet = this.SelectedInlet.Copy();

			myBoundaryEdit.by = newInlet;
			Int32 index = Inlets.IndexOf(SelectedInlet);
			Inlets.Remove(SelectedInlet);
			IndividualThingsToDraw3D.Add(newInlet);
			Boolean? confirm = myBoundaryEdit.ShowDialog();
			if ((confirm != null) && ((bool)confirm))
			{
				newInlet.SetDrawFunction(Cube3DDrawFunction.Draw);
				Inlets.Insert(index, newInlet);
				SelectedInlet = newInlet;
				changeMade = true;
			}
			else
			{
				Inlets.Insert(index, oldInlet);
				this.SelectedInlet = oldInlet;
			}
			IndividualThingsToDraw3D.Remove(newInlet);
			DrawingNeeded = true;
		}

		public void DeleteInlet()
		{
			// Clears the selection and marks the project changed after DeleteBoundary runs.
			DeleteBoundary(SelectedInlet);
			SelectedInlet = null;
			changeMade = true;
		}
		//============================== End of Inlet Stuff==========================================================

		//============================== Outlet Stuff=================================================================
		public void CreateNewOutlet()
		{
			// Same flow as CreateNewBlockage, but confirmed objects go into Outlets.
			Outlet newOutlet = new Outlet();
			newOutlet.SetDrawFunction(Cube3DDrawFunction.Draw);
			BoundaryEdit myBoundaryEdit = new BoundaryEdit(this);
			myBoundaryEdit.by = newOutlet;
			myBoundaryEdit.Owner = OwnerWindow;
			IndividualThingsToDraw3D.Add(newOutlet);
			Boolean? confirm = myBoundaryEdit.ShowDialog();
			if (confirm == true)
			{
				Outlets.Add(newOutlet);
				changeMade = true;
			}
			IndividualThingsToDraw3D.Remove(newOutlet);

			DrawingNeeded = true;
		}

		public void EditOutlet()
		{
			if (SelectedOutlet == null)
				return;
			BoundaryEdit myBoundaryEdit = new BoundaryEdit(this);
			myBoundaryEdit.Owner = OwnerWindow;
			Outlet oldOutlet = SelectedOutlet;
			// The copy is edited while the original is held aside, so cancelling restores the
			// original object at the same index.
			Outlet newOutlet = SelectedOutlet.Copy();
			myBoundaryEdit.by = newOutlet;
			Int32 index = Outlets.IndexOf(SelectedOutlet);
			Outlets.Remove(SelectedOutlet);
			IndividualThingsToDraw3D.Add(newOutlet);
			Boolean? confirm = myBoundaryEdit.ShowDialog();
			if ((confirm != null) && ((bool)confirm))
			{
				newOutlet.SetDrawFunction(Cube3DDrawFunction.Draw);
				Outlets.Insert(index, newOutlet);
				SelectedOutlet = newOutlet;
				changeMade = true;
			}
			else
			{
				Outlets.Insert(index, oldOutlet);
				SelectedOutlet = oldOutlet;
			}
			IndividualThingsToDraw3D.Remove(newOutlet);
			DrawingNeeded = true;
		}

		public void DeleteOutlet()
		{
			// Clears the selection and marks the project changed after DeleteBoundary runs.
			DeleteBoundary(SelectedOutlet);
			SelectedOutlet = null;
			changeMade = true;
		}
		//============================== End of outlets=================================================================

		//============================== Wall Stuff==========================================================
		public void CreateNewWall()
		{
			// Same flow as CreateNewBlockage, but confirmed objects go into Walls.
			Wall newWall = new Wall();
			newWall.SetDrawFunction(Cube3DDrawFunction.Draw);
			BoundaryEdit myBoundaryEdit = new BoundaryEdit(this);
			myBoundaryEdit.by = newWall;
			myBoundaryEdit.Owner = OwnerWindow;
			IndividualThingsToDraw3D.Add(newWall);
			Boolean? confirm = myBoundaryEdit.ShowDialog();
			if (confirm == true)
			{
				Walls.Add(newWall);
				changeMade = true;
			}
			IndividualThingsToDraw3D.Remove(newWall);

			DrawingNeeded = true;
		}

		public void EditWall()
		{
			if (SelectedWall == null)
				return;
			BoundaryEdit myBoundaryEdit = new BoundaryEdit(this);
			myBoundaryEdit.Owner = OwnerWindow;
			// The dialog edits a copy, and the original is reinserted at its old index if the
			// dialog is not confirmed.
			Wall newWall = SelectedWall.Copy();
			Wall oldWall = SelectedWall;
			myBoundaryEdit.by = newWall;
			Int32 index = Walls.IndexOf(SelectedWall);
			Walls.Remove(SelectedWall);
			IndividualThingsToDraw3D.Add(newWall);
			Boolean? confirm = myBoundaryEdit.ShowDialog();
			if ((confirm != null) && ((bool)confirm))
			{
				Walls.Insert(index, newWall);
				SelectedWall = newWall;
				changeMade = true;
			}
			else
			{
				Walls.Insert(index, oldWall);
				SelectedWall = oldWall;
			}
			IndividualThingsToDraw3D.Remove(newWall);
			DrawingNeeded = true;
		}

		public void DeleteWall()
		{
			// Clears the selection and marks the project changed after DeleteBoundary runs.
			DeleteBoundary(SelectedWall);
			SelectedWall = null;
			changeMade = true;
		}
		//============================== End of Wall Stuff==========================================================
	}
}
