/*
 * Reads rows of cell text from an Excel package stream, using row 1 of the first worksheet as a
 * header that maps column names to zero-based positions. ReadAll takes every column and
 * ReadColumns takes named ones; each reads the header, fills columnIndices, then lets ReadRows
 * walk the data rows. After either call, GetColumnIndex turns a name into an index into the
 * returned arrays. Dispose releases the package but not the stream.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Holders
{
internal class ExcelRowReader : System.IDisposable
	{
	private System.IO.Stream stream;
		private OfficeOpenXml.ExcelPackage package;
		private OfficeOpenXml.ExcelWorkbook workbook;
		private bool useRequestedColumns;
		private int firstDataRow;
		/// <summary>
		/// Zero-based worksheet columns to copy, in output order; entry i fills element i of each
		/// row array.
		/// </summary>
		private System.Collections.Generic.List<int> columnIndices = new System.Collections.Generic.List<int>();
		/// <summary>
		/// Maps header text to its zero-based column; when a name repeats, the first column keeps
		/// it.
		/// </summary>
		private System.Collections.Hashtable headerColumns = new System.Collections.Hashtable();
		/// <summary>
		/// Maps a requested name to its position in the caller's list, which is also its index in
		/// each returned array.
		/// </summary>
		private System.Collections.Hashtable requestedColumns = new System.Collections.Hashtable();
		public ExcelRowReader(System.IO.Stream stream)
			{
			this.stream = stream;
			if (this.stream != null)
				{
				this.package = new OfficeOpenXml.ExcelPackage(this.stream);
				if (this.package != null)
					{
					this.workbook = this.package.Workbook;
					}
				}
			}
		private OfficeOpenXml.ExcelWorksheet Worksheet
			{
			get {
				if (this.workbook != null)
					{
					return System.Linq.Enumerable.FirstOrDefault(this.workbook.Worksheets);
					}
				return null;
				}
			}
		private OfficeOpenXml.ExcelCellAddress End
			{
			get {
				OfficeOpenXml.ExcelWorksheet worksheet = this.Worksheet;
				if (worksheet != null && worksheet.Dimension != null)
					{
					return worksheet.Dimension.End;
					}
				return null;
				}
			}
		private void ReadHeader()
			{
			if (this.workbook != null)
				{
				if (this.Worksheet != null)
					{
					if (this.End != null)
						{
						if (this.End.Column >= 1)
							{
							if (this.End.Row >= 1)
								{
								// Header cells come from row 1, columns 1 to End.Column; blank
								// headers get no entry, so their columns cannot be looked up by
								// name.
								int column = 0;
								while (column < this.End.Column)
									{
									string header = System.Convert.ToString(this.Worksheet.Cells[1, column + 1].Value);
										if (!string.IsNullOrEmpty(header))
											{
											if (!this.headerColumns.ContainsKey(header))
												{
												this.headerColumns.Add(header, column);
												}
											}
										column += 1;
										}
									// Zero-based index of the first data row, so data begins at
									// worksheet row 2.
									this.firstDataRow = 1;
									}
								}
							}
						}
					}
				}
		private void MapColumns(System.Collections.Generic.List<string> columnNames)
			{
			for (int index = 0; index < System.Linq.Enumerable.Count<string>(columnNames); index += 1)
				{
				string columnName = System.Linq.Enumerable.ElementAt(columnNames, index);
				if (columnName != null)
					{
					if (this.headerColumns.ContainsKey(columnName))
						{
						// With header A,B,C and columnNames ["B","A"], this adds 1 then 0 to
						// columnIndices and maps B to 0 and A to 1. A repeated name makes
						// Hashtable.Add throw ArgumentException.
						this.columnIndices.Add((int)this.headerColumns[columnName]);
						this.requestedColumns.Add(columnName, index);
						}
					else
						{
						throw new System.ArgumentException();
						}
					}
				else
					{
					throw new System.ArgumentNullException();
					}
				}
			}
		public int GetColumnIndex(string columnName)
			{
			if (columnName != null)
				{
				// Requested names resolve to their list position; otherwise the header position is
				// returned, which matches array indices after ReadAll.
				if (this.useRequestedColumns)
					{
					if (this.requestedColumns.ContainsKey(columnName))
						{
						return (int)this.requestedColumns[columnName];
						}
					else
						{
						throw new System.Collections.Generic.KeyNotFoundException();
						}
					}
				else
					{
					if (this.headerColumns.ContainsKey(columnName))
						{
						return (int)this.headerColumns[columnName];
						}
					else
						{
						throw new System.Collections.Generic.KeyNotFoundException();
						}
					}
				}
			else
				{
				throw new System.ArgumentNullException();
				}
			}
		private System.Collections.Generic.List<string[]> ReadRows()
			{
			System.Collections.Generic.List<string[]> rows = new System.Collections.Generic.List<string[]>();
			if (this.workbook != null)
				{
				int columnCount = System.Linq.Enumerable.Count<int>(this.columnIndices);
				if (this.workbook.Worksheets != null)
					{
					if (this.workbook.Worksheets.Count > 0)
						{
						int sheetIndex = 0;
						while (sheetIndex < this.workbook.Worksheets.Count)
							{
							// Every worksheet is read, each using the column positions taken from
							// the first sheet's header.
							OfficeOpenXml.ExcelWorksheet sheet = System.Linq.Enumerable.ElementAtOrDefault(this.workbook.Worksheets, sheetIndex);
							if (sheet != null)
								{
								if (sheet.Dimension != null)
									{
									if (sheet.Dimension.End != null)
										{
										int rowCount = sheet.Dimension.End.Row;
										int lastColumn = sheet.Dimension.End.Column;
										if (columnCount > 0 && rowCount > 0 && lastColumn > 0)
											{
											// With firstDataRow 1 and End.Row 5, row runs from 1
											// to 4 and reads worksheet rows 2 to 5.
											for (int row = this.firstDataRow; row < rowCount; row += 1)
												{
												string[] values = new string[columnCount];
												bool hasValue = false;
												for (int position = 0; position < columnCount; position += 1)
													{
													int column = System.Linq.Enumerable.ElementAt<int>(this.columnIndices, position);
													// Columns beyond this sheet's used range leave their
													// array slot null rather than empty.
													if (column < lastColumn)
														{
														object value = sheet.Cells[row + 1, column + 1].Value;
														if (value != null)
															{
															values[position] = System.Convert.ToString(value);
															hasValue = true;
															}
														else
															{
															values[position] = "";
															}
														}
													}
												// Rows whose selected cells are all empty or out of
												// range are left out.
												if (hasValue)
													{
													rows.Add(values);
													}
												}
											}
										}
									}
								}
							sheetIndex += 1;
							}
						}
					}
				}
			return rows;
			}
		public System.Collections.Generic.List<string[]> ReadAll()
			{
			this.ReadHeader();
			// Cleared so each call starts from the full range 0 to End.Column-1.
			this.columnIndices.Clear();
			if (this.End != null)
				{
				for (int column = 0; column < this.End.Column; column += 1)
					{
					this.columnIndices.Add(column);
					}
				}
			return this.ReadRows();
			}
		public System.Collections.Generic.List<string[]> ReadColumns(System.Collections.Generic.List<string> columnNames)
			{
			this.useRequestedColumns = true;
			// With no stream, no columns are mapped and ReadRows returns an empty list.
			if (this.stream != null)
				{
				this.ReadHeader();
				this.MapColumns(columnNames);
				}
			return this.ReadRows();
			}
		public void Dispose()
			{
			if (this.package != null)
				{
				this.package.Dispose();
				this.package = null;
				}
			}
		}
}
