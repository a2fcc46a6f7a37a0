/*
 * Holds an immutable column and row index pair that compares by value. Two positions with the same
 * indices are equal and hash alike, so they can serve as dictionary or set keys.
 */
namespace MinoTia
{
    public class BrimeZoCellPosition
    {
        private readonly int colIndex;
        private readonly int rowIndex;

        public BrimeZoCellPosition(int colIndex, int rowIndex)
        {
            this.colIndex = colIndex;
            this.rowIndex = rowIndex;
        }

        public int ColIndex { get { return colIndex; } }
        public int RowIndex { get { return rowIndex; } }

        public override bool Equals(object obj)
        {
            bool result = false;
            if (this == obj)
            {
                result = true;
            }
            else
            {
                var newObj = obj as BrimeZoCellPosition;
                if (newObj != null)
                {
                    result = (newObj.ColIndex == this.ColIndex) && (newObj.RowIndex == this.RowIndex);
                }
            }

            return result;
        }
        public override int GetHashCode()
        {
            // Example: column 2, row 3 hashes to 2 + 37 * 3 = 113, while column 3, row 2 gives 3 +
            // 74 = 77, so transposed cells usually hash apart.
            return this.ColIndex.GetHashCode() + 37 * this.RowIndex.GetHashCode();
        }
    }
}
