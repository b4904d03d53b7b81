/*
 * Builds a scrollable form of labelled input rows from a text file, then reads or writes their
 * values as a list. LoadFields clears the inner panel and skips a header block of lines, whose
 * count is the file's first line. It then adds one label plus either a combo box or a text box for
 * each remaining line, stacking the rows downward and growing the panel to fit. ScrollSet enables
 * the side scroll bar when the panel is taller than the control, and scrolling shifts the panel up
 * by the bar's value. GetValues and SetValues walk the panel's inputs in the order they were
 * added, which is the file's line order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace FieldList
{
    public class FieldList : System.Windows.Forms.UserControl
    {

        #region Class Variables

        /// <summary>
        /// Holds every generated label and input; LoadFields sets its Height, and its Top is moved
        /// to scroll.
        /// </summary>
        System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Sits at the left edge; its Value is the number of pixels the panel is shifted up.
        /// </summary>
        System.Windows.Forms.VScrollBar SCRBar;

        // Required designer variable.
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Rows are spaced 22 pixels apart, so each 20-pixel control leaves a 2-pixel gap below it.
        /// </summary>
        private const int BoxHeight = 20; // pixel standard size of controls height

        #endregion

        public FieldList() : base()
        {

            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        #region Public Functions

        public void LoadFields(string FieldFilePath)
        {
            string TempString;
            string LabelName, LabelNameVariable;
            string[] FieldDataArray;
            int TopValue, LoopCounter, FieldCount;

            // Validate User input
            if (! System.IO.File.Exists(FieldFilePath)) {
                // Thrown before the panel is cleared, so a bad path leaves the fields of an
                // earlier load in place.
                throw new System.Exception("\'Field List\' File Can not be found!");
            } 

            TopValue = 0;
            LoopCounter = 0;

            // Remove the Fields of an earlier Load
            panel1.Controls.Clear();

            // Full length size of Panel Box on First Load
            panel1.Width = this.Width - 10 - SCRBar.Width;

            // Open File of Control Types
            using System.IO.StreamReader FieldFile = new System.IO.StreamReader(FieldFilePath);
            // The first line must parse as an integer, else Convert throws; that many following
            // lines are skipped before rows begin.
            FieldCount = System.Convert.ToInt32(FieldFile.ReadLine());

            // Skip Finished Tables
            for (LoopCounter = 0; LoopCounter < FieldCount; LoopCounter++) {
                TempString = FieldFile.ReadLine();
            }

            // Loop Until End of File
            while (!FieldFile.EndOfStream)
            {
                TempString = FieldFile.ReadLine();

                // Split Table String
                FieldDataArray = TempString.Split('@');
                // Each line reads "Label@item@item"; with no '@' it becomes a text box, and with
                // any '@' it becomes a combo box whose items are the later parts.
                LabelName = FieldDataArray[0];
                // The underscored form is used only in the control's Name after "cmb" or "txt";
                // the label shows the original text.
                LabelNameVariable = LabelName.Replace(' ', '_');

                // The first row goes at y=1 and each later row 22 pixels lower (1, 23, 45, ...);
                // the panel ends up 32 pixels taller than the last row's top.
                if (TopValue > 0)
                {
                    TopValue += 22;

                }
                else
                {
                    TopValue = 1;
                }


                // Checking if the table is a ComboBox
                if (FieldDataArray.Count() > 1)
                {
                    // create the combobox
                    System.Windows.Forms.ComboBox cmbBoxArray = new ComboBox();

                    // Initialize and place combobox
                    cmbBoxArray.Width = panel1.Width / 3 * 2 - 5;
                    cmbBoxArray.Height = BoxHeight;
                    // The input column starts one third across plus 5; for example, a panel width
                    // of 300 gives Left 105 and Width 195, next to a label 105 wide.
                    cmbBoxArray.Left = (panel1.Width / 3) + 5;
                    cmbBoxArray.Top = TopValue;

                    // Add the Items
                    for (LoopCounter = 0; LoopCounter < FieldDataArray.GetUpperBound(0); LoopCounter++)
                    {
                        // GetUpperBound(0) is the last index, so parts 1 through the end are
                        // copied; "Size@S@M@L" gives the items S, M and L.
                        cmbBoxArray.Items.Add(FieldDataArray[LoopCounter + 1]);
                    }

                    // Set Name and add to the Panel Control
                    cmbBoxArray.Name = "cmb" + LabelNameVariable;
                    panel1.Controls.Add(cmbBoxArray);
                    // Done after the items are added, so the first item shows by default; the
                    // split gave two or more parts, so at least one item exists.
                    cmbBoxArray.SelectedIndex = 0;

                }
                else
                {
                    // create a TextBox
                    System.Windows.Forms.TextBox txtBoxArray = new TextBox();

                    // Initialize and place TextBox
                    txtBoxArray.Width = panel1.Width / 3 * 2 - 5;
                    txtBoxArray.Height = BoxHeight;
                    txtBoxArray.Left = panel1.Width / 3 + 5;
                    txtBoxArray.Top = TopValue;

                    // Name and Add to Panel Control
                    txtBoxArray.Name = "txt" + LabelNameVariable;
                    panel1.Controls.Add(txtBoxArray);

                }

                // Create the Label
                CreateLabel(TopValue, LabelName);

                // Set Maximum height of Panel
                panel1.Height = TopValue + 32;

            }

            // Set Scrolling Availability
            ScrollSet();

            // Close FileStream
            FieldFile.Dispose();
        }

        #endregion

        #region Class Functions

        /// <summary>
        /// The label fills the left third plus 5 pixels and is right-aligned, so its text sits
        /// against the input that shares its Top.
        /// </summary>
        private void CreateLabel(int TopValue, string LabelName)
        {
            // Create a label
            System.Windows.Forms.Label LabelBoxArray  = new Label();

            // Size the label and set position
            LabelBoxArray.Width = (panel1.Width / 3) + 5;
            LabelBoxArray.Height = BoxHeight;
            LabelBoxArray.Left = 0;
            LabelBoxArray.Top = TopValue;

            // Add to Panel Control
            panel1.Controls.Add(LabelBoxArray);

            LabelBoxArray.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            // Set the name
            LabelBoxArray.Text = LabelName;
        }

        private void SCRBar_Scroll(System.Object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            // A negative Top moves the panel upward by the scroll amount, revealing the lower
            // rows.
            panel1.Top = -SCRBar.Value;
        }

        #endregion

        #region Event Procedures

        /// <summary>
        /// Resizing changes how much of the panel fits, so the scroll range is recomputed and the
        /// panel returns to the top.
        /// </summary>
        private void FieldList_SizeChanged(object sender, System.EventArgs e)
        {
            // Update Scrolling
            ScrollSet();
        }


        private void ScrollSet()
        {
            // Set Scrolling Value
            if (panel1.Height > this.Height)
            {
                SCRBar.Enabled = true;
                // Maximum is the overflow in pixels; a panel 300 high in a control 228 high gives
                // 72.
                SCRBar.Maximum = panel1.Height - this.Height;

            }
            else
            {
                // No scrolling necessary
                SCRBar.Enabled = false;
            }

            // Reset Scroll Position
            panel1.Top = 0;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns the Text of each TextBox and ComboBox in panel order, skipping labels, so entry
        /// i belongs to the i-th field line of the file.
        /// </summary>
        public List<String> GetValues()
        {

            List<String> BoxValues = new List<string>();
            foreach (Control c in panel1.Controls)
            {
                if (c is TextBox || c is ComboBox)
                {
                    BoxValues.Add(c.Text);
                }
            }

            return BoxValues;
        }

        /// <summary>
        /// Assigns entries in the same order that GetValues returns them; the list needs at least
        /// one entry per input or the indexing throws, and extra entries are ignored.
        /// </summary>
        public void SetValues(List<String> BoxValues)
        {
            int ArrayPointer = 0;

            foreach (Control c in panel1.Controls)
            {
                if (c is TextBox || c is ComboBox)
                {
                    c.Text = BoxValues[ArrayPointer];
                    ArrayPointer++;
                }
            }
        }

        #endregion

        // Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
            // Designer components are released only on explicit disposal; the panel and scroll bar
            // are child controls, which the base call handles.
            if( disposing )
				if (components != null) 
				{
					components.Dispose();
				}
			base.Dispose( disposing );
		}

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.SCRBar = new System.Windows.Forms.VScrollBar();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left));
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Location = new System.Drawing.Point(27, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(166, 225);
            this.panel1.TabIndex = 0;
            // 
            // SCRBar
            // 
            this.SCRBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.SCRBar.Enabled = false;
            this.SCRBar.Location = new System.Drawing.Point(0, 0);
            this.SCRBar.Name = "SCRBar";
            this.SCRBar.Size = new System.Drawing.Size(24, 225);
            this.SCRBar.TabIndex = 1;
            this.SCRBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.SCRBar_Scroll);
            // 
            // FieldList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.SCRBar);
            this.Controls.Add(this.panel1);
            this.Name = "FieldList";
            this.Size = new System.Drawing.Size(193, 228);
            this.SizeChanged += new System.EventHandler(this.FieldList_SizeChanged);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
