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
            string FieldFilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            File.WriteAllLines(FieldFilePath, FileLines);
            return FieldFilePath;
        }

        private static Panel RowPanel(FieldList List)
        {
            return List.Controls.OfType<Panel>().Single();
        }

        #endregion

        #region Tests

        [Fact]
        public void LoadFields_SkipsHeaderAndBuildsRows()
        {
            FieldList List = new FieldList();
            List.LoadFields(WriteFieldFile("2", "Skipped@x", "Skipped Too", "First Name", "Color@Red@Blue"));
            Panel panel1 = RowPanel(List);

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
            Assert.Equal(4, panel1.Controls.Count);
        }

        [Fact]
        public void LoadFields_MissingFileThrowsOwnMessage()
        {
            FieldList List = new FieldList();
            Exception Error = Assert.Throws<Exception>(() => List.LoadFields(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt")));
            Assert.Equal("'Field List' File Can not be found!", Error.Message);
        }

        [Fact]
        public void GetValues_ReturnsBoxTextsInFieldOrder()
        {
            FieldList List = new FieldList();
            List.LoadFields(WriteFieldFile("0", "A", "B@x@y", "C"));
            RowPanel(List).Controls["txtA"].Text = "a";
            RowPanel(List).Controls["txtC"].Text = "c";

            Assert.Equal(new List<string> { "a", "x", "c" }, List.GetValues());
        }

        [Fact]
        public void SetValues_FillsBoxesInFieldOrder()
        {
            FieldList List = new FieldList();
            List.LoadFields(WriteFieldFile("0", "A", "B@x@y", "C"));
            List.SetValues(new List<string> { "1", "y", "3" });
            Panel panel1 = RowPanel(List);

            Assert.Equal("1", panel1.Controls["txtA"].Text);
            Assert.Equal(1, ((ComboBox)panel1.Controls["cmbB"]).SelectedIndex);
            Assert.Equal("3", panel1.Controls["txtC"].Text);
        }

        [Fact]
        public void Scrolling_FollowsRowsAndControlHeight()
        {
            FieldList List = new FieldList();
            List.Height = 100;
            List.LoadFields(WriteFieldFile(new[] { "0" }.Concat(Enumerable.Range(1, 10).Select(i => "Field " + i)).ToArray()));
            Panel panel1 = RowPanel(List);
            VScrollBar SCRBar = List.Controls.OfType<VScrollBar>().Single();

            // Rows taller than the control turn the bar on
            Assert.True(SCRBar.Enabled);
            Assert.Equal(panel1.Height - List.Height, SCRBar.Maximum);

            // Scrolling as a user would moves the rows up
            SCRBar.Value = 50;
            typeof(ScrollBar).GetMethod("OnScroll", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(SCRBar, new object[] { new ScrollEventArgs(ScrollEventType.ThumbPosition, 50) });
            Assert.Equal(-50, panel1.Top);

            // A control taller than the rows turns it off and resets the rows
            List.Height = panel1.Height + 10;
            Assert.False(SCRBar.Enabled);
            Assert.Equal(0, panel1.Top);
        }

        #endregion

    }
}
