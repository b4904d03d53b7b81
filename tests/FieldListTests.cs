/*
 * Tests for the FieldList control with xUnit: loading a field file into one panel of labelled
 * TextBoxes and ComboBoxes, reading and writing values in field order, the error for a missing
 * file, and vertical scrolling. Each test builds a fresh control, most write a temporary field
 * file through WriteFieldFile, and boxes are found by name inside the panel that RowPanel returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace FieldList.Tests
{
    public class FieldListTests
    {

        #region Helpers

        // Write a field file: count line, skipped lines, then the fields
        private static string WriteFieldFile(params string[] FileLines)
        {
            // A new Guid per call gives each test its own file name, so tests never read each
            // other's fields.
            string FieldFilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            File.WriteAllLines(FieldFilePath, FileLines);
            return FieldFilePath;
        }

        private static Panel RowPanel(FieldList FieldBox)
        {
            // Single() fails unless the control holds exactly one Panel, so every caller also
            // checks that all rows share one panel.
            return FieldBox.Controls.OfType<Panel>().Single();
        }

        #endregion

        #region Tests

        [Fact]
        public void LoadFields_SkipsHeaderAndBuildsRows()
        {
            FieldList FieldBox = new FieldList();
            // The count line "2" skips the next two lines, so only "First Name" and
            // "Color@Red@Blue" become rows; text after each '@' becomes a ComboBox item.
            FieldBox.LoadFields(WriteFieldFile("2", "Skipped@x", "Skipped Too", "First Name", "Color@Red@Blue"));
            Panel panel1 = RowPanel(FieldBox);

            // TextBox and ComboBox named after the field, spaces as '_'
            TextBox txtBox = (TextBox)panel1.Controls["txtFirst_Name"];
            ComboBox cmbBox = (ComboBox)panel1.Controls["cmbColor"];
            Assert.Equal(new object[] { "Red", "Blue" }, cmbBox.Items.Cast<object>());
            Assert.Equal(0, cmbBox.SelectedIndex);

            // One label a row, beside its box, rows one under the other
            Label[] Labels = panel1.Controls.OfType<Label>().ToArray();
            Assert.Equal(new[] { "First Name", "Color" }, Labels.Select(l => l.Text));
            Assert.Equal(txtBox.Top, Labels[0].Top);
            Assert.Equal(cmbBox.Top, Labels[1].Top);
            Assert.True(cmbBox.Top > txtBox.Top);
            // Two labels plus two boxes: the skipped lines added no controls.
            Assert.Equal(4, panel1.Controls.Count);
        }

        [Fact]
        public void LoadFields_MissingFileThrowsOwnMessage()
        {
            FieldList FieldBox = new FieldList();
            // Assert.Throws matches the exact type, so the control must throw a plain Exception
            // here.
            Exception Error = Assert.Throws<Exception>(() => FieldBox.LoadFields(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt")));
            Assert.Equal("'Field List' File Can not be found!", Error.Message);
        }

        [Fact]
        public void GetValues_ReturnsBoxTextsInFieldOrder()
        {
            FieldList FieldBox = new FieldList();
            FieldBox.LoadFields(WriteFieldFile("0", "A", "B@x@y", "C"));
            RowPanel(FieldBox).Controls["txtA"].Text = "a";
            RowPanel(FieldBox).Controls["txtC"].Text = "c";

            // B was never set, yet yields "x" because its ComboBox starts on its first item.
            Assert.Equal(new List<string> { "a", "x", "c" }, FieldBox.GetValues());
        }

        [Fact]
        public void SetValues_FillsBoxesInFieldOrder()
        {
            FieldList FieldBox = new FieldList();
            FieldBox.LoadFields(WriteFieldFile("0", "A", "B@x@y", "C"));
            FieldBox.SetValues(new List<string> { "1", "y", "3" });
            Panel panel1 = RowPanel(FieldBox);

            Assert.Equal("1", panel1.Controls["txtA"].Text);
            // "y" is item 1 of x and y, so SetValues selects a ComboBox entry by its text.
            Assert.Equal(1, ((ComboBox)panel1.Controls["cmbB"]).SelectedIndex);
            Assert.Equal("3", panel1.Controls["txtC"].Text);
        }

        [Fact]
        public void Scrolling_FollowsRowsAndControlHeight()
        {
            FieldList FieldBox = new FieldList();
            FieldBox.Height = 100;
            // Count line "0", then ten fields, "Field 1" to "Field 10".
            FieldBox.LoadFields(WriteFieldFile(new[] { "0" }.Concat(Enumerable.Range(1, 10).Select(i => "Field " + i)).ToArray()));
            Panel panel1 = RowPanel(FieldBox);
            VScrollBar SCRBar = FieldBox.Controls.OfType<VScrollBar>().Single();

            // Rows taller than the control turn the bar on
            Assert.True(SCRBar.Enabled);
            // Maximum is the overflow, so the last scroll position brings the panel's bottom to
            // the control's bottom.
            Assert.Equal(panel1.Height - FieldBox.Height, SCRBar.Maximum);

            // Scrolling as a user would moves the rows up
            SCRBar.Value = 50;
            // Setting Value does not raise Scroll, so the protected OnScroll is called through
            // reflection as a drag would.
            typeof(ScrollBar).GetMethod("OnScroll", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(SCRBar, new object[] { new ScrollEventArgs(ScrollEventType.ThumbPosition, 50) });
            Assert.Equal(-50, panel1.Top);

            // A control taller than the rows turns it off and resets the rows
            FieldBox.Height = panel1.Height + 10;
            Assert.False(SCRBar.Enabled);
            Assert.Equal(0, panel1.Top);
        }

        #endregion

    }
}
