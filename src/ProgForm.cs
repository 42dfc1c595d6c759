/*
 * Shows a dialog for viewing and editing a device's 16-bit EEPROM registers in four tables of 16
 * rows, each row holding an address label, an editable hex value box and a description label. The
 * grid is built on Load. A read goes through the calling FrmMain into a shared 64-entry array and
 * is shown as "0xHHLL" text. Write All parses the visible boxes back into that array and sends it
 * in one call, while the DLLR button writes only registers 55 and 56. Every handler finds its
 * boxes by position in each table's Controls collection, so the order in which Load adds controls
 * ties the code together.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

namespace GenericHid
{
	public class ProgForm : Form
	{
        
        /// <summary>
        /// One entry per register, indexed like the address labels. btnRead_Click fills it through
        /// DLxR_Read, and btnWriteAll_Click overwrites it from the boxes before DLxR_Write. It is
        /// created anew on each Load, so an earlier read is dropped.
        /// </summary>
        private FrmMain.tReg[]   ReadEEPROM;

        /// <summary>
        /// Each table has three columns (address, value, description) and 16 rows; table n shows
        /// registers 16*(n-1) through 16*(n-1)+15.
        /// </summary>
        private TableLayoutPanel tlpEEPROM1;
        private TableLayoutPanel tlpEEPROM2;
        private TableLayoutPanel tlpEEPROM3;
        private TableLayoutPanel tlpEEPROM4;

        
		private Button btnRead;
        private Button btnWriteAll;
        private Button btnProgDLLR;
        private Button btnClose;
        private Label lblStatus;

        private FrmMain _MainForm = null; // kald-form dataoverførsel

		private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Keeps the calling form for every device read and write; the register grid itself is
        /// built later, in ProgForm_Load.
        /// </summary>
        internal ProgForm(FrmMain inform)
        {
            this._MainForm = inform; // kald-form

            InitializeComponent();
        }

		private void ProgForm_Load(object sender, EventArgs e)
		{
			Int32 iRow, iCol, index;
            // Indices 0 to 63 hold address labels and 128 to 191 hold description labels; the rest
            // stay empty.
            Label[] lblAdr = new Label[256];
            TextBox[] tbxVal = new TextBox[64];
			ReadEEPROM = new FrmMain.tReg[64]; // 64 registers = 128 bytes @ 16 bits
			
			// Removes controls from an earlier load so the new ones start again at index 0, since
			// the handlers find cells by Controls index, not by row and column.
			if (tlpEEPROM1.Controls.Count > 1)
			{
				tlpEEPROM1.Controls.Clear();
				tlpEEPROM2.Controls.Clear();
				tlpEEPROM3.Controls.Clear();
				tlpEEPROM4.Controls.Clear();
			}

            for (iCol = 0; iCol < 4; ++iCol)
            {
                for (iRow = 0; iRow < 16; ++iRow)
                {
                    // For iCol 2 and iRow 5 this gives 37, shown as "37" in row 5 of table 3.
                    index = (16 * iCol) + iRow;
                    lblAdr[index] = new Label();
                    lblAdr[index].Name = "adrEEP" + index.ToString().PadLeft(2, '0');
                    lblAdr[index].Text = index.ToString().PadLeft(2, '0');
                    lblAdr[index].BackColor = Color.BlanchedAlmond;
                }
            }

            // Adding all address labels first makes them Controls[0..15] in every table; value
            // boxes then take 16..31 and descriptions 32..47, and every later index in this class
            // relies on that order.
            for (iRow = 0; iRow < 16; ++iRow)
            {
                tlpEEPROM1.Controls.Add(lblAdr[iRow]      , 0, iRow);
                tlpEEPROM2.Controls.Add(lblAdr[iRow + 16] , 0, iRow);
                tlpEEPROM3.Controls.Add(lblAdr[iRow + 32] , 0, iRow);
                tlpEEPROM4.Controls.Add(lblAdr[iRow + 48] , 0, iRow);
                // Only the first ten rows of table 4 are shown, so registers 58 to 63 never
                // appear; Controls[iRow] is the label just added.
                if (iRow > 9) tlpEEPROM4.Controls[iRow].Hide();
            }

            for (iCol = 0; iCol < 4; ++iCol)
            {
                for (iRow = 0; iRow < 16; ++iRow)
                {
                    tbxVal[(16 * iCol) + iRow] = new TextBox();
                    tbxVal[(16 * iCol) + iRow].Name = "valEEP" + ((16 * iCol) + iRow).ToString().PadLeft(2, '0');
                    tbxVal[(16 * iCol) + iRow].Text = " -- ";
                    tbxVal[(16 * iCol) + iRow].Margin = new Padding(1);
                }
            }

            for (iRow = 0; iRow < 16; ++iRow)
            {
                tlpEEPROM1.Controls.Add(tbxVal[iRow] , 1, iRow);
                tlpEEPROM2.Controls.Add(tbxVal[iRow + 16], 1, iRow);
                tlpEEPROM3.Controls.Add(tbxVal[iRow + 32], 1, iRow);
                tlpEEPROM4.Controls.Add(tbxVal[iRow + 48], 1, iRow);
                if (iRow > 9) tlpEEPROM4.Controls[16 + iRow].Hide();
                // The value boxes of registers 26 to 31 are visible but cannot be edited, yet
                // Write All still parses and writes their text.
                if (iRow > 9) tlpEEPROM2.Controls[16 + iRow].Enabled = false;
            }
            // Controls[23] and [24] are the value boxes of registers 55 and 56, the two that
            // btnProgDLLR_Click writes.
            tlpEEPROM4.Controls[23].BackColor = Color.LightBlue;
            tlpEEPROM4.Controls[24].BackColor = Color.LightBlue;

            for (iCol = 0; iCol < 4; ++iCol)
            {
                for (iRow = 0; iRow < 16; ++iRow)
                {
                    // The offset of 128 keeps description labels apart from address labels in the
                    // same array; index 128 + 37 belongs to register 37.
                    index = 128 + ((16 * iCol) + iRow);
                    lblAdr[index] = new Label();
                    lblAdr[index].Name = "descEEP" + index.ToString().PadLeft(2, '0');
                    lblAdr[index].Text = " -- ";
                }
            }

            for (iRow = 0; iRow < 16; ++iRow)
            {
                tlpEEPROM1.Controls.Add(lblAdr[128 + iRow], 2, iRow);
                tlpEEPROM2.Controls.Add(lblAdr[128 + iRow + 16], 2, iRow);
                tlpEEPROM3.Controls.Add(lblAdr[128 + iRow + 32], 2, iRow);
                tlpEEPROM4.Controls.Add(lblAdr[128 + iRow + 48], 2, iRow);
                if (iRow > 9) tlpEEPROM4.Controls[32 + iRow].Hide();
            }
            // Must run after all three blocks are added, since it labels rows through
            // Controls[32..47].
            InitDescriptions( );
            lblStatus.Text = "Ready.";
            // Both write buttons stay off until a read succeeds, so the " -- " placeholders are
            // never parsed for writing.
            btnProgDLLR.Enabled = false;
            btnWriteAll.Enabled = false;

            btnClose.DialogResult = DialogResult.Cancel;
		}

        private void InitDescriptions( )
        {            
            // Controls[32 + row] is the description label of that row; table 3 row 15 and table 4
            // rows 0 to 9 cover registers 47 to 57.
            tlpEEPROM1.Controls[32].Text = "YY MM";
            tlpEEPROM1.Controls[33].Text = "DD Seq";
            tlpEEPROM1.Controls[34].Text = "IFCfg";
            tlpEEPROM1.Controls[35].Text = "OS_B";
            tlpEEPROM1.Controls[36].Text = "G_B";
            tlpEEPROM1.Controls[37].Text = "TCG";
            tlpEEPROM1.Controls[38].Text = "TCO";
            tlpEEPROM1.Controls[39].Text = "TCO2";
            tlpEEPROM1.Controls[40].Text = "TCG2";
            tlpEEPROM1.Controls[41].Text = "2OB";
            tlpEEPROM1.Controls[42].Text = "OS_T";
            tlpEEPROM1.Controls[43].Text = "G_T";
            tlpEEPROM1.Controls[44].Text = "T2";
            tlpEEPROM1.Controls[45].Text = "OSGH";
            tlpEEPROM1.Controls[46].Text = "TCGOH";
            tlpEEPROM1.Controls[47].Text = "TCOG2H";

            tlpEEPROM2.Controls[32].Text = "BOS2H";
            tlpEEPROM2.Controls[33].Text = "GTOSTH";
            tlpEEPROM2.Controls[34].Text = "SMCfg1";
            tlpEEPROM2.Controls[35].Text = "TH1"  ;
            tlpEEPROM2.Controls[36].Text = "TH2";
            tlpEEPROM2.Controls[37].Text = "TH12H";
            tlpEEPROM2.Controls[38].Text = "SMCfg2";
            tlpEEPROM2.Controls[39].Text = "BShift";  
            tlpEEPROM2.Controls[40].Text = "TShift";
            tlpEEPROM2.Controls[41].Text = "BSTSH";
            tlpEEPROM2.Controls[42].Text = "IDTA"  ;
            tlpEEPROM2.Controls[43].Text = "IDTB";
            tlpEEPROM2.Controls[44].Text = "IDTC";
            tlpEEPROM2.Controls[45].Text = "IDTD";
            tlpEEPROM2.Controls[46].Text = "IDTE";
            tlpEEPROM2.Controls[47].Text = "IDTF";

            tlpEEPROM3.Controls[32].Text = "S Bd Pt";
            tlpEEPROM3.Controls[33].Text = "MSID";
            tlpEEPROM3.Controls[34].Text = "Desc";
            tlpEEPROM3.Controls[35].Text = "Desc";
            tlpEEPROM3.Controls[36].Text = "Desc";
            tlpEEPROM3.Controls[37].Text = "Desc";
            tlpEEPROM3.Controls[38].Text = "Desc";
            tlpEEPROM3.Controls[39].Text = "Desc";
            tlpEEPROM3.Controls[40].Text = "Desc";
            tlpEEPROM3.Controls[41].Text = "Desc";
            tlpEEPROM3.Controls[42].Text = "Desc";
            tlpEEPROM3.Controls[43].Text = "Desc";
            tlpEEPROM3.Controls[44].Text = "Desc";
            tlpEEPROM3.Controls[45].Text = "Desc1";
            tlpEEPROM3.Controls[46].Text = "Desc1";
            tlpEEPROM3.Controls[47].Text = "AH";

            tlpEEPROM4.Controls[32].Text = "AL";
            tlpEEPROM4.Controls[33].Text = "BH";
            tlpEEPROM4.Controls[34].Text = "BL";
            tlpEEPROM4.Controls[35].Text = "CH";
            tlpEEPROM4.Controls[36].Text = "CL";
            tlpEEPROM4.Controls[37].Text = "DH";
            tlpEEPROM4.Controls[38].Text = "DL";
            tlpEEPROM4.Controls[39].Text = "TC50HL";
            tlpEEPROM4.Controls[40].Text = "E";
            tlpEEPROM4.Controls[41].Text = "Sig";
        }

		private void btnRead_Click(object sender, EventArgs e)
		{
            Boolean success = false;
            lblStatus.Text = "Busy. May take 8 seconds.";
            // Refresh repaints the label at once, because DLxR_Read runs on the UI thread and
            // blocks it until it returns.
            lblStatus.Refresh();
            btnRead.Enabled = false;

            // The boxes are filled from the array whatever DLxR_Read returns; success only decides
            // whether the write buttons are enabled afterwards.
            success = _MainForm.DLxR_Read(ReadEEPROM);
            for (int iii = 0; iii < 16; iii++)
            {
                // Each box gets "0x", then two hex digits of the high byte and two of the low.
                // ui8EH 0x12 and ui8EL 0xAB give "0x12AB", the six-character form the write
                // handlers parse.
                tlpEEPROM1.Controls[16 + iii].Text = "0x" + ReadEEPROM[iii].ui8EH.ToString("X2");
                tlpEEPROM1.Controls[16 + iii].Text += ReadEEPROM[iii].ui8EL.ToString("X2");
                tlpEEPROM2.Controls[16 + iii].Text = "0x" + ReadEEPROM[16 + iii].ui8EH.ToString("X2");
                tlpEEPROM2.Controls[16 + iii].Text += ReadEEPROM[16 + iii].ui8EL.ToString("X2");
                tlpEEPROM3.Controls[16 + iii].Text = "0x" + ReadEEPROM[32 + iii].ui8EH.ToString("X2");
                tlpEEPROM3.Controls[16 + iii].Text += ReadEEPROM[32 + iii].ui8EL.ToString("X2");

                // Rows 10 to 15 of table 4 are hidden, so only registers 48 to 57 are filled
                // there.
                if (iii < 10) tlpEEPROM4.Controls[16 + iii].Text = "0x" + ReadEEPROM[48 + iii].ui8EH.ToString("X2");
                if (iii < 10) tlpEEPROM4.Controls[16 + iii].Text += ReadEEPROM[48 + iii].ui8EL.ToString("X2");
            }
            // Controls[17] of table 3 is the value box of register 33; the boxes of registers 55
            // and 56 are changed from LightBlue to Azure.
            tlpEEPROM3.Controls[17].BackColor = Color.SkyBlue;
            tlpEEPROM4.Controls[23].BackColor = Color.Azure;
            tlpEEPROM4.Controls[24].BackColor = Color.Azure;

            lblStatus.Text = "Ready.";
            btnRead.Enabled = true;
            btnProgDLLR.Enabled = success;
            btnWriteAll.Enabled = success;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Load sets this button's result to Cancel each time the form loads; this handler
            // changes it to OK.
            this.btnClose.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Both boxes are parsed before any write, so a bad box turns red and nothing is sent.
        /// Register 55 gets both bytes, but register 56 gets only the high byte with 0 as its low
        /// byte, so "0x34CD" writes 0x34 and 0x00. Register 56 is written only if register 55
        /// succeeded. OrangeRed marks a failed write, LightGreen each one done.
        /// </summary>
        private void btnProgDLLR_Click(object sender, EventArgs e)
        {
            Byte reg55H, reg55L, reg56H;
            UInt16 word;
            String str55, str56;
            Boolean success = false;
            NumberStyles NmbStl = NumberStyles.HexNumber;
            str55 = tlpEEPROM4.Controls[23].Text;
            // The text must be six characters long and its last four must parse as hex; the first
            // two characters are skipped without being checked, and "0x12A" fails on length.
            if ((str55.Length != 6) || (!UInt16.TryParse(str55.Substring(2, 4), NmbStl, null, out word)))
            {
                tlpEEPROM4.Controls[23].BackColor = Color.Red;
                return;
            }
            else
            {
                tlpEEPROM4.Controls[23].BackColor = Color.Azure;
                // For "0x12AB", reg55H gets 0x12 and reg55L gets 0xAB.
                reg55H = (Byte)(word / 256);
                reg55L = (Byte)(word % 256);
            }

            str56 = tlpEEPROM4.Controls[24].Text;
            if ((str56.Length != 6) || (!UInt16.TryParse(str56.Substring(2, 4), NmbStl, null, out word)))
            {
                tlpEEPROM4.Controls[24].BackColor = Color.Red;
                return;
            }
            else
            {
                tlpEEPROM4.Controls[24].BackColor = Color.Azure;
                reg56H = (Byte)(word / 256);
            }
            success = _MainForm.DLxR_1Write(55, reg55H, reg55L);
            if (success)
            {
                tlpEEPROM4.Controls[23].BackColor = Color.LightGreen;
                success = _MainForm.DLxR_1Write(56, reg56H, 0);
                if (!success) tlpEEPROM4.Controls[24].BackColor = Color.OrangeRed;
                else tlpEEPROM4.Controls[24].BackColor = Color.LightGreen;
            }
            else
            {
                tlpEEPROM4.Controls[23].BackColor = Color.OrangeRed;
                return;
            }
        }

		/// <summary>
		/// Parses all 58 visible value boxes into the array and then writes the whole array in one
		/// call. Boxes are checked row by row across the four tables. The first bad box turns red
		/// and stops the method before anything is written, leaving Write All enabled. Entries
		/// parsed before it have already been changed in the array.
		/// </summary>
		private void btnWriteAll_Click(object sender, EventArgs e)
		{
            Boolean success = false;

            Byte Bh, Bl;
            UInt16 word;
            String strWord;
            NumberStyles NmbStl = NumberStyles.HexNumber;
            // Row iii is handled in all four tables before the next row, so a bad box for register
            // 20 (table 2, row 4) stops the method before register 5 (table 1, row 5) is parsed.
            for (int iii = 0; iii < 16; iii++)
            {
                strWord = tlpEEPROM1.Controls[iii + 16].Text;
                if ((strWord.Length != 6) || (!UInt16.TryParse(strWord.Substring(2, 4), NmbStl, null, out word)))
                {
                    tlpEEPROM1.Controls[iii + 16].BackColor = Color.Red;
                    return;
                }
                else
                {
                    tlpEEPROM1.Controls[iii + 16].BackColor = Color.Azure;
                    // Splits the word into high and low bytes, so 0x0102 gives 0x01 and 0x02, the
                    // reverse of how btnRead_Click built the text.
                    Bh = (Byte)(word / 256);
                    Bl = (Byte)(word % 256);
                    ReadEEPROM[iii].ui8EH = Bh;
                    ReadEEPROM[iii].ui8EL = Bl;
                }
                //----------------------------------------------------------------
                strWord = tlpEEPROM2.Controls[iii + 16].Text;
                if ((strWord.Length != 6) || (!UInt16.TryParse(strWord.Substring(2, 4), NmbStl, null, out word)))
                {
                    tlpEEPROM2.Controls[iii + 16].BackColor = Color.Red;
                    return;
                }
                else
                {
                    tlpEEPROM2.Controls[iii + 16].BackColor = Color.Azure;
                    Bh = (Byte)(word / 256);
                    Bl = (Byte)(word % 256);
                    ReadEEPROM[16 + iii].ui8EH = Bh;
                    ReadEEPROM[16 + iii].ui8EL = Bl;
                }
                //----------------------------------------------------------------
                strWord = tlpEEPROM3.Controls[iii + 16].Text;
                if ((strWord.Length != 6) || (!UInt16.TryParse(strWord.Substring(2, 4), NmbStl, null, out word)))
                {
                    tlpEEPROM3.Controls[iii + 16].BackColor = Color.Red;
                    return;
                }
                else
                {
                    tlpEEPROM3.Controls[iii + 16].BackColor = Color.Azure;
                    Bh = (Byte)(word / 256);
                    Bl = (Byte)(word % 256);
                    ReadEEPROM[32 + iii].ui8EH = Bh;
                    ReadEEPROM[32 + iii].ui8EL = Bl;
                }
                //----------------------------------------------------------------
                if ((48+iii) < 58)
                {
                    strWord = tlpEEPROM4.Controls[iii + 16].Text;
                    if ((strWord.Length != 6) || (!UInt16.TryParse(strWord.Substring(2, 4), NmbStl, null, out word)))
                    {
                        tlpEEPROM4.Controls[iii + 16].BackColor = Color.Red;
                        return;
                    }
                    else
                    {
                        tlpEEPROM4.Controls[iii + 16].BackColor = Color.Azure;
                        Bh = (Byte)(word / 256);
                        Bl = (Byte)(word % 256);
                        ReadEEPROM[48 + iii].ui8EH = Bh;
                        ReadEEPROM[48 + iii].ui8EL = Bl;
                    }
                }
                //----------------------------------------------------------------
            }

            lblStatus.Text = "Busy. May take 8 seconds.";
            lblStatus.Refresh();
            btnWriteAll.Enabled = false;
            // The whole array goes in one call, including the entries of the disabled boxes.
            success = _MainForm.DLxR_Write(ReadEEPROM);
            if (success)
            {
                // The result is shown by colouring Controls[23] of table 1, the value box of
                // register 7.
                tlpEEPROM1.Controls[23].BackColor = Color.LightGreen;
            }
            else
            {
                tlpEEPROM1.Controls[23].BackColor = Color.OrangeRed;
            }

            lblStatus.Text = "Ready.";
            btnWriteAll.Enabled = true;
        }

		/// <summary>
		/// Releases the designer's component container, if there is one, before the base form
		/// cleans up its controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the four tables, each with three columns, the last of fixed width, and 16 fixed
		/// 22-pixel rows. It also creates the buttons and status label and wires the Click and Load
		/// handlers; the table cells stay empty until ProgForm_Load fills them.
		/// </summary>
		private void InitializeComponent()
		{
            this.tlpEEPROM1 = new System.Windows.Forms.TableLayoutPanel();
            this.tlpEEPROM2 = new System.Windows.Forms.TableLayoutPanel();
            this.tlpEEPROM3 = new System.Windows.Forms.TableLayoutPanel();
            this.tlpEEPROM4 = new System.Windows.Forms.TableLayoutPanel();
            this.btnRead = new System.Windows.Forms.Button();
            this.btnWriteAll = new System.Windows.Forms.Button();
            this.btnProgDLLR = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tlpEEPROM1
            // 
            this.tlpEEPROM1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Inset;
            this.tlpEEPROM1.ColumnCount = 3;
            this.tlpEEPROM1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.68421F));
            this.tlpEEPROM1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 66.31579F));
            this.tlpEEPROM1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 89F));
            this.tlpEEPROM1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tlpEEPROM1.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.tlpEEPROM1.Location = new System.Drawing.Point(15, 61);
            this.tlpEEPROM1.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this.tlpEEPROM1.Name = "tlpEEPROM1";
            this.tlpEEPROM1.RowCount = 16;
            this.tlpEEPROM1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM1.Size = new System.Drawing.Size(186, 396);
            this.tlpEEPROM1.TabIndex = 0;
            // 
            // tlpEEPROM2
            // 
            this.tlpEEPROM2.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Inset;
            this.tlpEEPROM2.ColumnCount = 3;
            this.tlpEEPROM2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 29.57747F));
            this.tlpEEPROM2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 70.42253F));
            this.tlpEEPROM2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 86F));
            this.tlpEEPROM2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.tlpEEPROM2.Location = new System.Drawing.Point(220, 61);
            this.tlpEEPROM2.Name = "tlpEEPROM2";
            this.tlpEEPROM2.RowCount = 16;
            this.tlpEEPROM2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM2.Size = new System.Drawing.Size(186, 396);
            this.tlpEEPROM2.TabIndex = 1;
            // 
            // tlpEEPROM3
            // 
            this.tlpEEPROM3.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Inset;
            this.tlpEEPROM3.ColumnCount = 3;
            this.tlpEEPROM3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35.22727F));
            this.tlpEEPROM3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 64.77273F));
            this.tlpEEPROM3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tlpEEPROM3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tlpEEPROM3.Location = new System.Drawing.Point(421, 61);
            this.tlpEEPROM3.Name = "tlpEEPROM3";
            this.tlpEEPROM3.RowCount = 16;
            this.tlpEEPROM3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM3.Size = new System.Drawing.Size(186, 396);
            this.tlpEEPROM3.TabIndex = 2;
            // 
            // tlpEEPROM4
            // 
            this.tlpEEPROM4.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Inset;
            this.tlpEEPROM4.ColumnCount = 3;
            this.tlpEEPROM4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.75F));
            this.tlpEEPROM4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 66.25F));
            this.tlpEEPROM4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 81F));
            this.tlpEEPROM4.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tlpEEPROM4.Location = new System.Drawing.Point(620, 61);
            this.tlpEEPROM4.Name = "tlpEEPROM4";
            this.tlpEEPROM4.RowCount = 16;
            this.tlpEEPROM4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpEEPROM4.Size = new System.Drawing.Size(186, 360);
            this.tlpEEPROM4.TabIndex = 3;
            // 
            // btnRead
            // 
            this.btnRead.BackColor = System.Drawing.Color.LightGreen;
            this.btnRead.Location = new System.Drawing.Point(367, 23);
            this.btnRead.Name = "btnRead";
            this.btnRead.Size = new System.Drawing.Size(98, 29);
            this.btnRead.TabIndex = 4;
            this.btnRead.Text = "Read EEPROM";
            this.btnRead.UseVisualStyleBackColor = false;
            this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
            // 
            // btnWriteAll
            // 
            this.btnWriteAll.BackColor = System.Drawing.Color.LightSalmon;
            this.btnWriteAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnWriteAll.Location = new System.Drawing.Point(421, 469);
            this.btnWriteAll.Name = "btnWriteAll";
            this.btnWriteAll.Size = new System.Drawing.Size(98, 29);
            this.btnWriteAll.TabIndex = 5;
            this.btnWriteAll.Text = "Write EEPROM";
            this.btnWriteAll.UseVisualStyleBackColor = false;
            this.btnWriteAll.Click += new System.EventHandler(this.btnWriteAll_Click);
            // 
            // btnProgDLLR
            // 
            this.btnProgDLLR.BackColor = System.Drawing.Color.Wheat;
            this.btnProgDLLR.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnProgDLLR.Location = new System.Drawing.Point(225, 469);
            this.btnProgDLLR.Name = "btnProgDLLR";
            this.btnProgDLLR.Size = new System.Drawing.Size(98, 29);
            this.btnProgDLLR.TabIndex = 6;
            this.btnProgDLLR.Text = "Write DLLR EFG";
            this.btnProgDLLR.UseVisualStyleBackColor = false;
            this.btnProgDLLR.Click += new System.EventHandler(this.btnProgDLLR_Click);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.PaleTurquoise;
            this.btnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.Location = new System.Drawing.Point(689, 469);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(98, 29);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.BackColor = System.Drawing.SystemColors.Info;
            this.lblStatus.Location = new System.Drawing.Point(497, 33);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(35, 13);
            this.lblStatus.TabIndex = 7;
            this.lblStatus.Text = "label1";
            // 
            // ProgForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(825, 510);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnProgDLLR);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnWriteAll);
            this.Controls.Add(this.btnRead);
            this.Controls.Add(this.tlpEEPROM4);
            this.Controls.Add(this.tlpEEPROM3);
            this.Controls.Add(this.tlpEEPROM2);
            this.Controls.Add(this.tlpEEPROM1);
            this.Name = "ProgForm";
            this.Text = "DLHR / DLLR EEPROM Read / Write";
            this.Load += new System.EventHandler(this.ProgForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

	}
}
