/*
 * Highlights a table row while the mouse is over it by swapping each cell's style for one from the
 * row's own resources, then gives every cell a borderless style again when the mouse leaves.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace MinoTia
{
    /// <summary>
    /// Interaction logic for syntablerow.xaml
    /// </summary>
    public partial class SynTableRow : TableRow
    {
        public SynTableRow()
        {
            this.InitializeComponent();
        }

        private void TableRow_MouseEnter(object sender, MouseEventArgs e)
        {
            for (int i = 0; i < this.Cells.Count; ++i)
            {
                // A lone cell gets the full border style; otherwise position picks the style, so
                // three cells become StartCell, MidCell, EndCell.
                if (this.Cells.Count == 1)
                {
                    this.Cells[i].Style = (Style)Resources["CellWithBorder"];
                }
                else if (i == 0)
                {
                    this.Cells[i].Style = (Style)Resources["StartCell"];
                }
                else if (i == this.Cells.Count - 1)
                {
                    this.Cells[i].Style = (Style)Resources["EndCell"];
                }
                else
                {
                    this.Cells[i].Style = (Style)Resources["MidCell"];
                }
            }
        }

        private void TableRow_MouseLeave(object sender, MouseEventArgs e)
        {
            // Position does not matter here, so every cell gets the same style back.
            foreach (TableCell cell in this.Cells)
            {
                cell.Style = (Style)Resources["CellWithoutBorder"];
            }
        }
    }
}
