using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace FieldListExample
{
    /// <summary>
    /// Entry class for a demo window around one FieldList control.
    /// </summary>
    static class Program
    {

        // Shows a FieldList in a window; OK prints its values, one a line.
        // Usage: FieldListExample.exe FIELDFILE [VALUEFILE]
        [STAThread]
        static int Main(string[] args)
        {
            System.Windows.Forms.Form MainForm;
            System.Windows.Forms.Button btnOK;
            FieldList.FieldList FieldBox;

            // Validate User input
            if (args.Length < 1) {
                Console.Error.WriteLine("Usage: FieldListExample.exe FIELDFILE [VALUEFILE]");
                // A nonzero exit code marks bad usage before any window opens.
                return 1;
            }

            // Create the form, the control filling it, and the OK button below
            MainForm = new Form();
            MainForm.Text = "FieldList Example";
            MainForm.ClientSize = new System.Drawing.Size(300, 200);

            FieldBox = new FieldList.FieldList();
            FieldBox.Dock = DockStyle.Fill;
            MainForm.Controls.Add(FieldBox);

            btnOK = new Button();
            btnOK.Text = "OK";
            btnOK.Dock = DockStyle.Bottom;
            // Added after the Fill box so the button takes its bottom strip first and the box
            // fills what is left.
            MainForm.Controls.Add(btnOK);

            // Load the fields, and the values when given
            try {
                FieldBox.LoadFields(args[0]);
                if (args.Length > 1) {
                    // The values file holds one value a line, and it is read only after LoadFields
                    // has built the boxes it fills.
                    FieldBox.SetValues(new List<string>(File.ReadAllLines(args[1])));
                }
            } catch (Exception ex) {
                Console.Error.WriteLine(ex.Message);
                // Any load failure prints its message and exits 1 without showing the form.
                return 1;
            }

            // Print the values and close on OK
            btnOK.Click += delegate (object sender, EventArgs e)
            {
                // Values are read at click time, so the edits made in the window are what gets
                // printed.
                foreach (string BoxValue in FieldBox.GetValues()) {
                    Console.WriteLine(BoxValue);
                }
                MainForm.Close();
            };

            Application.Run(MainForm);
            return 0;
        }

    }
}
