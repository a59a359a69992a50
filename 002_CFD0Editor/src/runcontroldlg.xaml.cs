/*
 * Edits a CFD0_SimParams object for a CFD0Project in a modal WPF dialog through data bindings. The
 * caller passes the project to the constructor and must assign SimParams before the window loads.
 * The first Loaded event then binds text boxes, check boxes and combo boxes to SimParams and its
 * sub-objects. It also attaches validation rules and change handlers, and enables controls
 * according to the coupled state and the Con, Steady, Usemidpref and Usemidmon flags. Text edits
 * reach SimParams on each keystroke. On OK, five checks read every binding's HasError; only when
 * all pass are the convergence combo indices written back and DialogResult set to true.
 */
using System.Windows.Controls;
using System.Windows.Data;
using CFD0_Project.nsVar;
using Primitives = System.Windows.Controls.Primitives;

namespace CFD0_Editor;

using System.Windows;
using CFD0_Project;
using nsValidationClasses;

public partial class RunControlDlg : Window
{
    /// <summary>
    /// Set on the first Loaded event, just before the bindings are built. It splits Loaded into a
    /// one-time setup and a later revalidation pass. It also lets four of the validity checks
    /// answer true before any binding exists, because GetBindingExpression returns null on a box
    /// that has no binding.
    /// </summary>
    bool loaded;
    /// <summary>
    /// Assigned by the caller rather than the constructor. The Loaded handler dereferences it
    /// immediately, so it has to be non-null before the window is shown. Every binding uses this
    /// object as its Source, so accepted edits are written into the caller's own instance while the
    /// user types, not into a copy.
    /// </summary>
    public CFD0_SimParams SimParams;
    /// <summary>
    /// Supplies the coupled-mode test and the mesh cell counts Ncvx, Ncvy and Ncvz, which are used
    /// to place the reference and monitor points at the middle of the mesh.
    /// </summary>
    CFD0Project CFD0prj;

    /// <summary>
    /// All binding work is left to the Loaded handler. InitializeComponent creates the controls
    /// here, and the caller still has time to assign SimParams between construction and showing the
    /// window.
    /// </summary>
    public RunControlDlg(CFD0Project CFD0prj) {
        InitializeComponent();
        this.CFD0prj = CFD0prj;
        Loaded += RunControlDlg_Loaded;
    }

    /// <summary>
    /// Builds the dialog's bindings on the first Loaded event; any later Loaded event takes the
    /// early-return branch instead. Order inside the setup matters in several places. Initial
    /// check-box and combo states are assigned before their change handlers are attached, so
    /// loading does not run those handlers. Flags such as Steadyc are adjusted before the controls
    /// bound to them read the value.
    /// </summary>
    void RunControlDlg_Loaded(object sender, RoutedEventArgs e) {

        // Revalidation branch. UpdateSource sends each box's current text back through its
        // validation rules. A box still holding rejected text is marked in error again, and a box
        // whose text is now acceptable is cleared. Boxes without a binding fail the null test and
        // are skipped; edtStartTime is one of them, since this handler never binds it.
        if (loaded) {
            // Recheck variables to recolor text boxes to proper background colors
            if (edtAPressure.GetBindingExpression(TextBox.TextProperty) != null) {
                // Apart from edtStartTime, the listed boxes are exactly the ones read by
                // IsAirPropertyDataValid, IsRunControlDataValid, IsWPPLinkDataValid and
                // IsOutputDataValid; the iteration-control boxes are not revisited. Focusing each
                // box in turn leaves keyboard focus on the last one that accepted it, normally
                // edtKMon.
                edtAPressure.Focus();
                edtAPressure.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }

            if (edtConductivity.GetBindingExpression(TextBox.TextProperty) != null) {
                edtConductivity.Focus();
                edtConductivity.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }

            if (edtCp.GetBindingExpression(TextBox.TextProperty) != null) {
                edtCp.Focus();
                edtCp.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }

            if (edtDensity.GetBindingExpression(TextBox.TextProperty) != null) {
                edtDensity.Focus();
                edtDensity.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }

            if (edtPrandtl.GetBindingExpression(TextBox.TextProperty) != null) {
                edtPrandtl.Focus();
                edtPrandtl.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }

            if (edtTrefMax.GetBindingExpression(TextBox.TextProperty) != null) {
                edtTrefMax.Focus();
                edtTrefMax.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }

            if (edtViscosity.GetBindingExpression(TextBox.TextProperty) != null) {
                edtViscosity.Focus();
                edtViscosity.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }

            if (edtPrintingFreq.GetBindingExpression(TextBox.TextProperty) != null) {
                edtPrintingFreq.Focus();
                edtPrintingFreq.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }

            if (edtIRef.GetBindingExpression(TextBox.TextProperty) != null) {
                edtIRef.Focus();
                edtIRef.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }

            if (edtJRef.GetBindingExpression(TextBox.TextProperty) != null) {
                edtJRef.Focus();
                edtJRef.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }

            if (edtKRef.GetBindingExpression(TextBox.TextProperty) != null) {
                edtKRef.Focus();
                edtKRef.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }

            if (edtCConv.GetBindingExpression(TextBox.TextProperty) != null) {
                edtCConv.Focus();
                edtCConv.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }

            if (edtFConv.GetBindingExpression(TextBox.TextProperty) != null) {
                edtFConv.Focus();
                edtFConv.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }

            if (edtMaxCIter.GetBindingExpression(TextBox.TextProperty) != null) {
                edtMaxCIter.Focus();
                edtMaxCIter.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }

            if (edtMaxFIter.GetBindingExpression(TextBox.TextProperty) != null) {
                edtMaxFIter.Focus();
                edtMaxFIter.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }

            if (edtDeltaTime.GetBindingExpression(TextBox.TextProperty) != null) {
                edtDeltaTime.Focus();
                edtDeltaTime.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }

            if (edtOutputFreq.GetBindingExpression(TextBox.TextProperty) != null) {
                edtOutputFreq.Focus();
                edtOutputFreq.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }

            if (edtStartTime.GetBindingExpression(TextBox.TextProperty) != null) {
                edtStartTime.Focus();
                edtStartTime.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }

            if (edtTotalSteps.GetBindingExpression(TextBox.TextProperty) != null) {
                edtTotalSteps.Focus();
                edtTotalSteps.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }

            if (edtFirstAngle.GetBindingExpression(TextBox.TextProperty) != null) {
                edtFirstAngle.Focus();
                edtFirstAngle.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }

            if (edtLastAngle.GetBindingExpression(TextBox.TextProperty) != null) {
                edtLastAngle.Focus();
                edtLastAngle.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }

            if (edtLocal.GetBindingExpression(TextBox.TextProperty) != null) {
                edtLocal.Focus();
                edtLocal.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }

            if (edtLocalExp.GetBindingExpression(TextBox.TextProperty) != null) {
                edtLocalExp.Focus();
                edtLocalExp.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }

            if (edtRef.GetBindingExpression(TextBox.TextProperty) != null) {
                edtRef.Focus();
                edtRef.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }

            if (edtRefExp.GetBindingExpression(TextBox.TextProperty) != null) {
                edtRefExp.Focus();
                edtRefExp.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }

            if (edtRefH.GetBindingExpression(TextBox.TextProperty) != null) {
                edtRefH.Focus();
                edtRefH.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }

            if (edtRefV.GetBindingExpression(TextBox.TextProperty) != null) {
                edtRefV.Focus();
                edtRefV.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }

            if (edtWindStep.GetBindingExpression(TextBox.TextProperty) != null) {
                edtWindStep.Focus();
                edtWindStep.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }

            if (edtIFirst.GetBindingExpression(TextBox.TextProperty) != null) {
                edtIFirst.Focus();
                edtIFirst.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }

            if (edtILast.GetBindingExpression(TextBox.TextProperty) != null) {
                edtILast.Focus();
                edtILast.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }

            if (edtIStep.GetBindingExpression(TextBox.TextProperty) != null) {
                edtIStep.Focus();
                edtIStep.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }

            if (edtJFirst.GetBindingExpression(TextBox.TextProperty) != null) {
                edtJFirst.Focus();
                edtJFirst.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }

            if (edtJLast.GetBindingExpression(TextBox.TextProperty) != null) {
                edtJLast.Focus();
                edtJLast.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }

            if (edtJStep.GetBindingExpression(TextBox.TextProperty) != null) {
                edtJStep.Focus();
                edtJStep.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }

            if (edtIMon.GetBindingExpression(TextBox.TextProperty) != null) {
                edtIMon.Focus();
                edtIMon.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }

            if (edtJMon.GetBindingExpression(TextBox.TextProperty) != null) {
                edtJMon.Focus();
                edtJMon.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }

            if (edtKMon.GetBindingExpression(TextBox.TextProperty) != null) {
                edtKMon.Focus();
                edtKMon.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }

            // Returning here stops the setup below from running again and attaching every change
            // handler a second time.
            return;
        }

        // Set before the setup, so from here on the validity checks treat the dialog as bound.
        loaded = true;

        // edtBeta stays disabled in every state of the dialog; nothing in this class enables it.
        edtBeta.IsEnabled = false;

        // Most numeric boxes follow one pattern: a Binding to a named SimParams property, a
        // validation rule, and UpdateSourceTrigger.PropertyChanged. TextBox.Text binds two-way by
        // default, so each keystroke the rule accepts is written into SimParams at once. Text the
        // rule rejects leaves the source at its last accepted value and sets HasError on the
        // binding. This first binding attaches edtConductivity to the Cp property.
        Binding bindingData = new() {
            Source = SimParams,
            Path = new PropertyPath("Cp")

        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        // With the default trigger, TextBox.Text updates its source only when the box loses focus.
        // Then HasError could lag behind freshly typed text until focus moves.
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtConductivity.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Density")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtDensity.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Nu")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        // Property names do not always echo box names: edtViscosity shows Nu, edtCp shows Spec,
        // edtPrandtl shows Apr and edtAPressure shows Amp. When changing a field, follow the Path
        // string rather than the control name.
        edtViscosity.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Spec")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtCp.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Trefmax")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtTrefMax.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Apr")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtPrandtl.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Amp")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        // These seven air-property bindings are the set that IsAirPropertyDataValid reads and that
        // the revalidation branch refreshes first.
        edtAPressure.SetBinding(TextBox.TextProperty, bindingData);

        // With contaminants off, the five per-contaminant boxes are disabled but still receive the
        // checked states set just below. A box can therefore appear checked yet locked.
        if (!SimParams.Con) {
            // Don't allow any contaminents to be selected if 
            // SimParams.con is false;
            chbContaminant1.IsEnabled = false;
            chbContaminant2.IsEnabled = false;
            chbContaminant3.IsEnabled = false;
            chbContaminant4.IsEnabled = false;
            chbContaminant5.IsEnabled = false;
        }

        // Checked state comes from the integer active flag, and any non-zero value counts as
        // checked. These assignments happen before the Checked and Unchecked handlers are
        // attached, so loading does not write back into active. After that, each handler stores 1
        // or 0.
        chbContaminant1.IsChecked = SimParams.Sc1.active != 0;
        chbContaminant2.IsChecked = SimParams.Sc2.active != 0;
        chbContaminant3.IsChecked = SimParams.Sc3.active != 0;
        chbContaminant4.IsChecked = SimParams.Sc4.active != 0;
        chbContaminant5.IsChecked = SimParams.Sc5.active != 0;

        chbContaminant1.Checked += chbContaminant1_Checked;
        chbContaminant1.Unchecked += chbContaminant1_Unchecked;
        chbContaminant2.Checked += chbContaminant2_Checked;
        chbContaminant2.Unchecked += chbContaminant2_Unchecked;
        chbContaminant3.Checked += chbContaminant3_Checked;
        chbContaminant3.Unchecked += chbContaminant3_Unchecked;
        chbContaminant4.Checked += chbContaminant4_Checked;
        chbContaminant4.Unchecked += chbContaminant4_Unchecked;
        chbContaminant5.Checked += chbContaminant5_Checked;
        chbContaminant5.Unchecked += chbContaminant5_Unchecked;

        // edtStartTime is disabled in every case and is never given a binding in this handler.
        edtStartTime.IsEnabled = false;

        // Reference point location
        edtIRef.IsEnabled = !SimParams.Usemidpref;
        edtJRef.IsEnabled = !SimParams.Usemidpref;
        edtKRef.IsEnabled = !SimParams.Usemidpref;

        // When airflow is not steady, steady contaminant is forced off and locked. Steadyc is
        // cleared here, before chbSteadyContaminant is bound to it further down, so that binding
        // reads false rather than an earlier true. chbSteadyAirflow_Unchecked applies the same
        // three steps when the user later turns steady airflow off.
        if (!SimParams.Steady) {
            chbSteadyContaminant.IsEnabled = false;
            SimParams.Steadyc = false;
            chbSteadyContaminant.IsChecked = false;
        }

        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Usemidpref")
        };

        // IsChecked binds two-way by default, so toggling this box writes Usemidpref. The Checked
        // and Unchecked handlers are attached only after the binding has applied the initial
        // state, so that initial state does not run them.
        chbRefUseMeshMiddle.SetBinding(
            Primitives.ToggleButton.IsCheckedProperty,
            bindingData);

        chbRefUseMeshMiddle.Checked += chbRefUseMeshMiddle_Checked;
        chbRefUseMeshMiddle.Unchecked += chbRefUseMeshMiddle_Unchecked;

        // The reference indices use Int32ValidationRule, so only text that rule accepts reaches
        // Ipref, Jpref and Kpref.
        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Ipref")
        };

        bindingData.ValidationRules.Add(new Int32ValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtIRef.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Jpref")
        };

        bindingData.ValidationRules.Add(new Int32ValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtJRef.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Kpref")
        };

        bindingData.ValidationRules.Add(new Int32ValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtKRef.SetBinding(TextBox.TextProperty, bindingData);

        // With the mesh middle in use, the reference point is recomputed from the current mesh by
        // integer division, replacing whatever the project held. For example, a mesh of 20 by 15
        // by 9 cells gives 10, 7 and 4. The three UpdateTarget calls then copy the new values into
        // the already bound boxes explicitly, without relying on change notification from
        // SimParams.
        if (SimParams.Usemidpref) {
            // Usemidpref : Use middle of mesh as reference point

            SimParams.Ipref = CFD0prj.RegionMesh.Ncvx / 2;
            SimParams.Jpref = CFD0prj.RegionMesh.Ncvy / 2;
            SimParams.Kpref = CFD0prj.RegionMesh.Ncvz / 2;
            
            // Make sure the Initial, Terminal, and Incriment
            // values will have the proper meaning.

            edtIRef.GetBindingExpression(TextBox.TextProperty).UpdateTarget();
            edtJRef.GetBindingExpression(TextBox.TextProperty).UpdateTarget();
            edtKRef.GetBindingExpression(TextBox.TextProperty).UpdateTarget();
        }

        // Both branches change only IsEnabled, so every bound value is kept as loaded. In coupled
        // mode this block locks the run-mode check boxes, the time-stepping and printing boxes,
        // the case title and the five per-contaminant boxes. chbContaminant_Checked also tests
        // IsCoupled, so these five cannot be unlocked later in this mode.
        if (CFD0prj.IsCoupled()) {
            // integrated simulation with MacroFlow which is indicated by
            // entering coupled mode when loading the project
            // Define main/supporting tabs
            //       Settings -- Run Control
            //           Preserved fields:  Turbluance Model 
            //                              Nonlinear Solver tab: only Velocity Convergence, Contaminant and Energy Convergence, and Thermal Expansion values
            //                              Nonlinear Solver tab: all other fields disabled
            //                              All other fields disabled
            //       
            chbContaminant.IsEnabled = false;
            chbWPP.IsEnabled = false;
            chbSteadyAirflow.IsEnabled = false;
            chbSteadyContaminant.IsEnabled = false;
            chbAirflowRestart.IsEnabled = false;
            chbAirflow.IsEnabled = false;

            edtStartTime.IsEnabled = false;
            edtDeltaTime.IsEnabled = false;
            edtTotalSteps.IsEnabled = false;
            edtOutputFreq.IsEnabled = false;
            edtPrintingFreq.IsEnabled = false;

            edtCaseTitle.IsEnabled = false;

            chbContaminant1.IsEnabled = false;
            chbContaminant2.IsEnabled = false;
            chbContaminant3.IsEnabled = false;
            chbContaminant4.IsEnabled = false;
            chbContaminant5.IsEnabled = false;

        } else {
            // Not coupled with MacroFlow
            edtCaseTitle.IsEnabled = true;

        }

        // Printing frequency uses the bounded form of DoubleValidationRule, with 65535, 0 and
        // MinMode.lessThan, rather than the parameterless rule. The exact comparison is defined in
        // that class.
        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Pf")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule(65535, 0, DoubleValidationRule.MinMode.lessThan));
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtPrintingFreq.SetBinding(TextBox.TextProperty, bindingData);

        // chbEnergy writes Buoy. Like the other check-box bindings here, it carries no validation
        // rule, since a toggle only produces true or false.
        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Buoy")
        };

        chbEnergy.SetBinding(
            Primitives.ToggleButton.IsCheckedProperty,
            bindingData);

        // chbContaminant writes Con two-way. Its handlers are attached after the binding, so the
        // loaded value does not run them. From then on, unchecking it clears and locks all five
        // contaminants, and checking it unlocks them outside coupled mode.
        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Con")
        };

        chbContaminant.SetBinding(
            Primitives.ToggleButton.IsCheckedProperty,
            bindingData);

        chbContaminant.Checked += chbContaminant_Checked;
        chbContaminant.Unchecked += chbContaminant_Unchecked;

        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Aob")
        };

        chbAirflow.SetBinding(
            Primitives.ToggleButton.IsCheckedProperty,
            bindingData);

        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Wpp")
        };

        chbWPP.SetBinding(
            Primitives.ToggleButton.IsCheckedProperty,
            bindingData);

        // The turbulence combo's selected index is Tm itself, with no offset. The convergence
        // combos further down work differently: they store their index plus one.
        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Tm")
        };

        cboTurb.SetBinding(
            Primitives.Selector.SelectedIndexProperty,
            bindingData);

        // This binding keeps the TextBox default trigger, which is LostFocus for Text, so the
        // title reaches Prjtitle when the box loses focus. It has no validation rule, so no
        // validity check reads it.
        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Prjtitle")
        };

        edtCaseTitle.SetBinding(TextBox.TextProperty, bindingData);

        // The solver boxes map as follows: edtFConv to Maxr, edtMaxFIter to Maxi, edtCConv to
        // Maxcr and edtMaxCIter to Unsteady_first. All four use the parameterless
        // DoubleValidationRule.
        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Maxr")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtFConv.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Maxi")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtMaxFIter.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Maxcr")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtCConv.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Unsteady_first")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtMaxCIter.SetBinding(TextBox.TextProperty, bindingData);

        // Time step, total steps and output frequency bind to the Unsteady_ properties. Coupled
        // mode disabled these boxes above, which blocks typing but leaves the loaded values in
        // place.
        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Unsteady_delta")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtDeltaTime.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Unsteady_total")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtTotalSteps.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Unsteady_output")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtOutputFreq.SetBinding(TextBox.TextProperty, bindingData);

        // chbSteadyAirflow writes Steady. The steady-airflow handlers at the end of the class keep
        // chbSteadyContaminant enabled only while this box is checked.
        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Steady")
        };

        chbSteadyAirflow.SetBinding(
            Primitives.ToggleButton.IsCheckedProperty,
            bindingData);

        // Bound after the Steady adjustment above, so when airflow is unsteady this binding reads
        // the false just stored in Steadyc.
        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Steadyc")
        };

        chbSteadyContaminant.SetBinding(
            Primitives.ToggleButton.IsCheckedProperty,
            bindingData);

        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Restart")
        };

        chbAirflowRestart.SetBinding(
            Primitives.ToggleButton.IsCheckedProperty,
            bindingData);

        // The second coupled-mode block locks the wind-pressure fields: the reference and local
        // values and exponents, the two heights, and the angle range and step. It only changes
        // IsEnabled, so placing it before the bindings that follow does not affect what they
        // display.
        if (CFD0prj.IsCoupled()) {
            // integrated simulation with MacroFlow which is indicated by
            // entering coupled mode when loading the project
            // Define main/supporting tabs
            //       Wind Pressure Coefficient Tab
            //           Preserved fields:  Use meteorological file for (all rows)
            //                              Average
            //                              Exp. 
            //                              H (familly height)
            //                              V (building height)
            //                              Ln  (Macroflow - check this)
            //                              Rose (Macroflow - check this)
            // OptionsSettings -- Run Control
            //           Preserved fields:  Turbluance Model                            
            //       Options Settings -- Macroflow Link to CONTAM Tab
            //           Preserved fields:  Build Macroflow Projec (Reset configurations folder)
            //       
            edtRef.IsEnabled = false;
            edtRefExp.IsEnabled = false;
            edtRefH.IsEnabled = false;
            edtRefV.IsEnabled = false;

            edtLocal.IsEnabled = false;
            edtLocalExp.IsEnabled = false;

            edtFirstAngle.IsEnabled = false;
            edtLastAngle.IsEnabled = false;
            edtWindStep.IsEnabled = false;

        }

        // Set up Angle edits, angle must be between 0 and 360 degrees
        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Astep")
        };

        // Astep feeds edtWindStep, Fa feeds edtFirstAngle and La feeds edtLastAngle, and all three
        // share the same angle rule.
        bindingData.ValidationRules.Add(new AngleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtWindStep.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Fa")
        };

        bindingData.ValidationRules.Add(new AngleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtFirstAngle.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("La")
        };

        bindingData.ValidationRules.Add(new AngleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtLastAngle.SetBinding(TextBox.TextProperty, bindingData);

        // Set up WPP exponents, must be less than than 1.

        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Loce")
        };

        // Both exponents, Loce for the local box and Refe for the reference box, use the bounded
        // rule with 1 and 0. The two wind values Loct and Reft use 1000 and 0, and the heights
        // Refh and Refv use the parameterless rule.
        bindingData.ValidationRules.Add(new DoubleValidationRule(1, 0, DoubleValidationRule.MinMode.lessThan));
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtLocalExp.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Loct")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule(1000, 0, DoubleValidationRule.MinMode.lessThan));
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtLocal.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Refe")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule(1, 0, DoubleValidationRule.MinMode.lessThan));
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtRefExp.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Refh")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtRefH.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Reft")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule(1000, 0, DoubleValidationRule.MinMode.lessThan));
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtRef.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Refv")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtRefV.SetBinding(TextBox.TextProperty, bindingData);

        // Output Options
        edtIMon.IsEnabled = !SimParams.Usemidmon;
        edtJMon.IsEnabled = !SimParams.Usemidmon;
        edtKMon.IsEnabled = !SimParams.Usemidmon;

        // The output range boxes hold first, last and step indices for i and j (Oif, Oil, Ois,
        // Ojf, Ojl, Ojs). Each is checked only by Int32ValidationRule.
        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Oif")
        };

        bindingData.ValidationRules.Add(new Int32ValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtIFirst.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Oil")
        };

        bindingData.ValidationRules.Add(new Int32ValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtILast.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Ois")
        };

        bindingData.ValidationRules.Add(new Int32ValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtIStep.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Ojf")
        };

        bindingData.ValidationRules.Add(new Int32ValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtJFirst.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Ojl")
        };

        bindingData.ValidationRules.Add(new Int32ValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtJLast.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Ojs")
        };

        bindingData.ValidationRules.Add(new Int32ValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtJStep.SetBinding(TextBox.TextProperty, bindingData);

        // Output use mesh middle
        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Usemidmon")
        };

        // Same arrangement as the reference point. The monitor boxes' enabled state was set from
        // Usemidmon just above, and the handlers are attached after the binding, so the loaded
        // state does not run them.
        chbMonUseMeshMiddle.SetBinding(
            Primitives.ToggleButton.IsCheckedProperty,
            bindingData);

        chbMonUseMeshMiddle.Checked += chbMonUseMeshMiddle_Checked;
        chbMonUseMeshMiddle.Unchecked += chbMonUseMeshMiddle_Unchecked;

        // Output use mesh middle values
        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Imon")
        };

        bindingData.ValidationRules.Add(new Int32ValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtIMon.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Jmon")
        };

        bindingData.ValidationRules.Add(new Int32ValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtJMon.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Kmon")
        };

        bindingData.ValidationRules.Add(new Int32ValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtKMon.SetBinding(TextBox.TextProperty, bindingData);

        // Same recomputation as for the reference point. For example, Ncvx 7, Ncvy 4 and Ncvz 3
        // put the monitor at 3, 2 and 1 because integer division truncates. The UpdateTarget calls
        // then show those values.
        if (SimParams.Usemidmon) {
            SimParams.Imon = CFD0prj.RegionMesh.Ncvx / 2;
            SimParams.Jmon = CFD0prj.RegionMesh.Ncvy / 2;
            SimParams.Kmon = CFD0prj.RegionMesh.Ncvz / 2;

            // Make sure the Initial, Terminal, and Incriment
            // values will have the proper meaning.
            edtIMon.GetBindingExpression(TextBox.TextProperty).UpdateTarget();
            edtJMon.GetBindingExpression(TextBox.TextProperty).UpdateTarget();
            edtKMon.GetBindingExpression(TextBox.TextProperty).UpdateTarget();
        }


        // False time steps
        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Modifyout")
        };

        // chbChangFalseTime writes Modifyout, and edtChangeFalseTime holds Ftch, checked as an
        // integer.
        chbChangFalseTime.SetBinding(
            Primitives.ToggleButton.IsCheckedProperty,
            bindingData);

        bindingData = new Binding {
            Source = SimParams,
            Path = new PropertyPath("Ftch")
        };

        bindingData.ValidationRules.Add(new Int32ValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtChangeFalseTime.SetBinding(TextBox.TextProperty, bindingData);

        // False-time-step values live on each equation's own object rather than directly on
        // SimParams. The three velocity components sit under Airflow.X, Y and Z, the five
        // contaminants are Sc1 to Sc5, and temperature is St; each exposes Fts. The same
        // sub-objects carry Urf, Minimum, Maximum and Ii below, so a change to one equation's
        // setting must use the matching Source.
        bindingData = new Binding {
            Source = SimParams.Airflow.X,
            Path = new PropertyPath("Fts")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtUSpeedFT.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams.Airflow.Y,
            Path = new PropertyPath("Fts")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtVSpeedFT.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams.Airflow.Z,
            Path = new PropertyPath("Fts")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtWSpeedFT.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams.Sc1,
            Path = new PropertyPath("Fts")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtC1FT.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams.Sc2,
            Path = new PropertyPath("Fts")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtC2FT.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams.Sc3,
            Path = new PropertyPath("Fts")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtC3FT.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams.Sc4,
            Path = new PropertyPath("Fts")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtC4FT.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams.Sc5,
            Path = new PropertyPath("Fts")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtC5FT.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams.St,
            Path = new PropertyPath("Fts")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtTempFT.SetBinding(TextBox.TextProperty, bindingData);

        // Under Relaxation Factor

        bindingData = new Binding {
            Source = SimParams.Airflow.X,
            Path = new PropertyPath("Urf")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtUSpeedURF.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams.Airflow.Y,
            Path = new PropertyPath("Urf")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtVSpeedURF.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams.Airflow.Z,
            Path = new PropertyPath("Urf"),
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtWSpeedURF.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams.Sc1,
            Path = new PropertyPath("Urf")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtC1URF.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams.Sc2,
            Path = new PropertyPath("Urf")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtC2URF.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams.Sc3,
            Path = new PropertyPath("Urf")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtC3URF.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams.Sc4,
            Path = new PropertyPath("Urf")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtC4URF.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams.Sc5,
            Path = new PropertyPath("Urf")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtC5URF.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams.St,
            Path = new PropertyPath("Urf")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtTempURF.SetBinding(TextBox.TextProperty, bindingData);

        // Pressure has its own object, Sp, and only an under-relaxation box, bound through Urfp
        // rather than Urf.
        bindingData = new Binding {
            Source = SimParams.Sp,
            Path = new PropertyPath("Urfp")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtPressureURF.SetBinding(TextBox.TextProperty, bindingData);

        // Initial Conditions
        bindingData = new Binding {
            Source = SimParams.St,
            Path = new PropertyPath("Initial")
        };

        // Temperature is the only equation given an initial-value box; it binds St.Initial.
        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtTempInit.SetBinding(TextBox.TextProperty, bindingData);

        // Control Velocity, Contaminant, and Temperature Values

        bindingData = new Binding {
            Source = SimParams.Airflow.X,
            Path = new PropertyPath("Minimum")
        };

        // Minimum and maximum limits are bound only for the three velocity components and
        // temperature, not for the contaminants.
        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtUSpeedMin.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams.Airflow.Y,
            Path = new PropertyPath("Minimum")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtVSpeedMin.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams.Airflow.Z,
            Path = new PropertyPath("Minimum")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtWSpeedMin.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams.St,
            Path = new PropertyPath("Minimum")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtTempMin.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams.Airflow.X,
            Path = new PropertyPath("Maximum")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtUSpeedMax.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams.Airflow.Y,
            Path = new PropertyPath("Maximum")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtVSpeedMax.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams.Airflow.Z,
            Path = new PropertyPath("Maximum")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtWSpeedMax.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams.St,
            Path = new PropertyPath("Maximum")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtTempMax.SetBinding(TextBox.TextProperty, bindingData);

        // Non cooresponding node values

        bindingData = new Binding {
            Source = SimParams.Airflow.X,
            Path = new PropertyPath("Ii")
        };

        // Ii is bound on all nine equation objects, each to its Nft box through the parameterless
        // DoubleValidationRule.
        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtUSpeedNft.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams.Airflow.Y,
            Path = new PropertyPath("Ii")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtVSpeedNft.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams.Airflow.Z,
            Path = new PropertyPath("Ii")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtWSpeedNft.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams.St,
            Path = new PropertyPath("Ii")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtTempNft.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams.Sc1,
            Path = new PropertyPath("Ii")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtC1Nft.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams.Sc2,
            Path = new PropertyPath("Ii")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtC2Nft.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams.Sc3,
            Path = new PropertyPath("Ii")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtC3Nft.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams.Sc4,
            Path = new PropertyPath("Ii")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtC4Nft.SetBinding(TextBox.TextProperty, bindingData);

        bindingData = new Binding {
            Source = SimParams.Sc5,
            Path = new PropertyPath("Ii")
        };

        bindingData.ValidationRules.Add(new DoubleValidationRule());
        bindingData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        edtC5Nft.SetBinding(TextBox.TextProperty, bindingData);

        // Convergence choices are stored 1-based in Conv and shown 0-based, so Conv 1 selects the
        // first item and Conv 3 the third. A Conv of 0 gives index -1, which leaves the combo with
        // no selection. These combos are not bound, so Conv changes only when btnOK_Click copies
        // the indices back.
        cboUSpeedConv.SelectedIndex = SimParams.Airflow.X.Conv - 1;
        cboVSpeedConv.SelectedIndex = SimParams.Airflow.Y.Conv - 1;
        cboWSpeedConv.SelectedIndex = SimParams.Airflow.Z.Conv - 1;
        cboTempConv.SelectedIndex = SimParams.St.Conv - 1;
        cboC1Conv.SelectedIndex = SimParams.Sc1.Conv - 1;
        cboC2Conv.SelectedIndex = SimParams.Sc2.Conv - 1;
        cboC3Conv.SelectedIndex = SimParams.Sc3.Conv - 1;
        cboC4Conv.SelectedIndex = SimParams.Sc4.Conv - 1;
        cboC5Conv.SelectedIndex = SimParams.Sc5.Conv - 1;

        // The five contaminant combos are linked only after their initial indices are set, so they
        // can load with different values. The first user change to any of them copies that index
        // to the other four.
        cboC1Conv.SelectionChanged += cboC1Conv_SelectionChanged;
        cboC2Conv.SelectionChanged += cboC2Conv_SelectionChanged;
        cboC3Conv.SelectionChanged += cboC3Conv_SelectionChanged;
        cboC4Conv.SelectionChanged += cboC4Conv_SelectionChanged;
        cboC5Conv.SelectionChanged += cboC5Conv_SelectionChanged;

    }

    /// <summary>
    /// Turning contaminants off disables, unchecks and deactivates all five. Unchecking a box that
    /// was checked already runs its own Unchecked handler, which zeroes active. The explicit
    /// zeroing afterwards makes every active flag end at 0 whatever the check states were.
    /// </summary>
    void chbContaminant_Unchecked(object sender, RoutedEventArgs e) {
        chbContaminant1.IsEnabled = false;
        chbContaminant2.IsEnabled = false;
        chbContaminant3.IsEnabled = false;
        chbContaminant4.IsEnabled = false;
        chbContaminant5.IsEnabled = false;

        chbContaminant1.IsChecked = false;
        chbContaminant2.IsChecked = false;
        chbContaminant3.IsChecked = false;
        chbContaminant4.IsChecked = false;
        chbContaminant5.IsChecked = false;

        SimParams.Sc1.active = 0;
        SimParams.Sc2.active = 0;
        SimParams.Sc3.active = 0;
        SimParams.Sc4.active = 0;
        SimParams.Sc5.active = 0;

    }

    /// <summary>
    /// Only unlocks the five boxes, and not in coupled mode. It changes neither check states nor
    /// active flags, so the boxes reappear exactly as they were last left.
    /// </summary>
    void chbContaminant_Checked(object sender, RoutedEventArgs e) {
        if (!CFD0prj.IsCoupled()) {
            chbContaminant1.IsEnabled = true;
            chbContaminant2.IsEnabled = true;
            chbContaminant3.IsEnabled = true;
            chbContaminant4.IsEnabled = true;
            chbContaminant5.IsEnabled = true;
        }
    }

    /// <summary>
    /// Each per-contaminant handler pair stores the box state in the matching ScN.active as 1 or 0.
    /// This is the integer form the load step reads back with active != 0.
    /// </summary>
    void chbContaminant5_Unchecked(object sender, RoutedEventArgs e) {
        SimParams.Sc5.active = 0;
    }

    void chbContaminant5_Checked(object sender, RoutedEventArgs e) {
        SimParams.Sc5.active = 1;
    }

    void chbContaminant4_Unchecked(object sender, RoutedEventArgs e) {
        SimParams.Sc4.active = 0;
    }

    void chbContaminant4_Checked(object sender, RoutedEventArgs e) {
        SimParams.Sc4.active = 1;
    }

    void chbContaminant3_Unchecked(object sender, RoutedEventArgs e) {
        SimParams.Sc3.active = 0;
    }

    void chbContaminant3_Checked(object sender, RoutedEventArgs e) {
        SimParams.Sc3.active = 1;
    }

    void chbContaminant2_Unchecked(object sender, RoutedEventArgs e) {
        SimParams.Sc2.active = 0;
    }

    void chbContaminant2_Checked(object sender, RoutedEventArgs e) {
        SimParams.Sc2.active = 1;
    }

    void chbContaminant1_Unchecked(object sender, RoutedEventArgs e) {
        SimParams.Sc1.active = 0;
    }

    void chbContaminant1_Checked(object sender, RoutedEventArgs e) {
        SimParams.Sc1.active = 1;
    }

    /// <summary>
    /// Copies the index of cboC5Conv to the other four contaminant combos. The chained assignment
    /// runs right to left, so cboC4Conv is set first. Each set raises that combo's own handler,
    /// which assigns the same index around the group again. A Selector raises SelectionChanged only
    /// when the selection actually changes, so the nested calls find nothing new and the cascade
    /// ends. Picking index 2 in cboC5Conv leaves all five at 2.
    /// </summary>
    void cboC5Conv_SelectionChanged(object sender, SelectionChangedEventArgs e) {
        cboC1Conv.SelectedIndex =
            cboC2Conv.SelectedIndex =
                cboC3Conv.SelectedIndex =
                    cboC4Conv.SelectedIndex =
                        cboC5Conv.SelectedIndex;
    }

    /// <summary>
    /// The remaining linkage handlers differ from cboC5Conv_SelectionChanged only in which combo
    /// supplies the shared index.
    /// </summary>
    void cboC4Conv_SelectionChanged(object sender, SelectionChangedEventArgs e) {
        cboC1Conv.SelectedIndex =
            cboC2Conv.SelectedIndex =
                cboC3Conv.SelectedIndex =
                    cboC5Conv.SelectedIndex =
                        cboC4Conv.SelectedIndex;
    }

    void cboC3Conv_SelectionChanged(object sender, SelectionChangedEventArgs e) {
        cboC1Conv.SelectedIndex =
            cboC2Conv.SelectedIndex =
                cboC5Conv.SelectedIndex =
                    cboC4Conv.SelectedIndex =
                        cboC3Conv.SelectedIndex;
    }

    void cboC2Conv_SelectionChanged(object sender, SelectionChangedEventArgs e) {
        cboC1Conv.SelectedIndex =
            cboC5Conv.SelectedIndex =
                cboC3Conv.SelectedIndex =
                    cboC4Conv.SelectedIndex =
                        cboC2Conv.SelectedIndex;
    }

    void cboC1Conv_SelectionChanged(object sender, SelectionChangedEventArgs e) {
        cboC5Conv.SelectedIndex =
            cboC2Conv.SelectedIndex =
                cboC3Conv.SelectedIndex =
                    cboC4Conv.SelectedIndex =
                        cboC1Conv.SelectedIndex;
    }

    /// <summary>
    /// Returns true before the first Loaded event, since no binding exists yet to carry an error.
    /// After that it checks all seven air-property boxes and returns false if any binding has
    /// HasError set, meaning its current text was rejected by its rule.
    /// </summary>
    public bool IsAirPropertyDataValid() {
        bool validData = true;

        if (!loaded) {
            return true;
        }

        // A rejected entry leaves SimParams at its last accepted value, so HasError is the only
        // sign that a box and its source disagree.
        if (edtAPressure.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtConductivity.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtCp.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtDensity.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtPrandtl.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtTrefMax.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtViscosity.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        return validData;
    }

    /// <summary>
    /// Reads the eleven run-control bindings in the same way. It has no loaded test, so it may run
    /// only after the first Loaded event, when every box it reads has a binding; btnOK_Click calls
    /// it from the shown dialog.
    /// </summary>
    public bool IsRunControlDataValid() {
        bool validData = true;

        if (edtPrintingFreq.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtIRef.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtJRef.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtKRef.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtCConv.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtFConv.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtMaxCIter.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtMaxFIter.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtDeltaTime.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtOutputFreq.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtTotalSteps.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        return validData;
    }

    /// <summary>
    /// Same pattern over the nine wind-pressure boxes, with the same early true for a dialog that
    /// has not loaded. Boxes locked in coupled mode are still read.
    /// </summary>
    public bool IsWPPLinkDataValid() {
        bool validData = true;

        if (!loaded) {
            return true;
        }

        if (edtFirstAngle.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtLastAngle.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtLocal.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtLocalExp.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtRef.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtRefExp.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtRefH.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtRefV.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtWindStep.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        return validData;
    }

    /// <summary>
    /// Covers the i and j output ranges and the three monitor indices, nine bindings in all; no k
    /// range box is read here.
    /// </summary>
    public bool IsOutputDataValid() {
        bool validData = true;

        if (!loaded) {
            return true;
        }

        if (edtIFirst.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtILast.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtIStep.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtJFirst.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtJLast.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtJStep.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtIMon.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtJMon.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtKMon.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        return validData;
    }

    /// <summary>
    /// Unlocks the monitor indices for manual entry but leaves Imon, Jmon and Kmon at the values
    /// last computed, so editing starts from the mesh middle.
    /// </summary>
    void chbMonUseMeshMiddle_Unchecked(object sender, RoutedEventArgs e) {
        edtIMon.IsEnabled = true;
        edtJMon.IsEnabled = true;
        edtKMon.IsEnabled = true;
    }

    /// <summary>
    /// Locks the monitor boxes and recomputes the monitor point as half of each mesh dimension,
    /// truncated, with 1 as the floor. For a mesh of 1 by 6 by 9 cells, 1/2 gives 0 and is raised
    /// to 1, 6/2 gives 3 and 9/2 gives 4, so the point becomes (1, 3, 4). The floor keeps each
    /// index at 1 or more on a mesh only one cell thick.
    /// </summary>
    void chbMonUseMeshMiddle_Checked(object sender, RoutedEventArgs e) {
        edtIMon.IsEnabled = false;
        edtJMon.IsEnabled = false;
        edtKMon.IsEnabled = false;

        SimParams.Imon = CFD0prj.RegionMesh.Ncvx / 2;

        if (SimParams.Imon == 0) {
            SimParams.Imon = 1;
        }

        SimParams.Jmon = CFD0prj.RegionMesh.Ncvy / 2;

        if (SimParams.Jmon == 0) {
            SimParams.Jmon = 1;
        }

        SimParams.Kmon = CFD0prj.RegionMesh.Ncvz / 2;

        if (SimParams.Kmon == 0) {
            SimParams.Kmon = 1;
        }
    }

    /// <summary>
    /// Unlocks the reference indices and keeps the values last computed, matching
    /// chbMonUseMeshMiddle_Unchecked.
    /// </summary>
    void chbRefUseMeshMiddle_Unchecked(object sender, RoutedEventArgs e) {
        edtIRef.IsEnabled = true;
        edtJRef.IsEnabled = true;
        edtKRef.IsEnabled = true;
    }

    /// <summary>
    /// Mirror of chbMonUseMeshMiddle_Checked for Ipref, Jpref and Kpref, with the same truncating
    /// division and floor of 1.
    /// </summary>
    void chbRefUseMeshMiddle_Checked(object sender, RoutedEventArgs e) {
        edtIRef.IsEnabled = false;
        edtJRef.IsEnabled = false;
        edtKRef.IsEnabled = false;

        SimParams.Ipref = CFD0prj.RegionMesh.Ncvx / 2;

        if (SimParams.Ipref == 0) {
            SimParams.Ipref = 1;
        }

        SimParams.Jpref = CFD0prj.RegionMesh.Ncvy / 2;

        if (SimParams.Jpref == 0) {
            SimParams.Jpref = 1;
        }

        SimParams.Kpref = CFD0prj.RegionMesh.Ncvz / 2;

        if (SimParams.Kpref == 0) {
            SimParams.Kpref = 1;
        }
    }

    /// <summary>
    /// Reads the 38 iteration-control bindings. These cover false time steps, node values and
    /// under-relaxation for every equation, the temperature initial value and limits, the velocity
    /// limits, the pressure relaxation and the false-time-step change count. Contaminant boxes are
    /// checked even when contaminants are off.
    /// </summary>
    public bool IsIterationControlDataValid() {
        bool validData = true;

        if (!loaded) {
            return true;
        }

        if (edtC1FT.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtC1Nft.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtC1URF.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtC2FT.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtC2Nft.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtC2URF.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtC3FT.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtC3Nft.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtC3URF.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtC4FT.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtC4Nft.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtC4URF.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtC5FT.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtC5Nft.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtC5URF.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtChangeFalseTime.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtPressureURF.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtTempFT.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtTempInit.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtTempMax.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtTempMin.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtTempNft.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtTempURF.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtUSpeedFT.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtUSpeedMax.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtUSpeedMin.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtUSpeedNft.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtUSpeedURF.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtVSpeedFT.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtVSpeedMax.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtVSpeedMin.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtVSpeedNft.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtVSpeedURF.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtWSpeedFT.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtWSpeedMax.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtWSpeedMin.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtWSpeedNft.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        if (edtWSpeedURF.GetBindingExpression(TextBox.TextProperty).HasError) {
            validData = false;
        }

        return validData;
    }

    /// <summary>
    /// The &amp;&amp; chain stops at the first group that fails, so later groups are not evaluated
    /// once one reports an error. Setting DialogResult to true closes a window opened with
    /// ShowDialog, but the Conv copies below still finish before ShowDialog returns to the caller.
    /// </summary>
    void btnOK_Click(object sender, RoutedEventArgs e) {
        if (IsAirPropertyDataValid() &&
            IsIterationControlDataValid() &&
            IsOutputDataValid() &&
            IsRunControlDataValid() &&
            IsWPPLinkDataValid()) {
            DialogResult = true;

            // Each combo index goes back 1-based: index 0 stores 1, index 4 stores 5, and index -1
            // (no selection) stores 0. This is the inverse of the load step.
            SimParams.Airflow.X.Conv = cboUSpeedConv.SelectedIndex + 1;
            SimParams.Airflow.Y.Conv = cboVSpeedConv.SelectedIndex + 1;
            SimParams.Airflow.Z.Conv = cboWSpeedConv.SelectedIndex + 1;
            SimParams.St.Conv = cboTempConv.SelectedIndex + 1;
            SimParams.Sc1.Conv = cboC1Conv.SelectedIndex + 1;
            SimParams.Sc2.Conv = cboC2Conv.SelectedIndex + 1;
            SimParams.Sc3.Conv = cboC3Conv.SelectedIndex + 1;
            SimParams.Sc4.Conv = cboC4Conv.SelectedIndex + 1;
            SimParams.Sc5.Conv = cboC5Conv.SelectedIndex + 1;

        } else {
            // On failure the dialog stays open and Conv is not written. Values the bindings
            // already accepted remain in SimParams.
            MessageBox.Show("There are fields with invalid input.  These fields have a red outline.", MainWindowViewModel.APPNAME,
                MessageBoxButton.OK, MessageBoxImage.Hand);
        }
    }

    /// <summary>
    /// Closes with a false result. Conv values stay untouched, but edits the bindings already
    /// pushed into SimParams while the user typed are not rolled back here.
    /// </summary>
    void btnCancel_Click(object sender, RoutedEventArgs e) {
        DialogResult = false;
    }

    /// <summary>
    /// Only unlocks chbSteadyContaminant; it changes neither Steadyc nor that box's check state.
    /// </summary>
    void chbSteadyAirflow_Checked(object sender, RoutedEventArgs e) {
        chbSteadyContaminant.IsEnabled = true;
    }

    /// <summary>
    /// Reapplies the load-time rule that steady contaminant requires steady airflow: lock the box,
    /// uncheck it and clear Steadyc. Unchecking already sends false through the two-way binding;
    /// the direct assignment sets Steadyc regardless of the binding's state.
    /// </summary>
    void chbSteadyAirflow_Unchecked(object sender, RoutedEventArgs e) {
        chbSteadyContaminant.IsEnabled = false;
        chbSteadyContaminant.IsChecked = false;
        SimParams.Steadyc = false;
    }
}
