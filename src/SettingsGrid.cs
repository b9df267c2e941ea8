/*
 * Shows a list of named settings in an editable grid, one row per descriptor, with as many value
 * columns as the widest descriptor needs. Build must run first: it stores the descriptor array,
 * fills the backing DataTable with defaults and swaps in check box or combo cells by descriptor
 * type. The tag-based getters and setters read and write that table by row, and option-bit rows
 * that share a Tag act as one bit mask. ToText and FromText turn the values into "Name=v1,v2"
 * lines and back. CellFormatting applies each row's Format string to float and double values.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace LorriLix
{
    public class SettingsGrid : DataGridView
    {
        // custom descendant of dataGridView, with descriptors for cells
        public abstract class RowDesc { // descriptor for rows
            public string Head; // name of the row = name of the variable
            public int nCells; // 1 for int, 2 for vec2, etc. 
            /// <summary>
            /// RowByTag returns only the first row with a given Tag, so only option-bit rows can
            /// usefully share one.
            /// </summary>
            public int Tag; // tag of the set of variables (rows), where each row is 1 bit of this variable
            public string Format; // null (numeric what ToString() gives), "x" for hex, "B8"/"B16" for binary, etc
            /// <summary>
            /// Build copies this value into every used cell of the row, so its type should match
            /// the cell's ValueType.
            /// </summary>
            public object Default;
            public RowDesc(string aHead, int anCells, int aTag, string aFormat, object aDefault) { 
                Head = aHead; nCells = anCells; Tag = aTag; Format = aFormat; Default= aDefault;
            }
        }

        // below all RowDesc's
        public class RowDescOptionBit:RowDesc {
            /// <summary>
            /// The bits this row stands for: ValueByTag ORs in the masks of checked rows, and
            /// SetValueByTag checks the row when the given value has any of these bits set.
            /// </summary>
            public uint Mask;
            public RowDescOptionBit(string aHead, int anCells, int aTag, uint aMask, bool aDefault) : base(aHead, anCells,aTag,null,aDefault) { Mask = aMask; }
            /// <summary>
            /// Single-cell form, the usual one for a bit flag.
            /// </summary>
            public RowDescOptionBit(string aHead, int aTag, uint aMask, bool aDefault) : base(aHead,1,aTag,null,aDefault) { Mask = aMask; }
        }
        public class RowDescFlag : RowDesc
        {
            public RowDescFlag(string aHead, int anCells, int aTag, bool Default) : base(aHead, anCells, aTag, null, Default) { }
        }
        public class RowDescList : RowDesc {
            /// <summary>
            /// Used as the combo cell's data source; IntValueByTag returns the index of the chosen
            /// string in this array.
            /// </summary>
            public string[] List;
            public int[] Vals;
            public RowDescList(string aHead, int anCells, int aTag, string[] aList, int[] aVals, object Default) : base(aHead, anCells, aTag, null, Default) { List = aList; Vals = aVals; }
        }
        public class RowDescInt : RowDesc
        {
            public RowDescInt(string aHead, int anCells, int aTag, int aDefault) : base(aHead, anCells, aTag, null, aDefault){ }
        }
        public class RowDescFloat : RowDesc
        {
            public RowDescFloat(string aHead, int anCells, int aTag, string aFormat, float aDefault) : base(aHead, anCells, aTag, aFormat, aDefault) { } 
        }
        public class RowDescDouble : RowDesc
        {
            public RowDescDouble(string aHead, int anCells, int aTag, string aFormat, double aDefault) : base(aHead, anCells, aTag, aFormat, aDefault) { }
        }
        /// <summary>
        /// Null until Build runs; row r of Table and of the grid belongs to Desc[r], so every other
        /// method needs Build first.
        /// </summary>
        RowDesc[] Desc;
        /// <summary>
        /// Column 0 holds the row name and columns 1 to n the values, typed object so each row can
        /// hold its own type.
        /// </summary>
        protected DataTable Table = new DataTable();
        
        public SettingsGrid()
        {
            InitializeComponent();
            // A cell starts editing as soon as it is selected, so typing needs no extra click.
            EditMode = DataGridViewEditMode.EditOnEnter;
        }

        /// <summary>
        /// While an editing control has focus, Enter commits the edit and is consumed, so the
        /// current cell stays put instead of moving down a row.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            Keys key = (keyData & Keys.KeyCode);
            if (key == Keys.Enter)
            {
                CommitEdit(DataGridViewDataErrorContexts.Commit | DataGridViewDataErrorContexts.CurrentCellChange | DataGridViewDataErrorContexts.Formatting);
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }
        /// <summary>
        /// The same Enter handling for keys that reach the grid itself rather than the editing
        /// control.
        /// </summary>
        protected override bool  ProcessDataGridViewKey(KeyEventArgs e)
        {
 	        if (e.KeyCode == Keys.Enter) { 
                CommitEdit(DataGridViewDataErrorContexts.Commit);
                return true;
            }
            return base.ProcessDataGridViewKey(e);
        }

         /// <summary>
         /// Check box and combo changes are committed at once, so the table holds the new value
         /// without the user leaving the cell.
         /// </summary>
         protected override void OnCurrentCellDirtyStateChanged(EventArgs e)
        {
            if (CurrentCell.GetType() == typeof(DataGridViewCheckBoxCell))
 	            CommitEdit(DataGridViewDataErrorContexts.Commit);
            if (CurrentCell.GetType() == typeof(DataGridViewComboBoxCell))
 	            CommitEdit(DataGridViewDataErrorContexts.Commit);
            base.OnCurrentCellDirtyStateChanged(e);
        }
        public void Build(RowDesc[] aDesc)
        {
            // Unbinds the grid while the table's rows and columns are rebuilt.
            DataSource = null;
            Table.Clear();
            Table.Columns.Clear();
            Desc = aDesc;
            // The widest row sets the value column count, at least 1; an int row (1) and a vec3
            // float row (3) give Name, Value0, Value1 and Value2.
            int nMaxCells = 1;
            foreach (var rd in Desc)
                if (rd.nCells > nMaxCells) nMaxCells = rd.nCells;
            Table.Columns.Add("Name", typeof(string));
            for (int i = 0; i < nMaxCells; i++)
                Table.Columns.Add("Value" + i, typeof(object));
            DataSource = Table;
            Columns[0].ReadOnly = true;
            for (int r = 0; r < Desc.Length; r++)
            {
                Table.Rows.Add(new object[] { Desc[r].Head });
                // Cells past the row's own nCells stay null, for example the last two cells of the
                // int row above.
                for (int c = 0; c < nMaxCells; c++) Table.Rows[r][c + 1] = ( c< Desc[r].nCells) ? Desc[r].Default : null;
            }
            DataSource = Table;
            Columns[0].ReadOnly = true;
            Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
            for (int c = 0; c < nMaxCells; c++)
                Columns[c + 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            // The bound grid makes plain text cells, so each used cell is replaced or retyped to
            // suit its descriptor.
            for (int r = 0; r < Desc.Length; r++)
            {
                for (int c = 0; c < nMaxCells; c++)
                {
                    if (c < Desc[r].nCells)
                    {
                        Type rdt = Desc[r].GetType();
                        if (rdt == typeof(RowDescOptionBit)|| rdt == typeof(RowDescFlag))
                        {
                            this[c + 1, r] = new DataGridViewCheckBoxCell();
                            this[c + 1, r].ValueType = typeof(bool);
                        }
                        else if (rdt == typeof(RowDescList))
                        {
                            var cbx = new DataGridViewComboBoxCell();
                            // The displayed value must be one of these strings, so a list row's
                            // Default should be one of them.
                            cbx.DataSource = ((RowDescList)Desc[r]).List;
                            this[c + 1, r] = cbx;
                        }
                        else if (rdt == typeof(RowDescInt))
                        {
                            // Integer, float and double rows keep the default text cell and only
                            // get a ValueType, which is used for parsing input.
                            this[c + 1, r].ValueType = typeof(int);
                        }
                        else if (rdt == typeof(RowDescFloat))
                        {
                            this[c + 1, r].ValueType = typeof(float);
                        }
                        else if (rdt == typeof(RowDescDouble))
                        {
                            this[c + 1, r].ValueType = typeof(double);
                        }
                    } else
                    {
                        // Padding cells beyond nCells cannot be edited.
                        this[c + 1, r].ReadOnly = true;
                    }
                }
            }
        }
        public int TagByRow(int Row) { return Desc[Row].Tag; }
        /// <summary>
        /// Returns -1 when no row has the Tag.
        /// </summary>
        public int RowByTag(int Tag) { return Array.FindIndex(Desc, (RowDesc rd) => { return rd.Tag == Tag; }); }
        /// <summary>
        /// Ind is the zero-based value column; an unknown Tag gives null. For option bits the
        /// result is a uint: checked rows with masks 1 and 4 give 5.
        /// </summary>
        public object ValueByTag(int Tag, int Ind) { // value by cell col (starts from 0)
            int Row;
            Row = RowByTag(Tag);
            if (Row < 0) return null;
            Type t = Desc[Row].GetType();
            object v = Table.Rows[Row][Ind + 1];
            if (t == typeof(RowDescOptionBit)) {
                uint BMask = 0; // find all RowDescOptionBit with the same Tag. Use BMask if corresponding col is true
                for (int r = 0; r < Desc.Length; r++)
                    if ((Desc[r].Tag == Tag) && (bool)(Table.Rows[r][Ind + 1]))
                        BMask |= ((RowDescOptionBit)Desc[r]).Mask;
                return BMask;
            }
            else return v; // for integer, floats as float or int32
        }
        public object ValueByTag(int Tag) { // for ValueByTag with only one cell 
            return ValueByTag(Tag, 0);
        }
        /// <summary>
        /// Reads only the first value column. Gives -1 for an unknown Tag, for types it does not
        /// handle (such as double) and for a list value not found in List.
        /// </summary>
        public int IntValueByTag(int Tag)
        {
            int Row;
            Row = RowByTag(Tag);
            if (Row < 0) return -1;
            Type t = Desc[Row].GetType();
            object v = Table.Rows[Row][1];
            if (t == typeof(RowDescFloat))
            {
                // The float is truncated toward zero, so 2.7 becomes 2.
                return (int)(float)v;
            }
            else if(t == typeof(RowDescInt))
            {
                return (int)v;  
            } else if (t == typeof(RowDescList))
            {
                return Array.IndexOf<string>(((RowDescList)Desc[Row]).List, (string)v);
            } else if (t == typeof(RowDescFlag)) { 
                return (bool)v ? 1 : 0;
            } else if (t == typeof(RowDescOptionBit))  {
                uint BMask = 0; // find all RowDescOptionBit with the same Tag. Use BMask if the first col is true
                for (int r = 0; r < Desc.Length; r++)
                    if ((Desc[r].Tag == Tag) && (bool)(Table.Rows[r][1]))
                        BMask |= ((RowDescOptionBit)Desc[r]).Mask;
                // The uint mask is reinterpreted as int, so a set top bit gives a negative number.
                return (int)BMask;
            }
            else return -1;
        }
        /// <summary>
        /// For option bits, Val must be a boxed uint; with masks 1, 2 and 4 and Val 5, the rows
        /// become checked, unchecked and checked. Any other value is stored as given.
        /// </summary>
        public void SetValueByTag(int Tag, int Ind, object Val) {
            int Row;
            Row = RowByTag(Tag);
            if (Row < 0) return;
            if (Desc[Row].GetType() == typeof(RowDescOptionBit))
            {
                for (int r = 0; r < Desc.Length; r++)
                    if (Desc[r].Tag == Tag)
                        Table.Rows[r][Ind+1] = ((uint)Val & ((RowDescOptionBit)Desc[r]).Mask) != 0; 
            }
            else {
                Table.Rows[Row][Ind + 1] = Val;
            }
        }
        public void SetValueByTag(int Tag, object Val)
        { // for SetValueByTag with only one cell 
            SetValueByTag(Tag, 0, Val);
        }
        /// <summary>
        /// Each row becomes one line of its Head without spaces, "=", and its used values joined by
        /// commas; a vec2 row "Grid Size" holding 4 and 4 gives "GridSize=4,4". Values use plain
        /// ToString, not the row's Format.
        /// </summary>
        public string ToText() {
            string s = "";
            for(int r=0;r<Desc.Length;r++)
            {
                string ss = Desc[r].Head;
                s += ss.Replace(" ", "")+"=";
                s += Table.Rows[r][1].ToString();
                for(int c=1;c<Desc[r].nCells;c++)
                    s += "," + Table.Rows[r][c+1].ToString();
                s += "\r\n";
            }
            return s;
        }
        /// <summary>
        /// Applies only lines whose name, spaces removed, matches a row and whose value count
        /// equals that row's nCells; other lines, including blank ones, are skipped.
        /// </summary>
        public void FromText(string s) {
            string[] sHead = new string[Desc.Length];
            for (int r = 0; r < Desc.Length; r++)
                sHead[r] = Desc[r].Head.Replace(" ", "");
            string[] sLines; string[] sl; string[] si;
            // Lines are split on '\r' and '\n', so the "\r\n" that ToText writes stays off the values.
            sLines = s.Split('\r', '\n');
            foreach (string sLine in sLines)
            {
                // A line with no "=", or with more than one, does not give two parts and is
                // ignored.
                sl = sLine.Split('=');
                if (sl.Length == 2)
                {
                    int r = Array.IndexOf(sHead, sl[0].Trim());
                    si = sl[1].Split(',');
                    if (r >= 0 && si.Length == Desc[r].nCells)
                    {
                        for (int c = 0; c < Desc[r].nCells; c++)
                            Table.Rows[r][c + 1] = Convert.ChangeType(si[c], this[c + 1, r].ValueType);
                    }
                }
            }
        }

        private void SettingsGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            int Row = e.RowIndex;
            int Col = e.ColumnIndex;
            // Header cells (row -1), the new row's placeholder and, while Build rebinds, rows
            // past a shorter Desc have no row in Desc.
            if (Desc != null && Row >= 0 && Row < Desc.Length)
            {
                // Only rows with a Format are changed, and column 0 (the name) is left alone.
                if ((Desc[Row].Format != null) && (Col > 0))
                {
                    var v = Table.Rows[Row][Col];
                    if (v.GetType() == typeof(float))
                    {
                        float f = (float)v;
                        // NaN shows as "???"; other values use the row's Format, and types other
                        // than float and double keep the default display.
                        e.Value = float.IsNaN(f) ? "???" : f.ToString(Desc[Row].Format);
                    }
                    else if (v.GetType() == typeof(double))
                    {
                        double d = (double)v;
                        e.Value = double.IsNaN(d) ? "???" : d.ToString(Desc[Row].Format);
                    }
                }
            }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit Dispose, not from finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // SettingsGrid
            // 
            this.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.SettingsGrid_CellFormatting);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
