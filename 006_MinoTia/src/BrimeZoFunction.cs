/*
 * Runs a caller-supplied delegate over a grid's typed row view models, either for one edited cell
 * or for the whole grid. A volatile flag blocks re-entry: while the delegate runs, any further
 * call to either method, including one triggered from inside the delegate, returns without doing
 * anything.
 */
using System.Windows;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml.Serialization;

namespace MinoTia
{
    public class BrimeZoFunction<T> : IBrimeZoFunction where T : BrimeZoRowViewModel
    {
        /// <summary>
        /// The delegate receives the grid, every row, the row that changed, and the column index
        /// and name of the change.
        /// </summary>
        public delegate void UpdateValuesDelegate(BrimeZoGrid excelGrid, IEnumerable<T> allRows, T sourceRow, int columnIndex, string columnName);
        UpdateValuesDelegate UpdateValues;
        private volatile bool isCalculationInProgress = false;


        public BrimeZoFunction(UpdateValuesDelegate updateValues)
        {
            UpdateValues = updateValues;
        }

        public void CalculateIfNeeded(BrimeZoGrid excelGrid, int rowIndex, int colIndex, string colName)
        {
            if (!isCalculationInProgress)
            {
                IEnumerable<T> allRows = excelGrid.GetRowsViewModels<T>();
                if (allRows != null)
                {
                    // An out-of-range rowIndex yields null here, so no calculation runs.
                    T sourceRow = allRows.ElementAtOrDefault(rowIndex);
                    if (sourceRow != null)
                    {
                        isCalculationInProgress = true;
                        UpdateValues(excelGrid, allRows, sourceRow, colIndex, colName);
                        isCalculationInProgress = false;
                    }
                }
            }
        }
        /// <summary>
        /// Passes a null row, column -1 and an empty name, telling the delegate that no single cell
        /// triggered the update.
        /// </summary>
        public void Calculate(BrimeZoGrid excelGrid)
        {
            if (!isCalculationInProgress)
            {
                IEnumerable<T> allRows = excelGrid.GetRowsViewModels<T>();
                if(allRows != null)
                {
                    isCalculationInProgress = true;
                    UpdateValues(excelGrid, allRows, default(T), -1, string.Empty); //calculate all
                    isCalculationInProgress = false;
                }
            }
        }

    }
}
