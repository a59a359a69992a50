/*
 * Edits copies of a mesh's X, Y and Z regions in three grids, so closing without OK leaves the
 * mesh as it was. OK commits pending grid edits and checks every axis. If all pass, it replaces
 * the mesh's lists with the copies, spreading cell sizes anew where they no longer fit.
 */
using CFD0_Project.nsMesh;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace CFD0_Editor
{
    // Edits copies of the X, Y and Z regions of the mesh; OK puts them in the mesh
    public partial class RegionsDlg : Window
    {
        private mesh RegionMesh;

        public ObservableCollection<Region> Regx { get; private set; }
        public ObservableCollection<Region> Regy { get; private set; }
        public ObservableCollection<Region> Regz { get; private set; }

        public RegionsDlg(mesh RegionMesh)
        {
            InitializeComponent();
            this.RegionMesh = RegionMesh;
            Regx = Copies(RegionMesh.Regx);
            Regy = Copies(RegionMesh.Regy);
            Regz = Copies(RegionMesh.Regz);
            DataContext = this;
        }

        private static ObservableCollection<Region> Copies(List<Region> Regions)
        {
            // Vol is cloned so that editing a copy can't change the mesh's cell sizes before OK. A
            // null Vol stays null.
            return new ObservableCollection<Region>(Regions.Select(rg => new Region { Start = rg.Start, End = rg.End, Exp = rg.Exp, Autof = rg.Autof, Nvol = rg.Nvol, Vol = (double[])rg.Vol?.Clone() }));
        }

        private void grd_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            // Vol is an array and gets no column. The other columns get readable headers.
            e.Cancel = e.PropertyName == "Vol";
            e.Column.Header = e.PropertyName == "Exp" ? "Expansion" : e.PropertyName == "Autof" ? "Automatic" : e.PropertyName == "Nvol" ? "Cells" : e.PropertyName;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            foreach (DataGrid grd in new[] { grdX, grdY, grdZ })
            {
                // Commits edits still open in a row, so values typed but not yet committed are
                // checked and copied.
                grd.CommitEdit(DataGridEditingUnit.Row, true);
            }

            foreach (ObservableCollection<Region> regs in new[] { Regx, Regy, Regz })
            {
                for (int i = 0; i < regs.Count; i++)
                {
                    // Starts are compared exactly. For example, regions 0–2 and 2–5 pass, but 0–2
                    // followed by 3–5 fails because 3 is not 2.
                    if (regs[i].End <= regs[i].Start || regs[i].Nvol < 1 || (i > 0 && regs[i].Start != regs[i - 1].End))
                    {
                        MessageBox.Show(this, "Each region must start where the one before it ends, end after its start and hold at least one cell.", MainWindowViewModel.APPNAME, MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                }
            }

            CopyBack(Regx, RegionMesh.Regx);
            CopyBack(Regy, RegionMesh.Regy);
            CopyBack(Regz, RegionMesh.Regz);
            DialogResult = true;
        }

        // Cell sizes that no longer fill their region are spread anew
        private static void CopyBack(IEnumerable<Region> Edited, List<Region> Regions)
        {
            Regions.Clear();
            foreach (Region rg in Edited)
            {
                // Vol is kept only if it holds Nvol sizes summing to the region's length within a
                // relative 1e-9. For example, a region from 0 to 2 with four sizes of 0.5 is kept.
                // If End becomes 3, the sum is 1 short and AutoSize runs.
                if (rg.Vol == null || rg.Vol.Length != rg.Nvol || Math.Abs(rg.Vol.Sum() - (rg.End - rg.Start)) > 1e-9 * Math.Abs(rg.End - rg.Start))
                {
                    rg.AutoSize();
                }
                // The edited copies themselves, not new objects, go into the mesh's list.
                Regions.Add(rg);
            }
        }
    }
}
