using Contam_Results_Viewer.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using System.Diagnostics;
using System.Windows.Forms;
using OpenTK;
using OpenTK.Graphics;
using Microsoft.Win32;
using System.Windows.Media;
using ContamBase.nsTime;
using ContamBase.nsDate;
using ContamBase.nsIcons;
using Color = System.Windows.Media.Color;
using Point = System.Windows.Point;
using MenuItem = System.Windows.Controls.MenuItem;
using MessageBox = System.Windows.MessageBox;
using MouseEventArgs = System.Windows.Forms.MouseEventArgs;
using OpenFileDialog = Microsoft.Win32.OpenFileDialog;

namespace Contam_Results_Viewer
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow
	{
		private OpenTK.GLControl GlControl; //manual instance of OpenTK GLControl to display cubes in animation

		MainWindowViewModel vm; //viewmodel for this view

		private bool playerPlaying; //used to tell whether animations was playing when we hid the control to bring up a menu
		private int openedCount = 0;

		public MainWindow()
		{
			//make graphic 
			GraphicsMode defaultmode = GraphicsMode.Default;
			GraphicsMode glcontrolmode = new GraphicsMode(defaultmode.ColorFormat, defaultmode.Depth, 8, defaultmode.Samples, defaultmode.AccumulatorFormat, defaultmode.Buffers, defaultmode.Stereo);
			GlControl = new GLControl(glcontrolmode);
			// events
			GlControl.Load += MainGlControl_Load; 
			GlControl.Paint += MainGlControl_Paint;
			GlControl.Resize += MainGlControl_Resize;
			GlControl.MouseDown += GlControl_MouseDown;
			GlControl.MouseMove += GlControl_MouseMove;
			GlControl.MouseWheel += GlControl_MouseWheel;  
			InitializeComponent();
			vm = new MainWindowViewModel(GlControl, DateACTextBox, TimeACTextBox);
			ContamBase.clsProject.MessagePasser.UserMessageGenerated += MessagePasser_UserMessageGenerated;

			//set up debug output to be in ouput window
			var textWriterTraceListener = new TextWriterTraceListener(Console.Out);
			Debug.Listeners.Add(textWriterTraceListener);

			//Put GLControl where it goes
			WinFormsHost.Child = GlControl;
			this.DataContext = this.vm;       //Allow the GUI items to be associated to their data in the mainWindowViewModel
			CommandBindings.Add(new CommandBinding(ApplicationCommands.Open, mnuFileOpenProject_Click));
			CommandBindings.Add(new CommandBinding(Contam_Results_Viewer.Commands.MainWindowCommandClass.commZoomIn, mnuViewZoomin_Click));
			CommandBindings.Add(new CommandBinding(Contam_Results_Viewer.Commands.MainWindowCommandClass.commZoomOut, mnuViewZoomout_Click));
			CommandBindings.Add(new CommandBinding(Contam_Results_Viewer.Commands.MainWindowCommandClass.commDisplayConcentration, mnuViewDTContams_Click));
			CommandBindings.Add(new CommandBinding(Contam_Results_Viewer.Commands.MainWindowCommandClass.commDisplayPressure, mnuViewDTPressure_Click));
			CommandBindings.Add(new CommandBinding(Contam_Results_Viewer.Commands.MainWindowCommandClass.commDisplayTemperature, mnuViewDTTemp_Click));
			CommandBindings.Add(new CommandBinding(Contam_Results_Viewer.Commands.MainWindowCommandClass.commDisplayDensity, mnuViewDTDensity_Click));
			CommandBindings.Add(new CommandBinding(Contam_Results_Viewer.Commands.MainWindowCommandClass.commPreviousTimestep, mnuToolsPreviousTimeStep_Click));
			CommandBindings.Add(new CommandBinding(Contam_Results_Viewer.Commands.MainWindowCommandClass.commNextTimestep, mnuToolsNextTimestep_Click));
			CommandBindings.Add(new CommandBinding(Contam_Results_Viewer.Commands.MainWindowCommandClass.commPlay, mnuToolsPlayPause_Click));
			CommandBindings.Add(new CommandBinding(Contam_Results_Viewer.Commands.MainWindowCommandClass.commStop, mnuToolsStop_Click));
			CommandBindings.Add(new CommandBinding(Contam_Results_Viewer.Commands.MainWindowCommandClass.commToggleDucts, mnuViewShowDuctFlows_Click));
			CommandBindings.Add(new CommandBinding(Contam_Results_Viewer.Commands.MainWindowCommandClass.commTogglePaths, mnuViewShowFlows_Click));
			CommandBindings.Add(new CommandBinding(Contam_Results_Viewer.Commands.MainWindowCommandClass.commToggleTerminals, mnuViewShowTermFlows_Click));
			CommandBindings.Add(new CommandBinding(Contam_Results_Viewer.Commands.MainWindowCommandClass.commLevelUp, LevelUpMenu_Click));
			CommandBindings.Add(new CommandBinding(Contam_Results_Viewer.Commands.MainWindowCommandClass.commLevelDown, LevelDownMenu_Click));
		}

		private void GlControl_MouseWheel(object sender, MouseEventArgs e)
		{
			if (e.Delta > 0)
			{
				if (vm.VerticalScrollbarValue - 20 >= 0)
					vm.VerticalScrollbarValue -= 20;
			}
			else
			{
				if (vm.VerticalScrollbarValue + 20 <= vm.VerticalScrollbarMaximum)
					vm.VerticalScrollbarValue += 20;
			}
		}

		private void GlControl_MouseMove(object sender, MouseEventArgs e)
		{
			vm.GLElement_GLMouseMove(sender, new Point(e.X, e.Y), e.Button == MouseButtons.Left);
		}

		private void GlControl_MouseDown(object sender, MouseEventArgs e)
		{
			vm.GlControl_MouseDown(sender, e);
		}

		private void MainGlControl_Resize(object sender, EventArgs e)
		{
			vm.GLElement_SizeChanged(GlControl.Size);
		}

		private void MainGlControl_Paint(object sender, PaintEventArgs e)
		{
			vm.Paint();
		}

		private void MainGlControl_Load(object sender, EventArgs e)
		{
			vm.GlInitialized();
		}

		//handle anything passed by MessagePasser class
		private void MessagePasser_UserMessageGenerated(int severity, string Message)
		{
			MessageBoxImage Image;

			switch (severity)
			{
				case 0:
					Image = MessageBoxImage.Asterisk;
					break;
				case 1:
					Image = MessageBoxImage.Exclamation;
                    break;
				case 2:
                    Image = MessageBoxImage.Hand;
                    break;

				default:
					Image = MessageBoxImage.Hand;  //do an X in a circle if we don't recognize the severity
					break;
			}

			System.Windows.MessageBox.Show(ContamBase.clsProject.MessagePasser.strSeverity[severity] + ": " + Message, ContamBase.clsProject.MessagePasser.strSeverity[severity], MessageBoxButton.OK, Image);
		}
		private void mnuViewZoomin_Click(object sender, RoutedEventArgs e)
		{
			sldrZoom.Value += 1;
		}

		private void mnuViewZoomout_Click(object sender, RoutedEventArgs e)
		{
			sldrZoom.Value -= 1;
		}

		private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			vm.WriteProjectConfigFile();  //save out settings
		}

		#region Display Type Menu methods

		private void mnuViewDTContams_Click(object sender, RoutedEventArgs e)
		{
			SetDisplayType(BuildingSlice.eDisplayType.Concentrations);
		}

		private void mnuViewDTPressure_Click(object sender, RoutedEventArgs e)
		{
			SetDisplayType(BuildingSlice.eDisplayType.Pressures);
		}

		private void mnuViewDTTemp_Click(object sender, RoutedEventArgs e)
		{
			SetDisplayType(BuildingSlice.eDisplayType.Temperatures);
		}

		private void mnuViewDTDensity_Click(object sender, RoutedEventArgs e)
		{
			SetDisplayType(BuildingSlice.eDisplayType.Density);
		}

		private void SetDisplayType(BuildingSlice.eDisplayType DisplayType)
		{
			vm.DisplayType = DisplayType;
			mnuViewDTContams.IsChecked = DisplayType == BuildingSlice.eDisplayType.Concentrations;
			mnuViewDTDensity.IsChecked = DisplayType == BuildingSlice.eDisplayType.Density;
			mnuViewDTPressure.IsChecked = DisplayType == BuildingSlice.eDisplayType.Pressures;
			mnuViewDTTemp.IsChecked = DisplayType == BuildingSlice.eDisplayType.Temperatures;
		}

		private void mnuViewDisplayType_SubmenuOpened(object sender, RoutedEventArgs e)
		{
			mnuViewDTContams.IsEnabled = MainWindowViewModel.project.ContamElements.nCtms > 0 && MainWindowViewModel.project.Results.ZoneMassDataAvailable;
			mnuViewDTDensity.IsEnabled = mnuViewDTPressure.IsEnabled = mnuViewDTTemp.IsEnabled = MainWindowViewModel.project.Results.ZoneFlowDataAvailable;
		}

		#endregion
		#region Animation Menu methods

		private void mnuViewMinAniQuarter_Click(object sender, RoutedEventArgs e)
		{
			vm.MinAnimationTime = 250;
			mnuViewMinAniQuarter.IsChecked = true;
			mnuViewMinAniHalf.IsChecked = false;
			mnuViewMinAniOne.IsChecked = false;
			mnuViewMinAniTwo.IsChecked = false;
		}

		private void mnuViewMinAniHalf_Click(object sender, RoutedEventArgs e)
		{
			vm.MinAnimationTime = 500;
			mnuViewMinAniQuarter.IsChecked = false;
			mnuViewMinAniHalf.IsChecked = true;
			mnuViewMinAniOne.IsChecked = false;
			mnuViewMinAniTwo.IsChecked = false;
		}

		private void mnuViewMinAniOne_Click(object sender, RoutedEventArgs e)
		{
			vm.MinAnimationTime = 1000;
			mnuViewMinAniQuarter.IsChecked = false;
			mnuViewMinAniHalf.IsChecked = false;
			mnuViewMinAniOne.IsChecked = true;
			mnuViewMinAniTwo.IsChecked = false;
		}

		private void mnuViewMinAniTwo_Click(object sender, RoutedEventArgs e)
		{
			vm.MinAnimationTime = 2000;
			mnuViewMinAniQuarter.IsChecked = false;
			mnuViewMinAniHalf.IsChecked = false;
			mnuViewMinAniOne.IsChecked = false;
			mnuViewMinAniTwo.IsChecked = true;
		}

		private void mnuViewSkipNone_Click(object sender, RoutedEventArgs e)
		{
			vm.TimestepsToSkip =0;
            mnuViewSkipFive.IsChecked = false;
			mnuViewSkipNone.IsChecked = true;
			mnuViewSkipOne.IsChecked = false;
			mnuViewSkipTen.IsChecked = false;
		}

		private void mnuViewSkipOne_Click(object sender, RoutedEventArgs e)
		{
			vm.TimestepsToSkip = 1;
			mnuViewSkipFive.IsChecked = false;
			mnuViewSkipNone.IsChecked = false;
			mnuViewSkipOne.IsChecked = true;
			mnuViewSkipTen.IsChecked = false;
		}

		private void mnuViewSkipFive_Click(object sender, RoutedEventArgs e)
		{
			vm.TimestepsToSkip = 4;
			mnuViewSkipFive.IsChecked = true;
			mnuViewSkipNone.IsChecked = false;
			mnuViewSkipOne.IsChecked = false;
			mnuViewSkipTen.IsChecked = false;
		}

		private void mnuViewSkipTen_Click(object sender, RoutedEventArgs e)
		{
			vm.TimestepsToSkip = 9;
			mnuViewSkipFive.IsChecked = false;
			mnuViewSkipNone.IsChecked = false;
			mnuViewSkipOne.IsChecked = false;
			mnuViewSkipTen.IsChecked = true;
		}

		#endregion
		#region View Menu methods

		private void mnuView_SubmenuOpened(object sender, RoutedEventArgs e)
		{
			if (MainWindowViewModel.project != null)
			{
				mnuViewShowFlows.IsEnabled = mnuViewShowTermFlows.IsEnabled = mnuViewShowDuctFlows.IsEnabled = MainWindowViewModel.project.Results.LinkDataAvailable;
				mnuViewDisplayType.IsEnabled = MainWindowViewModel.project.Results.LinkDataAvailable || MainWindowViewModel.project.Results.ZoneFlowDataAvailable || MainWindowViewModel.project.Results.ZoneMassDataAvailable;
			}
			else
			{
				mnuViewShowFlows.IsEnabled = mnuViewShowTermFlows.IsEnabled = mnuViewShowDuctFlows.IsEnabled = mnuViewDisplayType.IsEnabled = false;
			}

			MenuItem_SubmenuOpened(sender, e);
		}

		private void mnuToolsSetTime_Click(object sender, RoutedEventArgs e)
		{
			FocusTimeTextBox();
		}

		private void mnuToolsSetDate_Click(object sender, RoutedEventArgs e)
		{
			FocusDateTextBox();
		}

		//display options menu item

		private void mnuToolsDisplayOptions_Click(object sender, RoutedEventArgs e)
		{
			DisplayOptions dispOpts = new DisplayOptions();
			ObservableCollection<ObservableCollection<Range>> ContRangeList = new ObservableCollection<ObservableCollection<Range>>();
			//Copy all lists to new range by value.  This avoids editing data in the real lists until OK is pressed.
			//Copy ContRangeList
			for (int i = 0; i < MainWindowViewModel.project.ContamElements.nCtms; i++)      //For each species
			{
				ContamRVSpecies ctm = (ContamRVSpecies)MainWindowViewModel.project.ContamElements.getCtmByIndex(i);     //get that species
				ObservableCollection<Range> ranges = new ObservableCollection<Range>();
				foreach (Range r in ctm.ConcenRanges)   //For each range, copy it into new range
				{
					ranges.Add(r.Copy());
				}
				ContRangeList.Add(ranges);  //Add new set of ranges to overall list
			}

			ObservableCollection<Range> DenRangeList = new ObservableCollection<Range>();
			ObservableCollection<Range> TempRangeList = new ObservableCollection<Range>();
			ObservableCollection<Range> PresRangeList = new ObservableCollection<Range>();
			ObservableCollection<Range> AirflowRangeList = new ObservableCollection<Range>();

			foreach (Range r in vm.DensityRanges)
			{
				DenRangeList.Add(r.Copy());
			}
			foreach (Range r in vm.TemperatureRanges)
			{
				TempRangeList.Add(r.Copy());
			}
			foreach (Range r in vm.FlowRanges)
			{
				AirflowRangeList.Add(r.Copy());
			}
			foreach (Range r in vm.PressureRanges)
			{
				PresRangeList.Add(r.Copy());
			}

			DisplayOptionsViewModel dispOptsVM = new DisplayOptionsViewModel(MainWindowViewModel.project, MainWindowViewModel.ContamNumber, ContRangeList, DenRangeList,
												TempRangeList, AirflowRangeList, vm.MaxFlowInfo, PresRangeList, vm.MaxPressureInfo);
			dispOpts.DataContext = dispOptsVM;

			bool? retVal = dispOpts.ShowDialog();

			if (retVal != null && retVal == true)
			{
				MainWindowViewModel.ContamNumber = dispOptsVM.ContamNumber;

				//Copy each Range list back into the sim files lists
				for (int i = 0; i < MainWindowViewModel.project.ContamElements.nCtms; i++)      //For each species
				{
					ContamRVSpecies ctm = (ContamRVSpecies)MainWindowViewModel.project.ContamElements.getCtmByIndex(i);     //get that species
					ctm.ConcenRanges = ContRangeList[i];
				}
				//Render needs to know about density range
				vm.DensityRanges = dispOptsVM.DensityRangeList;
				vm.TemperatureRanges = dispOptsVM.TemperatureRangeList;
				vm.PressureRanges = dispOptsVM.PressureRangeList;
				vm.FlowRanges = dispOptsVM.AirflowRangeList;
				vm.CreateLegend();
				vm.ReadCurrentResults(); //must happend before updatedisplay
				vm.UpdateDisplay();
			}
		}

		private void mnuTools_SubmenuOpened(object sender, RoutedEventArgs e)
		{
			if (MainWindowViewModel.project == null || (!MainWindowViewModel.project.Results.LinkDataAvailable && !MainWindowViewModel.project.Results.ZoneFlowDataAvailable && !MainWindowViewModel.project.Results.ZoneMassDataAvailable))
			{
				this.mnuToolsDisplayOptions.IsEnabled = false;
				this.mnuToolsPlayPause.IsEnabled = false;
				this.mnuToolsStop.IsEnabled = false;
				this.mnuToolsSetDate.IsEnabled = false;
				this.mnuToolsSetTime.IsEnabled = false;
                this.mnuToolsNextTimestep.IsEnabled = false;
				this.mnuToolsPreviousTimeStep.IsEnabled = false;
			}
			else
			{
				mnuToolsDisplayOptions.IsEnabled = true;
				mnuToolsPlayPause.IsEnabled = true;
				mnuToolsStop.IsEnabled = true;
				mnuToolsSetDate.IsEnabled = true;
				mnuToolsSetTime.IsEnabled = true;
                mnuToolsNextTimestep.IsEnabled = true;
				mnuToolsPreviousTimeStep.IsEnabled = true;
			}

			MenuItem_SubmenuOpened(sender, e);
		}

		//Play icon in menu bar
		private void mnuToolsPlayPause_Click(object sender, RoutedEventArgs e)
		{
			if (MainWindowViewModel.project != null)
			{
				if (vm.PlayingState == MainWindowViewModel.PlayingStates.Playing || playerPlaying)	//opening the menu has paused it
				{
					playerPlaying = false;
					vm.Pause();
				}
				else
				{
					playerPlaying = true;
                    vm.Play();
                }
            }
        }

        //Stop icon in menu bar
        private void mnuToolsStop_Click(object sender, RoutedEventArgs e)
		{
			if (MainWindowViewModel.project != null)
			{
				vm.Stop();
				playerPlaying = false;
			}
		}

		private void mnuViewShowFlows_Click(object sender, RoutedEventArgs e)
		{
			vm.ShowPathFlows = !vm.ShowPathFlows;
			mnuViewShowFlows.IsChecked = vm.ShowPathFlows;
		}

		//HELP PULLDOWN

		private void mnuHelpAbout_Click(object sender, RoutedEventArgs e)
		{
			Uri dateUri = new Uri(Assembly.GetEntryAssembly().CodeBase);
			DateTime buildDate = System.IO.File.GetLastWriteTime(dateUri.LocalPath);

			var strVersion = Assembly.GetExecutingAssembly().GetName().Version;
			string version = strVersion.ToString();
			MessageBox.Show("Contam Results Viewer Version " + version + Environment.NewLine + buildDate.ToString(), "About ContamRV", MessageBoxButton.OK, MessageBoxImage.Information);
		}

		private void mnuViewShowTermFlows_Click(object sender, RoutedEventArgs e)
		{
			vm.ShowTermFlows = !vm.ShowTermFlows;
			mnuViewShowTermFlows.IsChecked = vm.ShowTermFlows;
		}

		private void mnuViewShowDuctFlows_Click(object sender, RoutedEventArgs e)
		{
			vm.ShowDuctFlows = !vm.ShowDuctFlows;
			mnuViewShowDuctFlows.IsChecked = vm.ShowDuctFlows;
		}

		private void mnuFileOpenProject_Click(object sender, RoutedEventArgs e)
		{
			bool? RetVal;
			OpenFileDialog OpenProjectDialog = new OpenFileDialog();
			OpenProjectDialog.Filter = "Contam Project Files (*.prj)|*.prj";
			OpenProjectDialog.FilterIndex = 1;
			RetVal = OpenProjectDialog.ShowDialog();
			if (RetVal != null)
			{
				if (RetVal == true)
				{
					this.Cursor = System.Windows.Input.Cursors.Wait;
					vm.NewProject(OpenProjectDialog.FileName);
					this.Title = "ContamRV - " + System.IO.Path.GetFileName(vm.PrjFilepath) + " - " + System.IO.Path.GetFileName(vm.SimFilePath);

					//Disable linkdata buttons if sim file doesn't have it
					if (!MainWindowViewModel.project.Results.LinkDataAvailable)
					{
						vm.ShowDuctFlows = false;
						mnuViewShowDuctFlows.IsChecked = false;
						vm.ShowPathFlows = false;
						mnuViewShowFlows.IsChecked = false;
						vm.ShowTermFlows = false;
						mnuViewShowTermFlows.IsChecked = false;
					}
					this.Cursor = System.Windows.Input.Cursors.Arrow;
				}
			}
		}

		private void mnuFileOpenSimFile_Click(object sender, RoutedEventArgs e)
		{
			OpenFileDialog OpenSimFileDialog = new OpenFileDialog();

			if (vm.ProjectOpen)
			{
				vm.WriteProjectConfigFile();  //save out vm settings

				OpenSimFileDialog.Filter = "Contam Simulation Files (*.sim)|*.sim";
				OpenSimFileDialog.FilterIndex = 1;
				bool? RetVal = OpenSimFileDialog.ShowDialog();

				if (RetVal != null)
				{
					if (RetVal == true)
					{
						if(MainWindowViewModel.project.Results.SimOpen(OpenSimFileDialog.FileName, MainWindowViewModel.project))
						{
							vm.NewSimFile(OpenSimFileDialog.FileName);
							this.Title = "ContamRV - " + System.IO.Path.GetFileName(vm.PrjFilepath) + " - " + System.IO.Path.GetFileName(vm.SimFilePath);

                            //Disable linkdata buttons if sim file doesn't have it
                            if (!MainWindowViewModel.project.Results.LinkDataAvailable)
                            {
                                vm.ShowDuctFlows = false;
                                mnuViewShowDuctFlows.IsChecked = false;
                                vm.ShowPathFlows = false;
                                mnuViewShowFlows.IsChecked = false;
                                vm.ShowTermFlows = false;
                                mnuViewShowTermFlows.IsChecked = false;
                            }
                        }
                        else	//bad sim file
                        {
							Title = "ContamRV - " + System.IO.Path.GetFileName(vm.PrjFilepath);		//remove loaded sim file from title
						}
					}
				}
			}
			else
			{
				System.Windows.MessageBox.Show("A project must be opened first.", "No Project Open", MessageBoxButton.OK, MessageBoxImage.Exclamation);
			}

		}

		private void mnuFileExit_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		#endregion

		#region Handle the date and time autocomplete text boxes

		//Focus on the time textbox
		public void FocusTimeTextBox()
		{
			TimeACTextBox.FocusTextBox();
		}
		//Focus on the date textbox
		public void FocusDateTextBox()
		{
			DateACTextBox.FocusTextBox();
		}
		List<string> ListPossibleTimes(string UserInput)
		{
			List<string> lstPossibleTimes = new List<string>();
			string TempUserInput = UserInput.Replace(" ", "");

			foreach (int i in MainWindowViewModel.project.Results.TimesInCurrentDay())
			{
				if (TempUserInput.Contains(":"))    //Put the colon in there if we have it for comparing
				{
					string TempTimeString = TimeUtilities.IntTimeToStringTime(i);   //Turn time into 00:00:00 string

					if (TempTimeString.Contains(TempUserInput))
					{
						lstPossibleTimes.Add(TempTimeString);
					}
				}
                else //no colon, take it out for compare
                {
					string TempTimeString = TimeUtilities.IntTimeToStringTime(i);
					if((TempTimeString.Remove(2, 1).Remove(4, 1)).Contains(TempUserInput))
					{
						lstPossibleTimes.Add(TempTimeString);
					}
					
				}
			}

			return lstPossibleTimes;
		}

		/// <summary>
		/// List days (date string) that begin/contained what is in the textbox
		/// </summary>
		/// <param name="UserInput"></param>
		/// <returns></returns>
		List<string> ListPossibleDates(string UserInput)
		{
			List<string> lstPossibleDates = new List<string>();
			if ((UserInput.Length) > 5)
			{
				return lstPossibleDates;
			}
			string Numbers = "";    //Numbers we have so far (numbers are assumed to be up to 2 digits each, but not enforced)

			foreach (short CurrDate in MainWindowViewModel.project.Results.DaysInSim())
			{
				Numbers = "";	//start each date with no numbers collected
				//Turn the int date into a string.  If we have 2 or more characters match, show it.
				string TempDaystring = DateUtilities.IntDateToStringDate(CurrDate);
				string CompareTo = TempDaystring.ToLower();		//Do case insensitive compare
				bool AddToList = true;

				foreach (char c in UserInput)	//Check for any characters that don't match.  Skip over any spaces.
				{
					//string that is single char you are searching for.  This is used to search for the character in a case insensative way
					string SingleCharString = c.ToString().ToLower();

					if(!CompareTo.Contains(SingleCharString) && c != ' ')
					{
						AddToList = false;	//Any characters don't match, it's a no go.
					}

					if (Char.IsNumber(c))
					{
						Numbers += c.ToString();	//This is a number, keep track
					}
					else
					{
						if (!CompareTo.Contains(Numbers))
						{
							//not a number.  Check to see if what Numbers has matches any numbers in the string
							AddToList = false;
						}
						Numbers = "";				//reset for the next number
					}
				}
				if (Numbers.Length > 0)			//Check "remnants" (i.e. "1") if we haven't compared all numbers
				{
					if (!CompareTo.Contains(Numbers))
					{
						AddToList = false;    //Not matching all days is an invalid match.
					}
				}

				//Add any string that matches to the list.  The AddAutoCompleteEntries will take care of sorting.
				if (AddToList)
				{
					lstPossibleDates.Add(TempDaystring);
				}
			}

			return lstPossibleDates;
		}

		//Play/pause button
		private void btnPlayPause_Click(object sender, RoutedEventArgs e)
		{
			if (MainWindowViewModel.project != null)
			{
				if (vm.PlayingState == MainWindowViewModel.PlayingStates.Playing)
				{
					playerPlaying = false;
					vm.Pause();
				}
				else
				{
					playerPlaying = true;
					vm.Play();
				}
			}
		}

		//Stop button on display bar
		private void btnStop_Click(object sender, RoutedEventArgs e)
		{
			if (MainWindowViewModel.project != null)
			{
				vm.Stop();
				playerPlaying = false;
			}
		}

		private void btnPreviousTimeStep_Click(object sender, RoutedEventArgs e)
		{
			if (MainWindowViewModel.project != null)
			{
				MainWindowViewModel.project.Results.SetTimeIndex(MainWindowViewModel.project.Results.TimeIndex - (1 + vm.TimestepsToSkip));
			}
		}

		private void btnNextTimeStep_Click(object sender, RoutedEventArgs e)
		{
			if (MainWindowViewModel.project != null)
			{
				MainWindowViewModel.project.Results.SetTimeIndex(1 + MainWindowViewModel.project.Results.TimeIndex + vm.TimestepsToSkip);
			}
		}

		private void TimeACTextBox_TextBoxTextChanged(string TextBoxText)
		{
			TimeACTextBox.SetAutoCompleteEntries(ListPossibleTimes(TextBoxText));
		}

		private void TimeACTextBox_EntryPicked(string EntryPicked)
		{
			MainWindowViewModel.project.Results.SetTime(EntryPicked);
		}

		private void DateACTextBox_TextBoxTextChanged(string TextBoxText)
		{
			DateACTextBox.SetAutoCompleteEntries(ListPossibleDates(TextBoxText));
		}

		private void DateACTextBox_EntryPicked(string EntryPicked)
		{
			MainWindowViewModel.project.Results.SetDate(EntryPicked);
			TimeACTextBox.SetValue(MainWindowViewModel.project.Results.currentTimeString);
		}

        #endregion
        #region Legend Buttons

        //Concentrations button
        private void ConcentrationDisplayButton_Click(object sender, RoutedEventArgs e)
		{
			vm.DisplayType = BuildingSlice.eDisplayType.Concentrations;
		}

		//Pressures button
		private void PressureDisplayButton_Click(object sender, RoutedEventArgs e)
		{
			vm.DisplayType = BuildingSlice.eDisplayType.Pressures;
		}

		//Temperatures button
		private void TemperatureDisplayButton_Click(object sender, RoutedEventArgs e)
		{
			vm.DisplayType = BuildingSlice.eDisplayType.Temperatures;
		}

		//Density button
		private void DensityDisplayButton_Click(object sender, RoutedEventArgs e)
		{
			vm.DisplayType = BuildingSlice.eDisplayType.Density;
		}

		#endregion
		#region Uncheck other toggle buttons if one is clicked/checked

		//The next 4 methods take care of the toggle buttons on the legend.
		//Rule: You cannot switch off the active button in the legend, END OF STORY.
		//This means that whoever the user clicks last will "stick" and can not be switched off until they click another.
		//They wanted it this way because XAML controls don't allow control groups.  

		private void ConcentrationDisplayButton_Unchecked(object sender, RoutedEventArgs e)
		{
			if (vm.DisplayType == BuildingSlice.eDisplayType.Concentrations)
			{
				vm.ConcentrationDisplayButtonIsChecked = true;
			}
		}

		private void PressureDisplayButton_Unchecked(object sender, RoutedEventArgs e)
		{
			if (vm.DisplayType == BuildingSlice.eDisplayType.Pressures)
			{
				vm.PressureDisplayButtonIsChecked = true;
			}
		}

		private void TemperatureDisplayButton_Unchecked(object sender, RoutedEventArgs e)
		{
			if (vm.DisplayType == BuildingSlice.eDisplayType.Temperatures)
			{
				vm.TemperatureDisplayButtonIsChecked = true;
			}
		}

		private void DensityDisplayButton_Unchecked(object sender, RoutedEventArgs e)
		{
			if (vm.DisplayType == BuildingSlice.eDisplayType.Density)
			{
				vm.DensityDisplayButtonIsChecked = true;
			}
		}
		#endregion

		private void mnuViewAnimation_Click(object sender, RoutedEventArgs e)
		{
			vm.AnimationEnabled = !vm.AnimationEnabled;
		}

		private void MenuItem_SubmenuOpened(object sender, RoutedEventArgs e)
		{
			openedCount++;
			vm.AnimController.AnimationPaused = true;
			vm.Pause();
		}

		private void MenuItem_SubmenuClosed(object sender, RoutedEventArgs e)
		{
			openedCount--;

			if (playerPlaying && openedCount == 0)
				vm.Play();
			if (openedCount == 0)
				vm.AnimController.AnimationPaused = false;
		}

		private void mnuView1D_Click(object sender, RoutedEventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();

			if (vm.RxrFileName == null || vm.RxrFileName.Length == 0 || vm.Rz1FileName == null || vm.Rz1FileName.Length == 0)
			{
				//get sim file name and append .rxr, then see if it exists.  If it doesn't exist, and rxr file isn't in project directory, then setup open file dialog
				if (System.IO.File.Exists(vm.SimFilePath.Substring(0, vm.SimFilePath.Length - 4) + ".rxr"))
				{
					vm.RxrFileName = vm.SimFilePath.Substring(0, vm.SimFilePath.Length - 4) + ".rxr";
				}
				else
				{
					openFileDialog.Title = "Select a RXR file.";
					openFileDialog.Filter = "Contam Results Cross Reference File (*.rxr)|*.rxr";
					openFileDialog.FilterIndex = 1;
					openFileDialog.FileName = vm.PrjFilepath.Substring(0, vm.PrjFilepath.Length - 4) + ".rxr";
					bool? result = openFileDialog.ShowDialog();
					if (result != null && result == true)
					{
						vm.RxrFileName = openFileDialog.FileName;
					}
					else
					{
						vm.RxrFileName = "";
					}
				}

				//read the rxr file
				if (vm.RxrFileName.Length > 0 && !MainWindowViewModel.project.Results.ReadRxr(vm.RxrFileName, MainWindowViewModel.project.ZoneList))
				{

					//get sim file name and append .rz1, then see if it exists.  If it doesn't exist, and rz1 file isn't in results dir, then setup open file dialog
					if (System.IO.File.Exists(vm.SimFilePath.Substring(0, vm.SimFilePath.Length - 4) + ".rz1"))
					{
						vm.Rz1FileName = vm.SimFilePath.Substring(0, vm.SimFilePath.Length - 4) + ".rz1";
					}
					else
					{
						openFileDialog.Title = "Select a RZ1 file.";
						openFileDialog.Filter = "Contam 1D results file (*.rz1)|*.rz1";
						openFileDialog.FilterIndex = 1;
						openFileDialog.FileName = vm.RxrFileName.Substring(0, vm.RxrFileName.Length - 4) + ".rz1";
						bool? result = openFileDialog.ShowDialog();
						if (result != null && result == true)
						{
							vm.Rz1FileName = openFileDialog.FileName;
						}
						else
						{
							vm.Rz1FileName = "";
						}
					}

					//read the rz1 file
					if (vm.Rz1FileName.Length > 0 && !MainWindowViewModel.project.Results.ReadRz1(vm.Rz1FileName, MainWindowViewModel.ContamNumber, MainWindowViewModel.project.ZoneList))
					{
						vm.oneDZoneDisplay = true;
					}
				}
			}
			else
			{
				vm.oneDZoneDisplay = !vm.oneDZoneDisplay;
			}
		}
		private void mnuToolsNextTimestep_Click(object sender, RoutedEventArgs e)
		{
            if (MainWindowViewModel.project != null)
            {
                MainWindowViewModel.project.Results.SetTimeIndex(MainWindowViewModel.project.Results.TimeIndex + vm.TimestepsToSkip + 1);
            }
        }

		private void mnuToolsPreviousTimeStep_Click(object sender, RoutedEventArgs e)
		{
            if (MainWindowViewModel.project != null)
            {
                MainWindowViewModel.project.Results.SetTimeIndex(MainWindowViewModel.project.Results.TimeIndex - (1 + vm.TimestepsToSkip));
            }
        }

		private void mnuHelpContents_Click(object sender, RoutedEventArgs e)
		{
			//Takes the base path of assembly and puts in docs folder.  running under debugger it is doubtful
			//it will be in the correct place.
			Uri dateUri = new Uri(Assembly.GetEntryAssembly().CodeBase);
			string strHelpPath = System.IO.Path.GetDirectoryName(dateUri.LocalPath);
			strHelpPath += "\\ContamRV.htm";

			try
			{
				if (!string.IsNullOrEmpty(strHelpPath))
				{
					Process.Start(strHelpPath);
				}
			}
			catch (System.ComponentModel.Win32Exception)
			{
				System.Windows.MessageBox.Show("The help file was not found.");
			}

		}

		private void LevelsMenuItem_SubmenuOpened(object sender, RoutedEventArgs e)
		{
			if (e.OriginalSource is MenuItem && ((MenuItem)(e.OriginalSource)).Header.ToString() == "_Levels")
			{
				vm.CreateLevelMenus();
			}
		}

		private void LevelUpMenu_Click(object sender, RoutedEventArgs e)
		{
			if (vm.PrimaryLevelExists)
				vm.PrimaryLevelUp();
		}

		private void LevelDownMenu_Click(object sender, RoutedEventArgs e)
		{
			if (vm.PrimaryLevelExists)
				vm.PrimaryLevelDown();
		}
	}
}
