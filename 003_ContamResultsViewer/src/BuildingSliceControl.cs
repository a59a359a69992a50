/*
 * Wraps a BuildingSlice drawing in a 2D container that has a 20-unit header strip. The header
 * holds the slice's name text and four small square buttons: close, level up, level down and pick
 * a level. The constructor builds the header and draws each button's glyph from Line2D children,
 * wiring both the button and its lines to the same click handler. Level actions are forwarded to
 * the BuildingSlice and then reported through LevelChange, while closing only raises CloseSlice
 * and leaves removal to the subscriber. Whenever the slice reports a new size, the container
 * resizes around it and re-anchors the buttons to its right edge.
 */
using System;
using OpenGLViewModel._2D;
using ShapePrimitives;
using System.Collections.Generic;
using System.Windows.Media;
using System.Drawing;
using OpenTK.Graphics;
using ContamBase.nsLevel;


namespace Contam_Results_Viewer
{
    /// <summary>
    /// This is the 2d UI control for viewing building slices.
    /// </summary>
    public class BuildingSliceControl : Container2D
    {
        #region "Delegate Declarations"
        /// <summary>
        /// Handler signature for CloseSlice; the control passes itself as Sender.
        /// </summary>
        public delegate void CloseHandler(OpenGLDrawable Sender);
        /// <summary>
        /// Handler signature for LevelChange, raised with this control as Sender after a level
        /// action, so listeners read the new state from the control rather than from arguments.
        /// </summary>
        public delegate void LevelChangeHandler(OpenGLDrawable Sender);

        #endregion

        #region "Events"
        /// <summary>
        /// Event triggered when the close button has been clicked
        /// </summary>
        public event CloseHandler CloseSlice;

        /// <summary>
        /// Event triggered when the level changes
        /// </summary>
        public event LevelChangeHandler LevelChange;

        #endregion

        #region "Attributes and Properties"

        /// <summary>
        /// Exposes the slice being drawn; the setter keeps the container's draw list in step so the
        /// current slice is drawn as a child.
        /// </summary>
        public BuildingSlice BuildingSlice
        {
            get
            {
                return _buildingSlice;
            }
            set
            {
                // Detaches the previous slice first so a swap does not leave the old one drawn; a
                // null value just removes it. The setter does not touch the SizeChanged
                // subscription, which the constructor attaches to the slice it creates.
                if (_buildingSlice != null)
                {
                    base.IndividualThingsToDraw.Remove(_buildingSlice);
                }
                
                if (value != null)
                {
                    base.IndividualThingsToDraw.Add(value);
                }

                _buildingSlice = value;
            }
        }

        //The close button
        Container2D CloseButton;

        //The level up button
        Container2D LevelUpButton;

        //The level down button
        Container2D LevelDownButton;

        //The goto level button
        Container2D GotoLevelButton;



        //The name of the slice
        public Text2D SliceName;

        //A reference to all the levels
        System.Collections.Generic.IEnumerable<ILevel> Levels;

        /// <summary>
        /// Backing field for BuildingSlice; assign through the property so the draw list is updated
        /// as well.
        /// </summary>
        private BuildingSlice _buildingSlice;

        #endregion

        #region "Methods"

        /// <summary>
        /// This instantiates the building slice control
        /// </summary>
        public BuildingSliceControl(TextPrinter TextPrinter, Font Font, MainWindowViewModel Mwvm, System.Collections.Generic.IEnumerable<ILevel> Levels)
        {
            //Set the drawing function
            this.SetDrawFunction(Container2DDrawFunction.Draw);

            //Set the levels
            this.Levels = Levels;

            //Instantiate
            this.BuildingSlice = new BuildingSlice(Mwvm);

            //Set the position
            BuildingSlice.SetTop(20f);

            //Add the event handler
            BuildingSlice.SizeChanged += new BuildingSlice.SizeChangedDelegate(BuildingSlice_SizeChanged);

            //Set the color
            this.SetColor(Colors.WhiteSmoke);

            //Set the outline color
            this.SetOutlineColor(Colors.Gainsboro);


            //Now the header stuff
            
            //Draw the other sub-components
            SliceName = new Text2D(TextPrinter, Font);
            // The name text sits in the header strip at (5, 3), above the slice, which starts at
            // top 20; callers can replace the placeholder through the public SliceName field.
            SliceName.SetDrawFunction(Text2DDrawFunction.Draw);
            SliceName.Top = 3f;
            SliceName.Left = 5f;
            SliceName.Text = ("SliceName");

            //Add
            this.IndividualThingsToDraw.Add(SliceName);

            //The close button
            CloseButton = new Container2D();
            CloseButton.SetDrawFunction(Container2DDrawFunction.Draw);
            CloseButton.SetWidth(14f);
            CloseButton.SetHeight(14f);
            // Buttons are 14 wide with a 3 gap and are packed from the right edge in slots of 17:
            // close at Width - 17, up at Width - 34, down at Width - 51. These use the Width at
            // construction time, and BuildingSlice_SizeChanged recomputes them once the slice
            // reports its size.
            CloseButton.SetLeft(this.Width - 14f - 3f);
            CloseButton.SetTop(3f);
            CloseButton.SetColor(Colors.DimGray);
            CloseButton.Tooltip = "Close this level view.";
            this.IndividualThingsToDraw.Add(CloseButton);

            //The x part
            Line2D NewLine = new Line2D();
            NewLine.SetDrawFunction(Line2DDrawFunction.Draw);
            NewLine.Tooltip = CloseButton.Tooltip;
            // Two diagonals across the inner 3..11 square of the 14-unit button form the X; the
            // coordinates are relative to the button.
            NewLine.x1 = 3.0;
            NewLine.x2 = (11.0);
            NewLine.y1 = 3.0;
            NewLine.y2 = (11.0);
            NewLine.SetColor(Colors.Black);
            // Each glyph line gets the same click handler as its button, so a click landing on the
            // drawn stroke acts like a click on the button.
            NewLine.Clicked += new OpenGLDrawable.ClickHandler(CloseButton_Clicked);
            CloseButton.IndividualThingsToDraw.Add(NewLine);

            //The x part
            NewLine = new Line2D();
            NewLine.SetDrawFunction(Line2DDrawFunction.Draw);
            NewLine.Tooltip = CloseButton.Tooltip;
            NewLine.x1 = 3.0;
            NewLine.x2 = (11.0);
            NewLine.y1 = 11.0;
            NewLine.y2 = (3.0);
            NewLine.SetColor(Colors.Black);
            NewLine.Clicked += new OpenGLDrawable.ClickHandler(CloseButton_Clicked);
            CloseButton.IndividualThingsToDraw.Add(NewLine);

            //Add the event
            CloseButton.Clicked += new OpenGLDrawable.ClickHandler(CloseButton_Clicked);


            //The level up button
            LevelUpButton = new Container2D();
            LevelUpButton.SetDrawFunction(Container2DDrawFunction.Draw);
            LevelUpButton.SetWidth(14f);
            LevelUpButton.SetHeight(14f);
            LevelUpButton.SetLeft(this.Width - 28f - 6f);
            LevelUpButton.SetTop(3f);
            LevelUpButton.SetColor(Colors.DimGray);
            LevelUpButton.Tooltip = "Go to the level above.";
            this.IndividualThingsToDraw.Add(LevelUpButton);

            //Add the arrow
            NewLine = new Line2D();
            NewLine.SetDrawFunction(Line2DDrawFunction.Draw);
            NewLine.Tooltip = LevelUpButton.Tooltip;
            // The up arrow is a vertical shaft at x = 7 whose two head strokes meet at (7, 3); the
            // down arrow below uses the same shaft with its head meeting at (7, 11).
            NewLine.x1 = 7.0;
            NewLine.x2 = 7.0;
            NewLine.y1 = (3.0);
            NewLine.y2 = 11.0;
            NewLine.SetColor(Colors.Black);
            NewLine.Clicked += new OpenGLDrawable.ClickHandler(LevelUpButton_Clicked);
            LevelUpButton.IndividualThingsToDraw.Add(NewLine);

            //The arrow head
            NewLine = new Line2D();
            NewLine.SetDrawFunction(Line2DDrawFunction.Draw);
            NewLine.Tooltip = LevelUpButton.Tooltip;
            NewLine.x1 = 3.0;
            NewLine.x2 = (7.0);
            NewLine.y1 = 7.0;
            NewLine.y2 = (3.0);
            NewLine.SetColor(Colors.Black);
            NewLine.Clicked += new OpenGLDrawable.ClickHandler(LevelUpButton_Clicked);
            LevelUpButton.IndividualThingsToDraw.Add(NewLine);

            //The arrow head
            NewLine = new Line2D();
            NewLine.SetDrawFunction(Line2DDrawFunction.Draw);
            NewLine.Tooltip = LevelUpButton.Tooltip;
            NewLine.x1 = (7.0);
            NewLine.x2 = 11.0;
            NewLine.y1 = 3.0;
            NewLine.y2 = (7.0);
            NewLine.SetColor(Colors.Black);
            NewLine.Clicked += new OpenGLDrawable.ClickHandler(LevelUpButton_Clicked);
            LevelUpButton.IndividualThingsToDraw.Add(NewLine);

            //Add the event
            LevelUpButton.Clicked += new OpenGLDrawable.ClickHandler(LevelUpButton_Clicked);



            //The level down button
            LevelDownButton = new Container2D();
            LevelDownButton.SetDrawFunction(Container2DDrawFunction.Draw);
            LevelDownButton.SetWidth(14f);
            LevelDownButton.SetHeight(14f);
            LevelDownButton.SetLeft(this.Width - 42f - 9f);
            LevelDownButton.SetTop(3f);
            LevelDownButton.SetColor(Colors.DimGray);
            LevelDownButton.Tooltip = "Go to the level below.";
            this.IndividualThingsToDraw.Add(LevelDownButton);

            //Add the arrow
            NewLine = new Line2D();
            NewLine.SetDrawFunction(Line2DDrawFunction.Draw);
            NewLine.Tooltip = LevelDownButton.Tooltip;
            NewLine.x1 = 7.0;
            NewLine.x2 = 7.0;
            NewLine.y1 = (3.0);
            NewLine.y2 = 11.0;
            NewLine.SetColor(Colors.Black);
            NewLine.Clicked += new OpenGLDrawable.ClickHandler(LevelDownButton_Clicked);
            LevelDownButton.IndividualThingsToDraw.Add(NewLine);

            //The arrow head
            NewLine = new Line2D();
            NewLine.SetDrawFunction(Line2DDrawFunction.Draw);
            NewLine.Tooltip = LevelDownButton.Tooltip;
            NewLine.x1 = 3.0;
            NewLine.x2 = (7.0);
            NewLine.y1 = 7.0;
            NewLine.y2 = (11.0);
            NewLine.SetColor(Colors.Black);
            NewLine.Clicked += new OpenGLDrawable.ClickHandler(LevelDownButton_Clicked);
            LevelDownButton.IndividualThingsToDraw.Add(NewLine);

            //The arrow head
            NewLine = new Line2D();
            NewLine.SetDrawFunction(Line2DDrawFunction.Draw);
            NewLine.Tooltip = LevelDownButton.Tooltip;
            NewLine.x1 = (7.0);
            NewLine.x2 = 11.0;
            NewLine.y1 = 11.0;
            NewLine.y2 = (7.0);
            NewLine.SetColor(Colors.Black);
            NewLine.Clicked += new OpenGLDrawable.ClickHandler(LevelDownButton_Clicked);
            LevelDownButton.IndividualThingsToDraw.Add(NewLine);

            //Add the event
            LevelDownButton.Clicked += new OpenGLDrawable.ClickHandler(LevelDownButton_Clicked);


            //The goto level button
            GotoLevelButton = new Container2D();
            GotoLevelButton.SetDrawFunction(Container2DDrawFunction.Draw);
            GotoLevelButton.SetWidth(14f);
            GotoLevelButton.SetHeight(14f);
            // The pick button starts at the same left as the level-down button;
            // BuildingSlice_SizeChanged moves it one slot further left, to Width - 68.
            GotoLevelButton.SetLeft(this.Width - 42f - 9f);
            GotoLevelButton.SetTop(3f);
            GotoLevelButton.SetColor(Colors.DimGray);
            GotoLevelButton.Tooltip = "Pick a level to view.";
            this.IndividualThingsToDraw.Add(GotoLevelButton);

            //Add the vertical line
            NewLine = new Line2D();
            NewLine.SetDrawFunction(Line2DDrawFunction.Draw);
            NewLine.Tooltip = GotoLevelButton.Tooltip;
            // The glyph is an L shape: a vertical stroke at x = 3 and a horizontal stroke along y
            // = 11.
            NewLine.x1 = 3.0;
            NewLine.x2 = 3.0;
            NewLine.y1 = (3.0);
            NewLine.y2 = 11.0;
            NewLine.SetColor(Colors.Black);
            NewLine.Clicked += new OpenGLDrawable.ClickHandler(GotoLevelButton_Clicked);
            GotoLevelButton.IndividualThingsToDraw.Add(NewLine);

            //Add the horizontal line
            NewLine = new Line2D();
            NewLine.SetDrawFunction(Line2DDrawFunction.Draw);
            NewLine.Tooltip = GotoLevelButton.Tooltip;
            NewLine.x1 = 3.0;
            NewLine.x2 = (11.0);
            NewLine.y1 = 11.0;
            NewLine.y2 = (11.0);
            NewLine.SetColor(Colors.Black);
            NewLine.Clicked += new OpenGLDrawable.ClickHandler(GotoLevelButton_Clicked);
            GotoLevelButton.IndividualThingsToDraw.Add(NewLine);

            //Add the event
            GotoLevelButton.Clicked += new OpenGLDrawable.ClickHandler(GotoLevelButton_Clicked);

        }

        //Event handler for the goto level button
        private void GotoLevelButton_Clicked(OpenGLDrawable Sender)
        {
            //Get the level
            ILevel PickedLevel = PickLevelWrapper.PickALevel(Levels);

            // A null result from the picker means nothing was chosen, so the slice is left as is
            // and no LevelChange is raised.
            if (PickedLevel != null)
            {
                //Show it
                this.BuildingSlice.SetLevel(PickedLevel);

                //Trigger the event
                if (LevelChange != null)
                {
                    LevelChange.Invoke(this);
                }
            }
        }

        /// <summary>
        /// This will manually set the level that has been selected
        /// </summary>
        public void SetLevel(ILevel Level)
        {
            
            // Follows the same path as the pick button without the picker: null is ignored
            // silently; otherwise the slice is switched and listeners are told.
            if (Level != null)
            {
                this.BuildingSlice.SetLevel(Level);


                //Trigger the event
                if (LevelChange != null)
                {
                    LevelChange.Invoke(this);
                }
            }
        }
        
        //LEVEL DOWN
        private void LevelDownButton_Clicked(OpenGLDrawable Sender)
        {
            // Button clicks and outside callers share LevelDown, so both raise LevelChange the
            // same way.
            LevelDown();
        }

        //This goes down a level
        public void LevelDown()
        {
            // LevelChange is raised after every call here; this method does not inspect whether
            // BuildingSlice changed level.
            this.BuildingSlice.LevelDown();

            //Trigger the event
            if (LevelChange != null)
            {
                LevelChange.Invoke(this);

            }
        }

        //LEVEL UP
        private void LevelUpButton_Clicked(OpenGLDrawable Sender)
        {
            LevelUp();
        }

        /// <summary>
        /// This goes up a level
        /// </summary>
        public void LevelUp()
        {
            // Mirrors LevelDown: it delegates to the slice, then raises LevelChange
            // unconditionally.
            this.BuildingSlice.LevelUp();

            //Trigger the event
            if (LevelChange != null)
            {
                LevelChange.Invoke(this);

            }
        }

        //CLOSE
        private void CloseButton_Clicked(OpenGLDrawable Sender)
        {
            CloseLevel();
        }
        
        //Close
        public void CloseLevel()
        {
            //Trigger the event
            if (CloseSlice != null)
            {
                // Closing only notifies subscribers; this control does not remove itself or its
                // slice, so a listener must take it out of whatever draws it.
                CloseSlice.Invoke(this);
            }
        }


        //The building slice changes its size, update this container
        private void BuildingSlice_SizeChanged()
        {
            // The container matches the slice width and adds 20 for the header, matching the
            // slice's top offset of 20; a 300 x 200 slice gives a 300 x 220 control.
            this.SetWidth(BuildingSlice.Width);
            this.SetHeight(BuildingSlice.Height + 20f);

            //Update the buttons
            CloseButton.SetLeft(this.Width - 14f - 3f);
            // Right-anchored slots of 17 (a 14-unit button plus a 3 gap): with Width 300, the
            // close, up, down and pick buttons land at 283, 266, 249 and 232.
            LevelUpButton.SetLeft(this.Width - 28f - 6f);
            LevelDownButton.SetLeft(this.Width - 42f - 9f);
            GotoLevelButton.SetLeft(this.Width - 42f - 9f - 17f);
            
        }

        /// <summary>
        /// This hides the level buttons
        /// </summary>
        public void HideLevelButtons()
        {
            // Only the draw list entries are removed: the close button and name remain, the
            // buttons keep their click subscriptions, and nothing in this class adds them back.
            // SizeChanged still repositions the removed buttons.
            this.IndividualThingsToDraw.Remove(LevelDownButton);
            this.IndividualThingsToDraw.Remove(LevelUpButton);
            this.IndividualThingsToDraw.Remove(GotoLevelButton);
        }

        #endregion


    }
}
