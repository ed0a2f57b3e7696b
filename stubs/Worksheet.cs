/*
 * Stands in for Excel's worksheet, which cannot run here. It holds the caller's cell values and
 * answers only the late-bound calls that MatchFinder makes: Cells(row, column) gives a one-cell
 * range, Range(cell1, cell2) the block between two cells, Range("C1") a range whose Column is
 * read, and a range's Value the block's values as a 1-based object[rows, columns] with null for
 * an empty cell, or, for a one-cell range, that cell's bare value. InvokeMember finds the
 * indexers by their IndexerName; the two Range indexers cannot share a class with the Cells one,
 * so Cells sits in the base class.
 */
using System;
using System.Runtime.CompilerServices;

namespace Stubs
{
    public class WorksheetCells
    {
        // rows[r][c] is the value of the cell in row r + 1 and column c + 1.
        protected readonly object[][] rows;

        public WorksheetCells(object[][] rows)
        {
            this.rows = rows;
        }

        [IndexerName("Cells")]
        public WorksheetRange this[long row, int column]
        {
            get { return new WorksheetRange(this, row, column, row, column); }
        }

        internal object CellValue(long row, int column)
        {
            if (row < 1 || row > rows.Length || column < 1 || column > rows[row - 1].Length) return null;
            return rows[row - 1][column - 1];
        }
    }

    public class Worksheet : WorksheetCells
    {
        public Worksheet(params object[][] rows)
            : base(rows)
        {
        }

        [IndexerName("Range")]
        public WorksheetRange this[object cell1, object cell2]
        {
            get
            {
                WorksheetRange first = (WorksheetRange)cell1, last = (WorksheetRange)cell2;
                return new WorksheetRange(this, Math.Min(first.Row, last.Row), Math.Min(first.Column, last.Column),
                    Math.Max(first.LastRow, last.LastRow), Math.Max(first.LastColumn, last.LastColumn));
            }
        }

        [IndexerName("Range")]
        public WorksheetRange this[string address]
        {
            get
            {
                // An A1-style address: column letters, then the row number.
                int column = 0, i = 0;
                for (; i < address.Length && char.IsLetter(address[i]); i++)
                {
                    column = column * 26 + char.ToUpperInvariant(address[i]) - 'A' + 1;
                }
                long row = long.Parse(address.Substring(i));
                return new WorksheetRange(this, row, column, row, column);
            }
        }
    }

    public class WorksheetRange
    {
        private readonly WorksheetCells sheet;

        internal WorksheetRange(WorksheetCells sheet, long row, int column, long lastRow, int lastColumn)
        {
            this.sheet = sheet;
            Row = row;
            Column = column;
            LastRow = lastRow;
            LastColumn = lastColumn;
        }

        internal long Row { get; }
        public int Column { get; }
        internal long LastRow { get; }
        internal int LastColumn { get; }

        public object Value
        {
            get
            {
                int rowCount = (int)(LastRow - Row + 1), columnCount = LastColumn - Column + 1;
                if (rowCount == 1 && columnCount == 1) return sheet.CellValue(Row, Column);
                Array values = Array.CreateInstance(typeof(object), new[] { rowCount, columnCount }, new[] { 1, 1 });
                for (int r = 1; r <= rowCount; r++)
                {
                    for (int c = 1; c <= columnCount; c++)
                    {
                        values.SetValue(sheet.CellValue(Row + r - 1, Column + c - 1), r, c);
                    }
                }
                return values;
            }
        }
    }
}
