/*
 * Drives a WinForms test panel for a controller and its axis modules through Form1.Comm: most
 * handlers pack a command byte and little-endian parameters into a byte array, send it with
 * ExecuteCommand or ExecuteCommandBlock, and log the reply in tbData. The constructor sets combo
 * defaults, starts timerReadVars and reads the serial number. Load reads the 80-byte configuration
 * block into flash2, and the save handlers rebuild that block, erase the flash and write it back.
 * Tab changes switch the polling timers so each runs only on its own tab. Upgrade runs a script,
 * decodes hex or S19 images into length-address blocks and downloads them in framed chunks.
 */
using System;
using System.Net;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;

namespace LorriLix
{
    public partial class FormNdtrm : Form
    {
        // *** UART related constants ***
        private const int baudRate = 115200;            // Communication baud rate
        private const int dataBits = 8;                 // Communication data bits
        private const Parity parity = Parity.None;
        private const StopBits stopBits = StopBits.One;

        // *** XCD-C related constants ***
        private const byte ConfigSize     = (byte)20;   // Size of Configuration block (in bytes)
        /// <summary>
        /// flash2 mirrors one configuration block: ConfigSize (20) settings bytes, then MaxLicense
        /// (60) licence bytes, 80 in all. As FormNdtrm_Load and buttonXCDsSave_Click index it,
        /// settings bytes 0-3 hold the IP address, 4-7 the mask, 8-9 the insert bits, 10-11 the
        /// limit bits and 12-15 the box serial.
        /// </summary>
        private const byte MaxLicense     = (byte)60;

        private const byte RASTER_CMD     = 8;          // Raster start/stop/step
        private const byte CM_RASTERDATA  = 108;        // Raster data acquire
        private const byte CM_ADDVECTORS  = 14;         // Add new raster vectors
        private const byte CM_GETJOYSTICKSTATUS = 122;  // Get status of joystick
        private const byte CM_DATAWRITE   = 116;        // Write data to RAM 
        private const byte CM_DATAREAD    = 117;        // Read RAM bytes
        private const byte CM_DATACHECKSUM= 118;        // Calculate RAM block checksum
        private const byte CM_DONLOADBOOTXCD = 130;     // Download bootloader code into RAM
        private const byte CM_UPGRADEXCD  = 131;        // Upgrade XCD firmware
        private const byte CM_RESTARTXCD  = 132;        // Restart XCD
        private const byte CM_DONLOADBOOTCPU = 133;     // Download bootloader code into RAM
        private const byte CM_UPGRADECPU  = 134;        // Upgrade CPU firmware
        private const byte CM_RESTARTCPU  = 135;        // Restart CPU
        private const byte STM_ID         = 128;        // STM32 ID (for external communications)

        /// <summary>
        /// Also the byte count of one flash-block write, equal to the flash2 length; half of it
        /// (40) is the chunk size DownloadPattern puts in each framed packet.
        /// </summary>
        private const byte MaxFlashSizeWrite = 80;
        // Communication related stuff
        int stressCounter;
        /// <summary>
        /// Packets counted per stress timer tick; each tick adds this many to the Sent label.
        /// </summary>
        int stressPacketsInAPack;
        byte[] stressPacket;

        /// <summary>
        /// Set by buttonGpoTest_Click; while true, step 2 of timerReadVars_Tick writes a test
        /// pattern and checks that it comes back on the inputs.
        /// </summary>
        private bool gpoTest = false;
        /// <summary>
        /// Picks which of the two alternating patterns testGpio writes next; it flips on every
        /// call.
        /// </summary>
        private bool gpioTestState = false;
        private bool stressTest = false;
        /// <summary>
        /// Last pattern written by testGpio, compared with gpiRead in checkTestGpio.
        /// </summary>
        private byte gpoWrite = 0;
        /// <summary>
        /// Inverted low five input bits from the latest readMcuGpi reply, in the same bit order as
        /// gpoWrite.
        /// </summary>
        private byte gpiRead = 0;
        /// <summary>
        /// Count of auto-test rounds whose read-back did not match, shown in textFailCnt; it only
        /// grows while the form is open.
        /// </summary>
        private ushort gpioFailCnt = 0;
        /// <summary>
        /// Step index of the three-step polling cycle in timerReadVars_Tick: 0 reads axis
        /// variables, 1 reads the MCU port, 2 reads the isolated inputs and goes back to 0.
        /// </summary>
        private ushort readVarsTimer = 0;
        private ushort readGpios = 0;

        // Ip Flash
        private byte[] flash2 = new byte[80];
        /// <summary>
        /// Serial read once by GetSerial from the constructor, 0 when that read fails;
        /// FormNdtrm_Load only displays it.
        /// </summary>
        private uint serNum = 0;

        // Flash Var Tables
        private DataTable tblFlashVars;
        /// <summary>
        /// Parallel to idFlashVars: entry i names the variable whose id is idFlashVars[i], and row
        /// i of tblFlashVars shows both.
        /// </summary>
        private string[] nameFlashVars;
        private Int16[] idFlashVars;
        /// <summary>
        /// Default X, Y and Z values indexed by variable id in FlashVarTableBuild, so every id past
        /// row 0 that Compiler.GetVarList returns must be a valid row index here.
        /// </summary>
        private float[,] defaultVals = new float[,] { { 0.0f, 0.0f, 0.0f },
                                                          { 40.0f , 40.0f, 40.0f },
                                                          { 1000.0f, 1000.0f, 1000.0f },
                                                          { 1000.0f, 1000.0f, 1000.0f },
                                                          { 1000.0f, 1000.0f, 1000.0f },
                                                          { 0.0f, 0.0f, 0.0f },
                                                          { 0.0f, 0.0f, 0.0f },
                                                          { 0.0f, 0.0f, 0.0f },
                                                          { 0.0f, 0.0f, 0.0f },
                                                          { 0.0f, 0.0f, 0.0f },
                                                          { 0.0f, 0.0f, 0.0f },
                                                          { 0.0f, 0.0f, 0.0f },
                                                          { 0.0f, 0.0f, 0.0f },
                                                          { 300.0f, 250.0f, 300.0f },
                                                          { 0.5f, 0.5f, 1.0f },
                                                          { 300.0f, 300.0f, 300.0f },
                                                          { 60.0f, 60.0f, 60.0f },
                                                          { -1.694487f, -1.694487f, -1.694487f },
                                                          { 0.7359618f, 0.7359618f, 0.7359618f },
                                                          { 0.01036876f, 0.01036876f, 0.01036876f },
                                                          { 0.02073752f, 0.02073752f, 0.02073752f },
                                                          { 0.01036876f, 0.01036876f, 0.01036876f },
                                                          { 0.00005f, 0.00005f, 0.00005f },
                                                          { 0.0f, 0.0f, 0.0f },
                                                          { 0.0f, 0.0f, 0.0f },
                                                          { 0.0f, 0.0f, 0.0f },
                                                          { 0.0f, 0.0f, 0.0f },
                                                          { 0.0f, 0.0f, 0.0f },
                                                          { 0.0f, 0.0f, 0.0f },
                                                          { 0.0f, 0.0f, 0.0f },
                                                          { 0.0f, 0.0f, 0.0f },
                                                          { 0.0f, 0.0f, 0.0f },
                                                          { 0.0f, 0.0f, 0.0f },
                                                          { 0.0f, 0.0f, 0.0f },
                                                          { 0.0f, 0.0f, 0.0f },
                                                          { 0.0f, 0.0f, 0.0f },
                                                          { 0.0f, 0.0f, 0.0f },
                                                          { 100.0f, 100.0f, 100.0f },
                                                          { 0.0002f, 0.0002f, 0.0002f },
                                                          { 0.002f, 0.002f, 0.002f },
                                                          { 0.04f, 0.04f, 0.04f },
                                                          { 10.0f, 10.0f, 10.0f },
                                                          { 10.0f, 10.0f, 10.0f },
                                                          { 0.0f, 0.0f, 0.0f },
                                                          { 0.0f, 0.0f, 0.0f },
                                                          { 0.0f, 0.0f, 0.0f },
                                                          { 0.0f, 0.0f, 0.0f },
                                                          { 0.0f, 0.0f, 0.0f },
                                                          { 0.0f, 0.0f, 0.0f },
                                                          { 2000.0f, 2000.0f, 2000.0f },
                                                          { 0.0f, 0.0f, 0.0f },
                                                          { 0.0f, 0.0f, 0.0f },
                                                          { 0.001f, 0.001f, 0.001f },
                                                          { 0.0f, 0.0f, 0.0f },
                                                          { 0.0f, 0.0f, 0.0f },
                                                          { 0.0f, 0.0f, 0.0f },
                                                          { 0.0f, 0.0f, 0.0f },
                                                          { 0.0f, 0.0f, 0.0f },
                                                          { 0.0f, 0.0f, 0.0f },
                                                          { 0.0f, 0.0f, 0.0f },
                                                          { 0.0f, 0.0f, 0.0f },
                                                          { 0.0f, 0.0f, 0.0f },
                                                          { 0.0f, 0.0f, 0.0f },
                                                          { 0.0f, 0.0f, 0.0f },
                                                          { -1.694487f, -1.694487f, -1.694487f },
                                                          { 0.7359618f, 0.7359618f, 0.7359618f },
                                                          { 0.01036876f, 0.01036876f, 0.01036876f },
                                                          { 0.02073752f, 0.02073752f, 0.02073752f },
                                                          { 0.01036876f, 0.01036876f, 0.01036876f },
                                                          };
        /// <summary>
        /// Five 32-bit values shown in row 0 of the Parameters grid, one per value column, in place
        /// of that row's own cells; dgvFlashVars_CellParsing writes them and
        /// dgvFlashVars_CellFormatting prints them.
        /// </summary>
        private UInt32[] pv900 = new UInt32[] { 0x11000, 0x11000 , 0x11000, 0x11000, 0x11000 };

        // Upgrade
        private string[] UpgradeScriptCommand = new string[] { ":CPU", ":XCD1", ":XCD2", ":XCD3", ":XCD4", ":XCD5" };
        private bool DirectUpgrade = true;
        private bool DirectSboot = false;

        /// <summary>
        /// InitializeComponent must run first: the combo boxes have to exist before their default
        /// selections are set and before UserInitialization talks to the device.
        /// </summary>
        public FormNdtrm()
        {
            InitializeComponent();
            // Defaults: primary axis X, Rectangle shape, Start mode, negative hard stop homing,
            // Active Low polarity, joystick Enable, variable V18 for both set and read, and GPIO
            // port A. The handlers read SelectedIndex directly into command bytes.
            comboRasterPrimAxis.SelectedIndex = 0;
            comboRasterShape.SelectedIndex = 3;
            comboRasterMode.SelectedIndex = 0;
            comboHoming.SelectedIndex = 0;
            comboTrigPol.SelectedIndex = 0;
            comboJoystick.SelectedIndex = 1;
            comboBoxSetParam.SelectedIndex = 18;
            comboBoxReadParam.SelectedIndex = 18;
            comboBoxGpioPort.SelectedIndex = 0;
            // Called last, so the polling timer starts only once every control has its default.
            UserInitialization();
        }

        // User Initialization
        private void UserInitialization()
        {
            // Polling starts at once; timerReadVars_Tick does nothing unless the Commands tab,
            // which is first and selected by default, is showing.
            timerReadVars.Start();
            serNum = GetSerial();
        }

        /*---------------------------------------------------------------------
         * Get controller serial number
         * ---------------------------------------------------------------------*/
        private uint GetSerial()
        {
            // Any failure, whether a null reply, a status byte other than 1 or an exception from
            // the link, leaves the result at 0, because the catch swallows everything.
            uint sn = 0;
            try
            {
                // A 10-byte buffer is allocated, but only its first byte, the command code, is
                // sent (length 1) to address STM_ID.
                byte[] cmd = new byte[10];
                cmd[0] = 220;
                byte[] rep = Form1.Comm.ExecuteCommand(cmd, 1, STM_ID);
                if ((rep == null) || (rep[1] != 1))
                    throw new Exception("Cannot read the Serial Number");

                // Reply bytes 2..5 form a little-endian value: the loop takes rep[5] first and
                // shifts it up, so rep[2..5] = 78 56 34 12 hex gives 0x12345678.
                sn = 0;
                for (int i = 0; i <= 3; i++)
                    sn = (sn << 8) + rep[5 - i];
            }
            catch (Exception) { }

            return sn;
        }

        /*---------------------------------------------------------------------
         * Form Load
         * ---------------------------------------------------------------------*/
        private void FormNdtrm_Load(object sender, EventArgs e)
        {
            // Don't show the Stress Test tab
            tabControl1.TabPages.RemoveAt(2);

            // Don't show the Parameters tab
            tabControl1.TabPages.Remove(tabParameters);

            // Every device read is in one try; a missing reply makes Buffer.BlockCopy throw, and
            // the remaining controls then keep their designer defaults.
            try
            {
                // Read IP settings
                byte[] cmd = { 0x45, 0x02, 0x00, 0x00 };
                // Only the first byte changes; the four-byte request goes to STM_ID, and its reply
                // carries the block after two header bytes.
                cmd[0] = 0x4f; cmd[2] = 0; 
                byte[] reply = Form1.Comm.ExecuteCommand(cmd, 4, STM_ID);
                // Copies 80 bytes, the whole of flash2, starting after the reply's command and
                // status bytes; a shorter reply throws and ends the load.
                Buffer.BlockCopy(reply, 2, flash2, 0, ConfigSize + MaxLicense);
             
                // IPAddress(long) takes the lowest byte as the first octet, so stored bytes C0 A8
                // 01 0A read as 192.168.1.10. buttonXCDsSave_Click writes the octets in this same
                // order with GetAddressBytes.
                IPAddress adr = new IPAddress(BitConverter.ToUInt32(flash2, 0));
                textIpAddress.Text = adr.ToString();
                adr = new IPAddress(BitConverter.ToUInt32(flash2, 4));
                textIpMask.Text = adr.ToString();

                // Read license
                int len = MaxLicense;
                // Trims the licence from its end while the last byte is 0xFF, 0 or 0x3F, zeroing
                // each trimmed byte in flash2 as it goes; "ABC" followed by 57 bytes of 0xFF stops
                // with len 3.
                while ((len > 0) && ((flash2[ConfigSize + len - 1] == 0xff)
                    || (flash2[ConfigSize + len - 1] == 0)
                    || (flash2[ConfigSize + len - 1] == 0x3f)))
                    flash2[ConfigSize + len-- - 1] = 0;
                // An area made only of filler gives len 0 and an empty box; otherwise the kept
                // bytes are decoded as ASCII.
                textLicense.Text = (len == 0) ? "" :
                    System.Text.Encoding.ASCII.GetString(flash2, ConfigSize, len);

                // Update XCD insert settings      
                ushort inserts = BitConverter.ToUInt16(flash2, ConfigSize - 12);

                // Check XCD1
                if ((inserts & 0x1) > 0) {
                    // Bytes 8-9 (ConfigSize - 12) hold one insert bit per axis, bit 0 for axis 1
                    // up to bit 4 for axis 5. A set bit also ticks the matching axis box on the
                    // Commands tab, but a clear bit does not untick it, so axes ticked by hand
                    // stay ticked.
                    checkBoxInsert1.Checked = true;
                    checkXcd1.Checked = true;
                } else {
                    checkBoxInsert1.Checked = false;
                }

                if ((inserts & 0x2) > 0) {
                    checkBoxInsert2.Checked = true;
                    checkXcd2.Checked = true;
                } else {
                    checkBoxInsert2.Checked = false;
                }

                if ((inserts & 0x4) > 0) {
                    checkBoxInsert3.Checked = true;
                    checkXcd3.Checked = true;
                } else {
                    checkBoxInsert3.Checked = false;
                }

                if ((inserts & 0x8) > 0) {
                    checkBoxInsert4.Checked = true;
                    checkXcd4.Checked = true;
                } else {
                    checkBoxInsert4.Checked = false;
                }

                if ((inserts & 0x10) > 0) {
                    checkBoxInsert5.Checked = true;
                    checkXcd5.Checked = true;
                } else{ 
                    checkBoxInsert5.Checked = false;
                }

                // Update XCD limits select
                ushort limits = BitConverter.ToUInt16(flash2, ConfigSize - 10);
                // Shows the serial from the constructor padded to 8 digits, e.g. 1234 as 00001234.
                // The limit bits below come from bytes 10-11 (ConfigSize - 10), and only their low
                // five bits are used.
                serialNumBox.Text = serNum.ToString("D8");

                // Clear unused bits from limits
                limits &= 0x1F;

                // Check XCD1 limits
                if ((limits & 0x1) > 0)
                    checkBoxXCD1Limit.Checked = true;
                else
                    checkBoxXCD1Limit.Checked = false;

                // Check XCD2 limits
                if ((limits & 0x2) > 0)
                    checkBoxXCD2Limit.Checked = true;
                else
                    checkBoxXCD2Limit.Checked = false;

                // Check XCD3 limits
                if ((limits & 0x4) > 0)
                    checkBoxXCD3Limit.Checked = true;
                else
                    checkBoxXCD3Limit.Checked = false;

                // Check XCD4 limits
                if ((limits & 0x8) > 0)
                    checkBoxXCD4Limit.Checked = true;
                else
                    checkBoxXCD4Limit.Checked = false;

                // Check XCD5 limits
                if ((limits & 0x10) > 0)
                    checkBoxXCD5Limit.Checked = true;
                else
                    checkBoxXCD5Limit.Checked = false;

            }
            catch (Exception) { }
        }

        /*---------------------------------------------
         * Putting response message in display window
         *--------------------------------------------*/
        private void DisplayMessage(byte[] Message)
        {
            // Appends one log line per reply: null means nothing came back, and a reply shorter
            // than two bytes or with status byte 2 is shown as an error.
            if (Message == null)
            {
                tbData.AppendText("No response");
            }
            else if (Message.Length < 2 || Message[1] == 2)
            {
                tbData.AppendText("Error");
            }
            else
            {
                // Only replies whose first byte is 26 follow the format chosen on the Log Settings
                // tab; any other reply is dumped as hex, header bytes included.
                if (Message[0] == 26)
                {
                    if (radioCmd26Float.Checked)
                    {
                        // Command 26 reply in Float
                        tbData.AppendText(Message[0].ToString("X"));
                        tbData.AppendText(" ");
                        // Reads one float every 4 bytes from index 2, so a 10-byte reply prints
                        // the floats at offsets 2 and 6.
                        for (int i = 2; i < (Message.Length - 1); i += 4)
                        {
                            float val = BitConverter.ToSingle(Message, i);
                            tbData.AppendText(val.ToString());
                            tbData.AppendText(" ");
                        }
                    }
                    else if (radioCmd26Binary.Checked)
                    {
                        // Command 26 reply in Binary
                        byte[] msg = new byte[Message.Length - 2];
                        // The two header bytes are dropped; the command byte is printed in hex,
                        // and the payload follows with no space.
                        Array.Copy(Message, 2, msg, 0, Message.Length -2);

                        tbData.AppendText(Message[0].ToString("X"));
                        // Each byte becomes 8 binary digits, joined with no separator, so bytes
                        // 0x05 0x80 print as 0000010110000000.
                        string toPrint = String.Concat(msg.Select(b => Convert.ToString(b, 2).PadLeft(8, '0')));
                        tbData.AppendText(toPrint);
                    }
                    else if (radioCmd26Hex.Checked)
                    {
                        // Command 26 reply in hex
                        byte[] msg = new byte[Message.Length - 2];
                        Array.Copy(Message, 2, msg, 0, Message.Length - 2);

                        tbData.AppendText(Message[0].ToString("X"));
                        // BitConverter.ToString joins bytes with dashes, which are turned into
                        // spaces, e.g. 01-A0 becomes 01 A0.
                        string toPrint = System.BitConverter.ToString(msg);
                        tbData.AppendText(toPrint.Replace("-", " "));
                    }
                } else
                {
                    // Default print (hex)
                    string toPrint = System.BitConverter.ToString(Message);
                    tbData.AppendText(toPrint.Replace("-", " "));
                }
            }
            // Every path ends the line and scrolls, so the newest reply stays in view.
            tbData.AppendText("\r\n");
            tbData.ScrollToCaret();
        }

        /*---------------------------------------------
         * Putting text message in display window
         *--------------------------------------------*/
        private void DisplayText(string Message)
        {
            // Plain-text log line, used by the upgrade steps; it ends and scrolls the same way as
            // DisplayMessage.
            tbData.AppendText(Message);
            tbData.AppendText("\r\n");
            tbData.ScrollToCaret();
        }

        /*---------------------------------------------
         * Raster Data
         *--------------------------------------------*/
        private void sendRaster_Click(object sender, EventArgs e)
        {
        
            // Clears the stress-test flag before any raster command is sent, as
            // buttonSendInit_Click also does.
            stressTest = false;
            if (radioRasterMode.Checked)
            {
                // Maps list index to mode code: Start through Single Vector (0-4) send 1-5, and
                // Step/Repeat (5) sends 9.
                int mode = comboRasterMode.SelectedIndex;

                //Access to command list for modes
                mode = (mode == 5) ? 9:mode + 1;

                // Two-byte request, the command byte and the mode code, sent to address STM_ID.
                byte[] cmd = { 0x6d, (byte)mode};
                
                try
                {
                    byte[] reply = Form1.Comm.ExecuteCommand(cmd, 2, STM_ID);
                    DisplayMessage(reply);
                }
                catch (Exception) { }
            } 
            else if (radioRasterData.Checked)
            {
                // Determine shape and number of vectors
                int shape = comboRasterShape.SelectedIndex;
                // Shapes by index: 0 Horizontal Line, 1 Vertical Line, 2 Triangle, 3 Rectangle.
                // Lines use one vector per pass; triangle and rectangle use the full vector count.
                uint num = (uint)numericVecCount.Value;
                uint numPerVec = (shape < 2) ? 1U : num;

                // Determine primary axis
                uint primAxis = 0U;
                // Bit 0 of the flags selects Y as the primary axis. A vertical line always sets
                // it, whatever the combo shows.
                if ((shape == 1) || (comboRasterPrimAxis.SelectedIndex == 1))
                    primAxis |= 1;

                // Shapes other than the triangle go as one 57-byte command; the triangle is sent
                // as framed blocks that carry explicit vectors.
                if (shape != 2)
                {
                    // Build common raster data
                    List<byte> cmd = new List<byte>();
                    // Field order must match what the device parses, all little-endian. The box
                    // labelled Acceleration fills the field commented initSpeed, and the box
                    // labelled Initial Speed fills toInitSpeed.
                    cmd.Add(CM_RASTERDATA);                                 // CMD_VECTDATA
                    cmd.AddRange(BitConverter.GetBytes(primAxis));          // flags
                    cmd.AddRange(BitConverter.GetBytes((uint)0));           // mode
                    cmd.AddRange(BitConverter.GetBytes(
                        Single.Parse(textRasterSpeed.Text)));               // speed
                    cmd.AddRange(BitConverter.GetBytes(
                        Single.Parse(textRasterInitSpeed.Text)));           // initSpeed
                    cmd.AddRange(BitConverter.GetBytes(
                        Single.Parse(textRasterInitX.Text)));               // initX
                    cmd.AddRange(BitConverter.GetBytes(
                        Single.Parse(textRasterInitY.Text)));               // initY
                    // All text fields are read with Single.Parse before the try, so a non-numeric
                    // entry raises an exception from the handler and nothing is sent.
                    float triggerRes = Single.Parse(textRasterTrigRes.Text);
                    cmd.AddRange(BitConverter.GetBytes(triggerRes));        // hrd.tiRes
                    cmd.AddRange(BitConverter.GetBytes(triggerRes));        // hrd.niRes
                    cmd.AddRange(BitConverter.GetBytes(                     
                        (float)0));                                         // hrd.shZ
                    cmd.AddRange(BitConverter.GetBytes(
                        (float)numericRasterDwell.Value));                  // hrd.dwell
                    cmd.AddRange(BitConverter.GetBytes(
                        Single.Parse(textPulseWidth.Text)));                // hrd.dutyCycle
                    cmd.AddRange(BitConverter.GetBytes(num));               // numVectors
                    cmd.AddRange(BitConverter.GetBytes(numPerVec));         // numPerVec
                    cmd.AddRange(BitConverter.GetBytes(
                        Single.Parse(textRasterInitialSpeed.Text)));        // toInitSpeed
                    try
                    {
                        // Length is the list count, 57 bytes: 1 + 2×4 (flags, mode) + 4×4 + 2×4 +
                        // 3×4 + 2×4 (counts) + 4.
                        byte[] reply = Form1.Comm.ExecuteCommand(
                            cmd.ToArray(), (byte)cmd.Count, 128);
                        DisplayMessage(reply);
                    }
                    catch (Exception) { }
                }
                else
                {
                    // Triangle: raster data followed by explicit vectors, sent as blocks
                    List<byte> cmd = new List<byte>();
                    // Each framed packet begins with 0x80 and a length byte that counts the bytes
                    // after it; here that is the 57-byte raster command.
                    cmd.Add((byte)0x80);
                    cmd.Add((byte)57);                                      // packet length
                    cmd.Add(CM_RASTERDATA);                                 // CMD_VECTDATA
                    // This variant adds bit 12 (0x1000) to the flags, and its second word carries
                    // the per-pass count where the single packet had the mode.
                    cmd.AddRange(BitConverter.GetBytes(primAxis | 0x1000U)); // flags
                    cmd.AddRange(BitConverter.GetBytes(numPerVec));         // vectors
                    cmd.AddRange(BitConverter.GetBytes(
                        Single.Parse(textRasterSpeed.Text)));               // speed
                    cmd.AddRange(BitConverter.GetBytes(
                        Single.Parse(textRasterInitSpeed.Text)));           // initSpeed
                    cmd.AddRange(BitConverter.GetBytes(
                        Single.Parse(textRasterInitX.Text)));               // initX
                    cmd.AddRange(BitConverter.GetBytes(
                        Single.Parse(textRasterInitY.Text)));               // initY
                    float triggerRes = Single.Parse(textRasterTrigRes.Text);
                    cmd.AddRange(BitConverter.GetBytes(triggerRes));        // hrd.tiRes
                    cmd.AddRange(BitConverter.GetBytes(triggerRes));        // hrd.niRes
                    cmd.AddRange(BitConverter.GetBytes(
                        (float)0));                                         // hrd.shZ
                    cmd.AddRange(BitConverter.GetBytes(
                        (float)numericRasterDwell.Value));                  // hrd.dwell
                    cmd.AddRange(BitConverter.GetBytes(
                        Single.Parse(textPulseWidth.Text)));                // hrd.dutyCycle
                    cmd.AddRange(BitConverter.GetBytes(num));               // numVectors
                    // A zero word fills the slot that held numPerVec in the single-packet layout,
                    // keeping the packet at 57 bytes.
                    cmd.AddRange(BitConverter.GetBytes((int)0));
                    cmd.AddRange(BitConverter.GetBytes(
                        Single.Parse(textRasterInitialSpeed.Text)));        // toInitSpeed

                    // Add vectors, up to 6 per packet
                    uint remaining = numPerVec;
                    // Vectors are numbered down from the vector count to 1 while positions rise
                    // from 0 by the trigger resolution. With count 50 and resolution 1, the first
                    // vector is (50, 0.0) and the last is (1, 49.0).
                    uint vecIndex = num;
                    float position = 0f;
                    while (remaining != 0)
                    {
                        // At most six vectors per packet, so 50 vectors make eight packets of six
                        // and one packet of two.
                        uint count = (remaining <= 6) ? remaining : 6;
                        cmd.Add((byte)0x80);
                        // Length byte = the command byte plus 8 bytes per vector (index and
                        // position), e.g. 49 for six vectors.
                        cmd.Add((byte)(8 * count + 1));
                        cmd.Add(CM_ADDVECTORS);
                        for (uint k = 0; k < count; k++)
                        {
                            cmd.AddRange(BitConverter.GetBytes(vecIndex));
                            cmd.AddRange(BitConverter.GetBytes(position));
                            position += triggerRes;
                            remaining--;
                            vecIndex--;
                        }

                        // Sends the gathered packets when the vectors run out or the buffer passes
                        // 1200 bytes. The 59-byte header plus 51-byte full packets first passes
                        // that after 23 packets (1232 bytes), i.e. 138 vectors.
                        if ((remaining == 0) || (cmd.Count > 1200))
                        {
                            try
                            {
                                // A failed send is logged as No response through
                                // DisplayMessage(null).
                                byte[] reply = Form1.Comm.ExecuteCommandBlock(cmd.ToArray(), cmd.Count);
                                DisplayMessage(reply);
                                cmd.Clear();
                            }
                            catch (Exception)
                            {
                                DisplayMessage(null);
                            }
                        }
                    }
                }
            }
        }

        /*---------------------------------------------
         * XCD Joystick Send Button
         *--------------------------------------------*/
        private void buttonSendInit_Click(object sender, EventArgs e)
        {
            // Bit mask of the Commands-tab axis boxes, axis 1 in bit 0 up to axis 5 in bit 4;
            // ticking boxes 1 and 3 gives 0b00101 = 5. Most commands below carry it as their axis
            // selector.
            byte presentXCDX = (byte)((checkXcd1.Checked ? 1 : 0) | (checkXcd2.Checked ? 2 : 0) | (checkXcd3.Checked ? 4 : 0) |
                                        (checkXcd4.Checked ? 8 : 0) | (checkXcd5.Checked ? 16 : 0));
            stressTest = false;
            // Send commands
            List<byte> cmd = new List<byte>();
            // User Set Param is the only mode that addresses each axis directly; every other mode
            // builds one command for address 128.
            if (radioUserSetParams.Checked)
            {
                int index = 1;
                
                // The variable number is the list index plus 1000, so V18 gives 1018, stored
                // little-endian in bytes 1-2.
                short command = (short)(comboBoxSetParam.SelectedIndex + 1000);
                byte axis = 0;
                byte[] param = new byte[50];

                if (presentXCDX > 0)
                {
                    // Byte 0 = 3 comes before the variable number in this per-axis request; the
                    // bytes after it are rewritten for each axis.
                    param[0] = 3;
                    Array.Copy(BitConverter.GetBytes(command), 0, param, index, 2);
                    index += 2;
                    int axisBit;
                    byte[] test = new byte[4];
                    byte[] retVal = new byte[2];
                    retVal[0] = 3;
                    retVal[1] = 2;
                    for (byte i = 0; i < 5; i++)
                    {
                        // Walks bits 0-4. For each ticked axis, the float from that axis's box
                        // goes into bytes 3-6, and a 7-byte request is sent to the axis number
                        // (1-5).
                        axisBit = presentXCDX & (1 << i);
                        if (axisBit > 0)
                        {
                            // Resetting the index makes every axis overwrite the same four value
                            // bytes instead of appending to them.
                            index = 3;
                            switch (axisBit)
                            {
                                case (1):
                                    axis = 1;
                                    test = BitConverter.GetBytes(Single.Parse(textXparam.Text));
                                    break;
                                case (2):
                                    axis = 2;
                                    test = BitConverter.GetBytes(Single.Parse(textYparam.Text));
                                    break;
                                case (4):
                                    axis = 3;
                                    test = BitConverter.GetBytes(Single.Parse(textZparam.Text));
                                    break;
                                case (8):
                                    axis = 4;
                                    test = BitConverter.GetBytes(Single.Parse(textTparam.Text));
                                    break;
                                case (16):
                                    axis = 5;
                                    test = BitConverter.GetBytes(Single.Parse(textWparam.Text));
                                    break;
                            }

                            
                            Array.Copy(test, 0, param, index, 4);
                            index += 4;

                            try
                            {
                                // Here the axis number is the target address. Replies are logged
                                // one per axis, and a failed send is skipped silently.
                                retVal = Form1.Comm.ExecuteCommand(param, (byte)index, axis, 0);
                                DisplayMessage(retVal);
                            }
                            catch (Exception) { }
                        }
                    }
                }
                else
                {
                    // With no axis ticked, nothing is sent.
                    return;
                }
            }
            else
            {
                if (radioSetStageInit.Checked)
                {
                    byte homing;

                    // Maps homing list index 0-3 to codes 50, 51, 60, 61; an unselected list falls
                    // back to 50.
                    switch(comboHoming.SelectedIndex)
                    {
                        case 0:
                            homing = 50;    // Negative hard stop
                            break;
                        case 1:
                            homing = 51;    // Positive hard stop
                            break;
                        case 2:
                            homing = 60;    // Negative hard stop and index pulse
                            break;
                        case 3:
                            homing = 61;    // Positive hard stop and index pulse
                            break;
                        default:
                            homing = 50;
                            break;
                    }
                    // Three bytes: 101, the axis mask, the homing code.
                    cmd.Add((byte)101);
                    cmd.Add(presentXCDX);
                    cmd.Add(homing);
                }
                else if (radioGetStageInit.Checked)
                {
                    // The status request is the command byte alone.
                    cmd.Add((byte)102);
                }
                else if (radioSetStageZero.Checked)
                {
                    // Zero-origin here and Kill below take the axis mask as their only parameter.
                    cmd.Add((byte)103);
                    cmd.Add(presentXCDX);
                }
                else if (radioKill.Checked)
                {
                    cmd.Add((byte)105);
                    cmd.Add(presentXCDX);
                }
                else if (radioSetTrigPol.Checked)
                {
                    // Polarity is the list index: 0 for Active Low, 1 for Active High.
                    cmd.Add((byte)106);
                    cmd.Add((byte)comboTrigPol.SelectedIndex);
                }
                else if (radioJoystick.Checked)
                {
                    // Joystick command: the axis mask, then 0 for Disable or 1 for Enable.
                    cmd.Add((byte)107);
                    cmd.Add(presentXCDX);
                    cmd.Add((byte)comboJoystick.SelectedIndex);
                    // Flips the list after the command is built, so the next Send asks for the
                    // opposite state.
                    comboJoystick.SelectedIndex = comboJoystick.SelectedIndex ^ 1;
                }
                else if (radioInitJoystick.Checked)
                {
                    cmd.Add((byte)110);
                }
                else if (radioSetPos.Checked)
                {
                    // 22 bytes: command 111, the axis mask, then five floats for axes 1-5 in box
                    // order. All five are sent whatever the mask holds.
                    cmd.Add((byte)111);
                    cmd.Add(presentXCDX);
                    cmd.AddRange(BitConverter.GetBytes(Single.Parse(textPosX.Text)));
                    cmd.AddRange(BitConverter.GetBytes(Single.Parse(textPosY.Text)));
                    cmd.AddRange(BitConverter.GetBytes(Single.Parse(textPosZ.Text)));
                    cmd.AddRange(BitConverter.GetBytes(Single.Parse(textPosT.Text)));
                    cmd.AddRange(BitConverter.GetBytes(Single.Parse(textPosW.Text)));
                }
                else if (radioSetPS.Checked)
                {
                    // Builds the same 5-bit mask as presentXCDX, one bit per ticked axis box.
                    byte axesMask = 0;
                    axesMask = Convert.ToByte(checkXcd1.Checked);
                    axesMask |= (byte)(Convert.ToByte(checkXcd2.Checked) << 1);
                    axesMask |= (byte)(Convert.ToByte(checkXcd3.Checked) << 2);
                    axesMask |= (byte)(Convert.ToByte(checkXcd4.Checked) << 3);
                    axesMask |= (byte)(Convert.ToByte(checkXcd5.Checked) << 4);

                    cmd.Add((byte)64);
                    cmd.Add(axesMask);
                }
                else if (radioUpdateLoop.Checked)
                {
                    // The LED pattern is parsed as hex, and "1234" sends 0x34 then 0x12, low byte
                    // first. This parse runs outside the try, so non-hex text throws from the
                    // handler.
                    ushort ledData = Convert.ToUInt16(textLedTest.Text, 16);
                    cmd.Clear();
                    cmd.Add((byte)168);
                    cmd.Add((byte)(ledData & 0xFF));
                    cmd.Add((byte)(ledData >> 8 & 0xFF));

                    try
                    {
                        byte[] reply = Form1.Comm.ExecuteCommand(cmd.ToArray(), (byte)cmd.Count, 128);
                        DisplayMessage(reply);
                    }
                    catch (Exception) { }
                    // Sent above already, so not again below.
                    return;
                }
                else if (radioGpioTest.Checked)
                {
                    cmd.Clear();
                    cmd.Add((byte)73);
                    cmd.Add((byte)comboBoxGpioPort.SelectedIndex);
                    ushort gpo = 0;
                    try
                    {
                        // Non-hex text leaves the pattern at 0 and the send still goes ahead.
                        gpo = Convert.ToUInt16(textGpioTestWrite.Text, 16);
                    } catch (Exception) { }
                    // Write request: 72, the port index (A = 0 up to I = 8), then the 16-bit
                    // pattern, low byte first.
                    cmd.Clear();
                    cmd.Add((byte)72);
                    cmd.Add((byte)comboBoxGpioPort.SelectedIndex);
                    cmd.Add((byte)(gpo & 0xFF));
                    cmd.Add((byte)(gpo >> 8 & 0xFF));
                }
                else if (radioGetIp.Checked)
                {
                    cmd.Clear();
                    cmd.Add((byte)74);
                    try
                    {
                        byte[] reply = Form1.Comm.ExecuteCommand(cmd.ToArray(), (byte)cmd.Count, 128);
                        // Reply bytes 2-5 are the address and 6-9 the mask, one octet each; bytes
                        // 2-5 of C0 A8 01 0A show as 192.168.1.10. A missing or short reply throws
                        // inside the try and leaves both boxes unchanged.
                        byte b0 = reply[2];
                        byte b1 = reply[3];
                        byte b2 = reply[4];
                        byte b3 = reply[5];
                        byte c0 = reply[6];
                        byte c1 = reply[7];
                        byte c2 = reply[8];
                        byte c3 = reply[9];

                        textIPData.Text = b0.ToString() + "." + b1.ToString() + "." + b2.ToString() + "." + b3.ToString();
                        textMaskData.Text = c0.ToString() + "." + c1.ToString() + "." + c2.ToString() + "." + c3.ToString();
                        DisplayMessage(reply);
                    }
                    catch (Exception) { }
                    // Returns because this case has already sent and logged its own request.
                    return;
                }
                else if (radioButtonSetGpo.Checked)
                {
                    // Build Command for Writing Isolatedoutputs
                    cmd.Clear();
                    // Command 172 takes one byte, with Out0 in bit 0 up to Out4 in bit 4; testGpio
                    // uses the same command.
                    cmd.Add((byte)172);

                    byte gpo = 0;
                    gpo = Convert.ToByte(checkBoxGPO0.Checked);
                    gpo |= (byte)(Convert.ToByte(checkBoxGPO1.Checked) << 1);
                    gpo |= (byte)(Convert.ToByte(checkBoxGPO2.Checked) << 2);
                    gpo |= (byte)(Convert.ToByte(checkBoxGPO3.Checked) << 3);
                    gpo |= (byte)(Convert.ToByte(checkBoxGPO4.Checked) << 4);
                    cmd.Add(gpo);
                }
                else if (radioGetMac.Checked)
                {
                    cmd.Clear();
                    cmd.Add((byte)75);
                    try
                    {
                        byte[] reply = Form1.Comm.ExecuteCommand(cmd.ToArray(), (byte)cmd.Count, 128);
                        // Each MAC byte is printed as a decimal number, not hex, so 0x0A shows as
                        // 10, and the six are joined with dots.
                        string m0 = reply[2].ToString();
                        string m1 = reply[3].ToString();
                        string m2 = reply[4].ToString();
                        string m3 = reply[5].ToString();
                        string m4 = reply[6].ToString();
                        string m5 = reply[7].ToString();

                        textMACaddress.Text = m0.ToString() + "." + m1.ToString() + "." + m2.ToString() + "." + m3.ToString() + "." + m4.ToString() + "." + m5.ToString();
                        DisplayMessage(reply);
                    }
                    catch (Exception) { }
                    return;
                }

                // Shared send for every mode that only built cmd above; the reply is logged and
                // link errors are ignored.
                try
                {
                    byte[] reply = Form1.Comm.ExecuteCommand(cmd.ToArray(), (byte)cmd.Count, 128);
                    DisplayMessage(reply);
                }
                catch (Exception) { }
            }
        }

        /*---------------------------------------------
         * Clear Log Window Button
         *--------------------------------------------*/
        private void button1_Click(object sender, EventArgs e)
        {
            // Empties the log box only; nothing is sent to the device.
            tbData.Clear();
        }

        /*---------------------------------------------
         * Stress Test Send Button
         *--------------------------------------------*/
        private void buttonSendStress_Click(object sender, EventArgs e)
        {
            // Only resets the counters and starts timerStress. stressPacket becomes an empty
            // array, and no device request is made here.
            stressPacketsInAPack = (int)numericPackInAPack.Value;

            List<byte> sp = new List<byte>();

            labelSent.Text = "0";
            labelReceived.Text = "0";
            stressPacket = sp.ToArray();
            stressCounter = (int)numericCount.Value;
            // The interval comes from the 1-1000 numeric box and is used as the timer period in
            // milliseconds.
            timerStress.Interval = (int)numericInterval.Value;
            timerStress.Enabled = true;
            stressTest = true;
        }

        /*---------------------------------------------
         * Stress Test Timer Tick
         *--------------------------------------------*/
        private void timerStress_Tick(object sender, EventArgs e)
        {
            // Adds one pack per tick, using the label's own text as the running total; 100 ticks
            // with 4 packets per pack end at 400.
            labelSent.Text = (int.Parse(labelSent.Text) + stressPacketsInAPack).ToString();

            // Stops when the counter reaches 0. The count box minimum of 1 means at least one tick
            // always runs.
            if (--stressCounter == 0)
                timerStress.Enabled = false;
        }

        /*---------------------------------------------
         * Timer for reading Flash Vars
         *--------------------------------------------*/
        private void timerReadVars_Tick(object sender, EventArgs e)
        {
            // Polls only while the Commands tab is selected. With the designer's 300 ms interval
            // the steps run about 300 ms apart, so a full cycle takes about 900 ms.
            if (tabControl1.SelectedTab.Name == "tabPage4") {
                // Post-increment: each tick runs the step for the old value and moves the counter
                // on, and step 2 sets it back to 0.
                switch(readVarsTimer++) {
                case 0:
                    readXcdVars();
                    break;
                case 1:
                    readGpiosReg();
                    break;
                case 2:
                    // Without the auto test, this step only refreshes the input boxes.
                    if (!gpoTest) {
                        readMcuGpi(); // lights

                    } else {

                        // Order matters: the pattern is written first, the inputs are read back
                        // second and compared last, so each round checks the pattern it just
                        // wrote.
                        testGpio();
                        readMcuGpi(); // lights
                        // Any mismatch adds one to the failure count shown in the Fail Cnt box.
                        if (!checkTestGpio()) {
                            gpioFailCnt++;
                            textFailCnt.Text = gpioFailCnt.ToString();
                        }
                    }
                    readVarsTimer = 0;
                    break;
                default:
                    break;
                }
            }
        }
        
        /// <summary>
        /// Passes only when the written byte equals the inverted input bits; writing 0b01010 and
        /// reading raw 0x15 gives gpiRead 0b01010, a match.
        /// </summary>
        private bool checkTestGpio() {
              
            if (!gpoWrite.Equals(gpiRead))
                return false;

            return true;
        }

        /********************************************************
         * Auto Refresh Timer
         *******************************************************/
        private void timerUpdate_Tick(object sender, EventArgs e)
        {
            // Do nothing if not Joystick tab is active
            if (tabControl1.SelectedTab.Name != "tabJoystick") return;

            // Request: the joystick status command with 15 as its parameter, sent to address 128.
            byte[] cmd = { (byte)CM_GETJOYSTICKSTATUS, 15 };

            try
            {
                byte[] reply = Form1.Comm.ExecuteCommand(cmd, (byte)2, 128);
                // A usable reply has at least 22 bytes: two header bytes, a 4-byte flag word and
                // four floats. A short or missing reply blanks the first three boxes and both
                // buttons; the fourth box keeps its text.
                if ((reply == null) || (reply.Length < 22))
                {
                    tbJoyX.Text = "";
                    tbJoyY.Text = "";
                    tbJoyZ.Text = "";
                    checkButton1.Checked = false;
                    checkButton2.Checked = false;
                    return;
                }

                UInt32 axises = BitConverter.ToUInt32(reply, 2);
                float[] input = new float[4];
                // BlockCopy reinterprets bytes 6-21 as four floats, in reply order.
                System.Buffer.BlockCopy(reply, 6, input, 0, 16);

                tbJoyX.Text = input[0].ToString();
                tbJoyY.Text = input[1].ToString();
                tbJoyZ.Text = input[2].ToString();
                tbJoyT.Text = input[3].ToString();

                // Flag bits 4 and 5 (0x10 and 0x20) drive the two button boxes.
                checkButton1.Checked = ((axises & 0x10) != 0);
                checkButton2.Checked = ((axises & 0x20) != 0);
 
            }
            catch (Exception) { }
        }

        /*------------------------------------------------
         * Manage Refresh Timer: should be active only on
         * Joystick Tab
         *-----------------------------------------------*/
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs on every tab change: the joystick timer runs only on its own tab, and the
            // variable timer only on the Commands tab.
            if (tabControl1.SelectedTab.Name == "tabJoystick")
            {
                timerUpdate.Start();
            } else {
                timerUpdate.Stop();
                if (tabControl1.SelectedTab.Name == "tabPage4")
                {
                    // Stop then Start restarts the countdown, so the first poll after returning to
                    // the tab comes one full interval later.
                    timerReadVars.Stop();
                    timerReadVars.Start();
                } else
                    timerReadVars.Stop();
            }
        }

        /*------------------------------------------------
         * Build Flashable Parameters data table: should
         * be done after connection
         *-----------------------------------------------*/
        private void FlashVarTableBuild()
        {
            // Create data table
            tblFlashVars = new DataTable();

            // Add columns
            tblFlashVars.Columns.Add("Name", typeof(string));
            // Five value columns are created, but the rows below fill only X, Y and Z, so T and W
            // stay empty.
            tblFlashVars.Columns.Add("X", typeof(float));
            tblFlashVars.Columns.Add("Y", typeof(float));
            tblFlashVars.Columns.Add("Z", typeof(float));
            tblFlashVars.Columns.Add("T", typeof(float));
            tblFlashVars.Columns.Add("W", typeof(float));

            // Get tables
            Compiler.GetVarList(out nameFlashVars, out idFlashVars, (ushort)4101, (ushort)64);
            // Row 0 is replaced by the fixed id 900; its grid cells show pv900 rather than table
            // values.
            nameFlashVars[0] = "900";
            idFlashVars[0] = 900;

            // Fill items
            tblFlashVars.Rows.Add(new object[] {nameFlashVars[0], 0, 0, 0});
            // Rows from 1 on take their defaults from defaultVals, with the variable id as row
            // index and columns 0-2 as X, Y, Z.
            for (int i = 1; i < idFlashVars.Length; i++)
            {
                tblFlashVars.Rows.Add(new object[] {nameFlashVars[i], 
                                      defaultVals[(int)idFlashVars[i], 0], 
                                      defaultVals[(int)idFlashVars[i], 1], 
                                      defaultVals[(int)idFlashVars[i], 2]});
            }
            // Bind with grid
            dgvFlashVars.DataSource = tblFlashVars;

            // Name column: fitted to its content, coloured like the headers, read-only and not
            // sortable.
            dgvFlashVars.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dgvFlashVars.Columns[0].DefaultCellStyle.BackColor = dgvFlashVars.ColumnHeadersDefaultCellStyle.BackColor;
            dgvFlashVars.Columns[0].ReadOnly = true;
            dgvFlashVars.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;

            // X, Y and Z are editable, limited to 12 characters and shown with 7 significant
            // digits (G7); T and W get no settings here.
            dgvFlashVars.Columns[1].ReadOnly = false;
            dgvFlashVars.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgvFlashVars.Columns[1].DefaultCellStyle.Format = "G7";
            ((DataGridViewTextBoxColumn)dgvFlashVars.Columns[1]).MaxInputLength = 12;
            dgvFlashVars.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;

            dgvFlashVars.Columns[2].ReadOnly = false;
            dgvFlashVars.Columns[2].SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvFlashVars.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgvFlashVars.Columns[2].DefaultCellStyle.Format = "G7";
            ((DataGridViewTextBoxColumn)dgvFlashVars.Columns[2]).MaxInputLength = 12;

            dgvFlashVars.Columns[3].ReadOnly = false;
            dgvFlashVars.Columns[3].SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvFlashVars.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgvFlashVars.Columns[3].DefaultCellStyle.Format = "G7";
            ((DataGridViewTextBoxColumn)dgvFlashVars.Columns[3]).MaxInputLength = 12;
        }

        /// <summary>
        /// Display hook for the Parameters grid: the name column is left alone, row 0 shows pv900,
        /// and NaN values show blank.
        /// </summary>
        private void dgvFlashVars_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Do not apply formatting for first column and header
            if (e.ColumnIndex <= 0) return;

            // Row 0, column c shows pv900[c-1] as 8 hex digits, e.g. 0x11000 appears as 00011000.
            if (e.RowIndex == 0)
            {
                // The address
                e.Value = pv900[e.ColumnIndex-1].ToString("X8");
                e.FormattingApplied = true;
            }
            else if ((e.Value != null) && (Single.IsNaN((float)(e.Value))))
            {
                // NotANumber blanking
                e.Value = "";
                e.FormattingApplied = true;
            }
        }

        /// <summary>
        /// Mirrors dgvFlashVars_CellFormatting so edits round-trip: a blank value cell stores NaN,
        /// which formatting shows blank again.
        /// </summary>
        private void dgvFlashVars_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            // Do not apply parsing for first column
            if (e.ColumnIndex <= 0) return;

            // Row 0 text is parsed as hex into pv900, and the cell itself stores 0. Typing 11000
            // sets 0x11000, while btWrite_Click still reads 0 from that row.
            if (e.RowIndex == 0)
            {
                // The address
                pv900[e.ColumnIndex - 1] = Convert.ToUInt32((string)e.Value, 16);
                e.Value = 0;
                e.ParsingApplied = true;
            }
            else if (e.Value.ToString().Trim() == "")
            {
                // Empty value
                e.Value = Single.NaN;
                e.ParsingApplied = true;
            }
        }

        /*---------------------------------------------
         * Write Flash Vars
         *--------------------------------------------*/
        private void btWrite_Click(object sender, EventArgs e)
        {
            // Columns for XCD0, XCD1 and XCD2
            float[] param = new float[idFlashVars.Length];
            // Saves the current I2cAddr, because the loop retargets it for each column; it is
            // restored after the third write.
            byte axis = Form1.Comm.I2cAddr;
            for (int j = 0; j < 3; j++)
            {
                for(int i = 0; i < param.Length; i++)
                {
                    // Takes column j+1 of every row, row 0 included, so param stays index-aligned
                    // with idFlashVars.
                    param[i] = (float)(tblFlashVars.Rows[i][j+1]);
                }
                // Write it
                Form1.Comm.I2cAddr = (byte)(j+1);
                // Column X goes to address 1, Y to 2 and Z to 3.
                Form1.Comm.WriteVars(idFlashVars, param);
            }
            Form1.Comm.I2cAddr = axis;
        }

        /*---------------------------------------------
         * Write XCDs
         *--------------------------------------------*/
        private void buttonXCDsSave_Click(object sender, EventArgs e)
        {   
            // Check IP settings
            IPAddress adr; 
            // Input checks come first, each showing a message and returning before anything is
            // sent: IP address, mask, licence length, serial range.
            if (!IPAddress.TryParse(textIpAddress.Text, out adr))
            {
                MessageBox.Show("Invalid IP Address", "Error", 
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            IPAddress mask;
            if (!IPAddress.TryParse(textIpMask.Text, out mask))
            {
                MessageBox.Show("Invalid Net Mask", "Error", 
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Check license length
            byte[] lic = new byte[MaxLicense];
            // The limit is checked on the encoded bytes, which is what fills the 60-byte licence
            // area.
            lic = System.Text.Encoding.ASCII.GetBytes(textLicense.Text);
            if (lic.Length > MaxLicense)
            {
                MessageBox.Show("Maximum length of License text is 60 characters", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Get inserts
            ushort inserts = 0;
            // Insert and limit words use bit 0 for axis 1 up to bit 4 for axis 5, the layout
            // FormNdtrm_Load decodes.
            inserts |= (ushort)Convert.ToByte(checkBoxInsert1.Checked);
            inserts |= (ushort)(Convert.ToByte(checkBoxInsert2.Checked) << 1);
            inserts |= (ushort)(Convert.ToByte(checkBoxInsert3.Checked) << 2);
            inserts |= (ushort)(Convert.ToByte(checkBoxInsert4.Checked) << 3);
            inserts |= (ushort)(Convert.ToByte(checkBoxInsert5.Checked) << 4);

            // Get boxSerialNumber
            uint hwbox = 0;
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.No;
            try
            {
                // Convert.ToUInt32 throws on empty, negative or non-numeric text, which the catch
                // reports. Values above 99999999 are refused so the number fits the 8 digits
                // FormNdtrm_Load shows.
                hwbox = Convert.ToUInt32(serialNumBox.Text);
                if (hwbox > 99999999)
                {
                    result = MessageBox.Show("The Serail Number should be 1..99999999", "Error",
                                System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return;
                }
            }
            catch (Exception) {
                result = MessageBox.Show("The Serail Number should be 1..99999999", "Error",
                                System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Exclamation);
                return;
            }

            // Get limits
            ushort limits = 0;
            limits |= (ushort)Convert.ToByte(checkBoxXCD1Limit.Checked);
            limits |= (ushort)(Convert.ToByte(checkBoxXCD2Limit.Checked) << 1);
            limits |= (ushort)(Convert.ToByte(checkBoxXCD3Limit.Checked) << 2);
            limits |= (ushort)(Convert.ToByte(checkBoxXCD4Limit.Checked) << 3);
            limits |= (ushort)(Convert.ToByte(checkBoxXCD5Limit.Checked) << 4);

            // Nothing is written unless the user answers Yes.
            result = MessageBox.Show("You are going to change the XCDX Configuration!\rAre You Sure?", "Warning",
                                        System.Windows.Forms.MessageBoxButtons.YesNo,
                                        System.Windows.Forms.MessageBoxIcon.Exclamation);
            if(result == System.Windows.Forms.DialogResult.Yes)
            {
                // Save Flash!
                try
                {
                    // Starts from all 0xFF, so bytes 16-19 and unused licence bytes keep that
                    // value, which FormNdtrm_Load trims from the licence.
                    for (int i = 0; i < flash2.Length; i++) flash2[i] = 255;

                    // Write IpData
                    Buffer.BlockCopy(adr.GetAddressBytes(), 0, flash2, 0, 4);
                    Buffer.BlockCopy(mask.GetAddressBytes(), 0, flash2, 4, 4);
                    // Inserts go to bytes 8-9, limits to 10-11 and the serial to 12-15, each
                    // little-endian, then the licence from byte 20.
                    Buffer.BlockCopy(BitConverter.GetBytes((short)inserts), 0, flash2, ConfigSize - 12, 2);
                    Buffer.BlockCopy(BitConverter.GetBytes((short)limits), 0, flash2, ConfigSize - 10, 2);
                    Buffer.BlockCopy(BitConverter.GetBytes(hwbox), 0, flash2, ConfigSize - 8, 4);
                    Buffer.BlockCopy(lic, 0, flash2, ConfigSize, lic.Length);

                    byte[] cmd = new byte[100];
                    byte[] reply;
                    // Erase Flash 2
                    cmd[0] = 0x50; cmd[1] = 2;
                        // The erase has to succeed before the write. A missing reply or a status
                        // other than 1 stops the save, and the catch below shows the message.
                        reply = Form1.Comm.ExecuteCommand(cmd, 2, 128, 5000);
                        if ((reply == null) || (reply[1] != 1))
                            throw new Exception("Cannot write to Flash 2");
        
                    // Write Flash 2
                    cmd[0] = 0x4e; cmd[3] = 0; cmd[2] = 0;
                        // The write reuses the erase buffer, so byte 1 still holds 2; bytes 2-3
                        // are 0 and the 80 bytes of flash2 follow, 84 bytes in all.
                        Buffer.BlockCopy(flash2, 0, cmd, 4, MaxFlashSizeWrite);
                        // The write must also return status 1; otherwise the catch shows the same
                        // failure text.
                        reply = Form1.Comm.ExecuteCommand(cmd, 84, 128);
                        if ((reply == null) || (reply[1] != 1))
                            throw new Exception("Cannot write to Flash 2");
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }     
        }

        /*-----------------------------------------------------
         * Upgrade (tab)
         *----------------------------------------------------*/
        private void buttonUpgradeBrowse_Click(object sender, EventArgs e)
        {
            // Copies the chosen path into the script box only on OK; cancelling keeps the earlier
            // path.
            if (openFileDialogUpgradeScript.ShowDialog() == DialogResult.OK)
            {
                texUpgradeScript.Text = openFileDialogUpgradeScript.FileName;
            }
        }

        private void buttonUpgrade_Click(object sender, EventArgs e)
        {
            // After confirmation, sends 0xa5 with parameter 0, runs the script, then sends 0xa5
            // with parameter 1 whether the upgrade succeeded or failed.
            if (MessageBox.Show("You are about to start firmware upgrade.\r\nContinue?", 
                        "Upgrade firmware", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                // Read pipeline for safety reasons
                byte[] cmd = { 0xa5, 0};
                try {                
                    // The first request must return status 1, or the script is not started and the
                    // failure is shown.
                    byte[] reply = Form1.Comm.ExecuteCommand(cmd, 2, 128, 500);
                    if ((reply == null) || (reply[1] != 1))
                        throw new Exception("Cannot communicate with XCDX");               
                    // Upgrade throws on any script, file or device error, landing in the catch
                    // that logs and shows it.
                    Upgrade(texUpgradeScript.Text);
                    DisplayText("Upgrade finished succesfully");
                }
                catch (Exception E) { 
                    DisplayText("Upgrade failed");
                    MessageBox.Show(E.Message, "Upgrade error");
                }

                cmd[1] = 1;
                byte[] reply1 = Form1.Comm.ExecuteCommand(cmd, 2, 128, 500);
            }
        }

        /// <summary>
        /// Runs the script line by line. Each line names a target (:CPU or :XCD1 to :XCD5) followed
        /// by image files, which are decoded, joined and loaded onto that target. Any error throws
        /// with the 1-based line number, and later lines are not run.
        /// </summary>
        private void Upgrade(string scriptFile)
        {
            // Read script file
            string[] script = File.ReadAllLines(scriptFile);

            // Interpret it
            int i = 0;
            while (i < script.Length)
            {
                // Each trimmed line is echoed to the log before it is checked, so the log shows
                // how far the script got.
                string line = script[i].Trim();

                DisplayText(line);

                // Ignore blank lines and comments
                if ((line == "") || (line.Length >= 2) && (line[0] == '/') && (line[1] == '/'))
                {
                    i++;
                    continue;
                }

                // Should start with ':' command packet
                if (line[0] != ':')
                    throw new Exception("Error in script line " + (i + 1).ToString());

                // Separate script word
                string[] words = line.Split(new char[0], 
                    StringSplitOptions.RemoveEmptyEntries);

                // Get command code
                int cc = Array.IndexOf(UpgradeScriptCommand, words[0]);
                // The target code is the position in UpgradeScriptCommand: 0 for :CPU, 1-5 for
                // :XCD1 to :XCD5. Matching is exact and case-sensitive.
                if (cc < 0)
                    throw new Exception("Error in script line " + (i + 1).ToString());

                // Read image file(s)
                List<byte> bImage = new List<byte>();
                // Files after the target are read until a word starting with //. For ":XCD2 a.hex
                // b.s19 // note", a.hex then b.s19 are loaded for target 2.
                for (int j = 1; j < words.Length; j++)
                {
                    // Ignore comments inside a command string
                    if ((words[j].Length >= 2) && (words[j][0] == '/') && 
                        (words[j][1] == '/'))
                        break;

                    // Select reader for hex and s19 files
                    byte[] buf;
                    // The extension is lower-cased, so .HEX and .S19 are accepted too. Paths are
                    // taken relative to the script's folder, and any other extension is a script
                    // error.
                    string ext = Path.GetExtension(words[j]).ToLower();
                    if (ext == ".hex")
                    {
                        // The second argument is true for XCD targets, which switches the hex
                        // reader to pair-swapped bytes and word addressing.
                        buf = ReadHexFile(Path.Combine(Path.GetDirectoryName(scriptFile), words[j]), (cc > 0));
                    } else if (ext == ".s19")
                    {
                        buf = ReadS19File(Path.Combine(Path.GetDirectoryName(scriptFile), words[j]), (cc > 0));
                    } else
                        throw new Exception("Error in script line " + (i + 1).ToString());

                    bImage.AddRange(buf);
                }
                byte[] image = bImage.ToArray();

                byte[] cmd = new byte[60];
                if (cc == 0)
                {
                    // Connected CPU: load bootloader
                    DisplayText("   Downloading CPU memory pattern...");
                    // CPU path: the image is loaded first, then the upgrade command goes out with
                    // 0, the image length and 0 as 32-bit fields (14 bytes); its reply is not
                    // checked.
                    DownloadPattern(image);

                    DisplayText("   Upgrading CPU...");
                    // Initiate upgrade CPU
                    cmd[0] = CM_UPGRADECPU;
                    cmd[1] = 5;
                    Buffer.BlockCopy(BitConverter.GetBytes((UInt32)0), 0, cmd, 2, 4);
                    Buffer.BlockCopy(BitConverter.GetBytes((UInt32)(image.Length)), 0, cmd, 6, 4);
                    Buffer.BlockCopy(BitConverter.GetBytes((UInt32)0), 0, cmd, 10, 4);
                    byte[] rplRestart = Form1.Comm.ExecuteCommand(cmd, 14, STM_ID, 2000);

                    // Check if ready
                    int tout = 0;
                    // Waits for the CPU to answer a one-byte 0x13 request; after 61 unanswered
                    // attempts (tout 0 to 60) the upgrade fails.
                    for (; ; )
                    {
                        cmd[0] = 0x13;
                        if (Form1.Comm.ExecuteCommand(cmd, 1, STM_ID, 1000) != null)
                            break;
                        if (tout == 60)
                            throw new Exception("Restart failure " + (i + 1).ToString());
                        tout++;
                    }
                }
                else
                {
                    // Unconnected XCDX: load bootloader
                    // Read bootloader
                    byte[] boot = File.ReadAllBytes(
                        Path.Combine(Path.GetDirectoryName(scriptFile), "SBOOT_28035.B00"));

                    // Load it
                    DisplayText("   Downloading XCD" + cc.ToString() + " bootloader...");
                    // XCD path: the fixed bootloader file from the script's folder is loaded
                    // first, then the download command hands it to target cc. Each step from here
                    // needs a status 1 reply.
                    DownloadPattern(boot);

                    // Initiate upgrade XCD
                    cmd[0] = CM_DONLOADBOOTXCD;
                    cmd[1] = 5;
                    cmd[2] = (byte)cc;
                    Buffer.BlockCopy(BitConverter.GetBytes((UInt32)0), 0, cmd, 3, 4);
                    Buffer.BlockCopy(BitConverter.GetBytes((UInt32)(boot.Length)), 0, cmd, 7, 4);
                    // 11 bytes: the command, 5, the target number, a zero start word and the
                    // bootloader length.
                    byte[] rpl = Form1.Comm.ExecuteCommand(cmd, 11, STM_ID, 20000); // Increased timeout for S2E
                    if ((rpl == null) || (rpl[1] != 1))
                        throw new Exception("Failure, script line " + (i + 1).ToString());

                    // Load XCD image into RAM
                    cmd[0] = 0x13;
                    DisplayText("   Downloading XCD" + cc.ToString() + " memory pattern...");
                    // The image is then loaded with the same chunking and checksum, and the
                    // upgrade command repeats the layout with the image length.
                    DownloadPattern(image);

                    // Initiate upgrade XCD
                    DisplayText("   Upgrading XCD" + cc.ToString() + "...");
                    cmd[0] = CM_UPGRADEXCD;
                    cmd[1] = 5;
                    cmd[2] = (byte)cc;
                    Buffer.BlockCopy(BitConverter.GetBytes((UInt32)0), 0, cmd, 3, 4);
                    Buffer.BlockCopy(BitConverter.GetBytes((UInt32)(image.Length)), 0, cmd, 7, 4);
                    rpl = Form1.Comm.ExecuteCommand(cmd, 11, STM_ID, 20000);  // increased for S2E
                    if ((rpl == null) || (rpl[1] != 1))
                        throw new Exception("Failure, script line " + (i + 1).ToString());

                    // Restart XCD
                    DisplayText("   Restarting XCD" + cc.ToString() + "...");
                    // The restart sends only the first three bytes, reusing byte 1 (5) and byte 2
                    // (the target number) from the upgrade command.
                    cmd[0] = CM_RESTARTXCD;
                    rpl = Form1.Comm.ExecuteCommand(cmd, 3, STM_ID, 10000);
                    if ((rpl == null) || (rpl[1] != 1))
                        throw new Exception("Failure, script line " + (i + 1).ToString());

                    // Request platform
                    cmd[0] = 0x13;
                    // Finally, 0x13 is sent to the target's own address cc, and a status 1 reply
                    // confirms the target is back.
                    rpl = Form1.Comm.ExecuteCommand(cmd, 1, (byte)cc);
                    if ((rpl == null) || (rpl[1] != 1))
                        throw new Exception("Failure, script line " + (i + 1).ToString());
                }

                i++;
            }
        }

        /// <summary>
        /// Decodes an Intel HEX file into a sequence of blocks, each a 32-bit total length (data +
        /// 8), a 32-bit address and the data. A start-address record adds a 12-byte block with
        /// address 0xFFFFFFFF. Piccolo swaps each byte pair in data records and counts addresses in
        /// 16-bit words.
        /// </summary>
        private byte[] ReadHexFile(string fileName, bool Piccolo)
        {
            // Read hex-file
            string[] lines = File.ReadAllLines(fileName);

            // Decode it
            List<byte> output = new List<byte>();
            // block gathers contiguous data; blockAddr is its start, and startAddr is the address
            // the next record must have to continue it.
            List<byte> block = new List<byte>();
            UInt32 startAddr = 0;
            UInt32 addr = 0;
            UInt32 blockAddr = 0;
            for (int k = 0; k < lines.Length; k++)
            {
                string line = lines[k].Trim();
                // Every line must begin with ':'. This and the checksum and record-type checks
                // below throw with the file name and the 1-based line number.
                if (line[0] != ':')
                    throw new Exception("Error in hex file " + 
                        Path.GetFileName(fileName) + ", line " + (k+1).ToString());
 
                // Sums every record byte except the checksum; the record is valid when the low
                // byte of the sum's two's complement equals the last byte. For :0300300002337A1E
                // the sum is 0xE2, and 0x100 - 0xE2 = 0x1E.
                UInt16 checkSum = 0;

                // length
                byte byteCount = Convert.ToByte(line.Substring(1, 2), 16);
                checkSum += byteCount;

                // address
                byte hi = Convert.ToByte(line.Substring(3, 2), 16);
                checkSum += hi;
                // Full address = the upper 16 bits from the last type 4 record plus the record's
                // 16-bit offset.
                UInt32 curAddr = addr + (((UInt32)hi) << 8);
                byte lo = Convert.ToByte(line.Substring(5, 2), 16);
                checkSum += lo;
                curAddr += lo;

                // record type
                byte recordType = Convert.ToByte(line.Substring(7, 2), 16);
                checkSum += recordType;

                // data
                byte[] data = new byte[byteCount];
                for (int j = 0; j < byteCount; j++)
                {
                    lo = Convert.ToByte(line.Substring(9 + j * 2, 2), 16);
                    checkSum += lo;
                    // In Piccolo mode, data bytes are stored pair-swapped, so 11 22 33 44 becomes
                    // 22 11 44 33; other record types keep their order.
                    data[(Piccolo && (recordType == 0)) ? j ^ 1 : j] = lo;
                }

                // check sum
                if ((Byte)(0x100-(checkSum & 0xFF)) != 
                    Convert.ToByte(line.Substring(9 + byteCount * 2, 2), 16))
                    throw new Exception("Error in hex file " + 
                        Path.GetFileName(fileName) + ", line " + (k + 1).ToString());

                // Finish previous data block if needed
                if ((recordType != 0) && (block.Count > 0))
                {
                    // A non-data record closes the open block and resets startAddr to 0, so the
                    // next data record normally opens a new block at its own address.
                    output.AddRange(BitConverter.GetBytes((UInt32)(block.Count + 8)));
                    output.AddRange(BitConverter.GetBytes(blockAddr));
                    output.AddRange(block);
                    block.Clear();
                    startAddr = 0;
                }

                switch(recordType)
                {
                    // Data
                    case 0:
                        // A record at the expected address extends the block, a gap of one address
                        // is padded, and any other gap closes the block and opens a new one at
                        // curAddr.
                        if (curAddr != startAddr)
                        {
                            if (curAddr - startAddr == 1)
                            {
                                // A gap of exactly one address is padded with 0xFF (two bytes, one
                                // word, in Piccolo mode) so the block stays contiguous.
                                block.Add(0xff);
                                if (Piccolo)
                                    block.Add(0xff);
                                startAddr++;
                            } else
                            {
                                // Add block
                                if (block.Count > 0)
                                {
                                    output.AddRange(BitConverter.GetBytes((UInt32)(block.Count + 8)));
                                    output.AddRange(BitConverter.GetBytes(blockAddr));
                                    output.AddRange(block);
                                    block.Clear();
                                }
                                // Byte-mode example: 16 bytes at 0x100 leave startAddr at 0x110. A
                                // record at 0x200 then writes a block of length 24 at 0x100 and
                                // opens a new one at 0x200.
                                blockAddr = curAddr;
                                startAddr = curAddr;
                            }
                        }

                        block.AddRange(data);
                        // Piccolo addresses count words, so 16 data bytes advance startAddr by 8.
                        if (Piccolo)
                            startAddr += (UInt32)byteCount / 2;
                        else
                            startAddr += byteCount;
                        break;

                    // End of file
                    case 1:
                        // The end record must be the last line; the open block was already written
                        // by the flush above.
                        if (k != lines.Length - 1)
                            throw new Exception("Error in hex file " + 
                                Path.GetFileName(fileName) + ", line " + (k + 1).ToString());
                        break;

                    // Extended linear address
                    case 4:
                        // Update hi of address
                        if (byteCount != 2)
                            throw new Exception("Error in hex file " + 
                                Path.GetFileName(fileName) + ", line " + (k + 1).ToString());
                        // Type 4 sets address bits 16-31 from its two data bytes, e.g. 00 08 gives
                        // 0x00080000.
                        addr = ((UInt32)data[0] << 24) | ((UInt32)data[1] << 16); 
                        break;

                    // Start of file
                    case 5:
                        if(byteCount != 4)
                            throw new Exception("Error in hex file " + 
                                Path.GetFileName(fileName) + ", line " + (k + 1).ToString());

                        // Start record: a 12-byte block with address 0xFFFFFFFF, then the four
                        // data bytes reversed, so 00 00 01 23 is stored as 23 01 00 00.
                        output.AddRange(BitConverter.GetBytes((UInt32)(12)));
                        output.AddRange(BitConverter.GetBytes((UInt32)0xffffffff));
                        for (int j = 0; j < 4; j++)
                            output.Add(data[3 - j]);
                        break;

                    default:
                        throw new Exception("Error in hex file " + 
                            Path.GetFileName(fileName) + ", line " + (k + 1).ToString());
                }
            }

            // The output holds only blocks closed by a later record; the end record normally
            // closes the last one.
            return output.ToArray();
        }

        /// <summary>
        /// Wraps the body from FlashData.DecodeS19 in one block with the ReadHexFile header layout:
        /// the total length (body + 8), then endAddr as the address word.
        /// </summary>
        private byte[] ReadS19File(string fileName, bool Piccolo)
        {
            // Read s19-file
            string[] lines = File.ReadAllLines(fileName);
            UInt32 startAddr;
            UInt32 endAddr;
            byte[] body = FlashData.DecodeS19(lines, out startAddr, out endAddr);
            byte[] cal = new byte[body.Length + 8];
            System.Buffer.BlockCopy(BitConverter.GetBytes(cal.Length), 0, cal, 0, 4);
            System.Buffer.BlockCopy(BitConverter.GetBytes(endAddr), 0, cal, 4, 4);
            System.Buffer.BlockCopy(body, 0, cal, 8, body.Length);
            return cal;
        }

        /// <summary>
        /// Loads a byte array into device RAM as framed write packets of at most 40 bytes, batched
        /// into blocks just over 1200 bytes. It then asks the device to check the whole length
        /// against a Compiler.Adler32 checksum, and any bad reply throws Download error.
        /// </summary>
        private void DownloadPattern(byte[] pattern)
        {
            byte[] cmd = new byte[1300];
            byte[] rpl = null;

            // Download pattern
            int remCount = pattern.Length;
            int ptr = 0;
            UInt16 adr = 0;
            while (remCount > 0)
            {
                // Chunks are MaxFlashSizeWrite/2 = 40 bytes, so 100 bytes give chunks of 40, 40
                // and 20 with indexes 0, 1 and 2.
                int curCount = (remCount < MaxFlashSizeWrite/2) 
                    ? remCount : MaxFlashSizeWrite/2;
                // Packet: 0x80, the length (data + 4), 0x74 (116, the CM_DATAWRITE value), 5, a
                // 16-bit chunk index, then the data.
                cmd[ptr++] = (byte)0x80;
                cmd[ptr++] = (byte)(curCount + 4);
                cmd[ptr++] = (byte)0x74;
                cmd[ptr++] = (byte)5;
                Buffer.BlockCopy(BitConverter.GetBytes(adr), 0, cmd, ptr, 2);
                ptr += 2;
                // The source offset is the chunk index times 40, so the index field alone places
                // each chunk.
                Buffer.BlockCopy(pattern, MaxFlashSizeWrite / 2 * adr, cmd, ptr, curCount);
                ptr += curCount;
                remCount -= curCount;
                adr++;

                // A full packet takes 46 bytes, so a block is sent after 27 of them (1242 bytes);
                // the 1300-byte buffer leaves room for that last packet.
                if ((remCount == 0) || (ptr > 1200))
                {
                    rpl = Form1.Comm.ExecuteCommandBlock(cmd, ptr);

                    // Reply bytes 6 and 7 must both be 0 for the block to count as accepted.
                    if ((rpl == null) || (rpl[6] != 0) || (rpl[7] != 0))
                        throw new Exception("Download error ");

                    ptr = 0;
                }
            }

            // Check sum
            cmd[0] = (byte)0x76;
            // Checksum request: 0x76 (118, the CM_DATACHECKSUM value), 5, then the total length
            // and the checksum as 32-bit values, 10 bytes. Status 1 means the device's checksum
            // agrees.
            cmd[1] = (byte)5;
            Buffer.BlockCopy(BitConverter.GetBytes((UInt32)pattern.Length), 0, cmd, 2, 4);
            UInt32 sum = Compiler.Adler32(pattern, 0, pattern.Length);
            Buffer.BlockCopy(BitConverter.GetBytes(sum), 0, cmd, 6, 4);

            rpl = Form1.Comm.ExecuteCommand(cmd, 10, 128);
            if ((rpl == null) || (rpl[1] != 1))
                throw new Exception("Download error ");
        }

        private void tabPage4_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Step 1 of the polling cycle: sends 73 with the selected port index and shows reply bytes
        /// 4-5 as four hex digits. Every reply is also logged, so the log gains a line each cycle.
        /// </summary>
        private void readGpiosReg() {
            // Get GPIOs values
            List<byte> cmd = new List<byte>();
            cmd.Clear();
            cmd.Add((byte)73);
            cmd.Add((byte)comboBoxGpioPort.SelectedIndex);
            try
            {
                // A missing or short reply throws when the value is read, and the box keeps its
                // old value.
                byte[] reply = Form1.Comm.ExecuteCommand(cmd.ToArray(), (byte)cmd.Count, 128);
                DisplayMessage(reply);

                // Get correct GPIO for Isolatedoutputs
                UInt16 gpo = BitConverter.ToUInt16(reply, 4);

                textGpioTestRead.Text = gpo.ToString("X4");
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Alternates the output pattern between 0b01010 and 0b10101 on each call, starting with
        /// 0b01010, writes it with command 172 and mirrors it on the Out boxes.
        /// </summary>
        private void testGpio() {
            // Build Command for Writing Isolatedoutputs
            List<byte> cmd = new List<byte>();
            cmd.Clear();
            cmd.Add((byte)172);

            gpoWrite = 0;

            if (gpioTestState) {
                gpoWrite = 0b10101;
                gpioTestState = false;
            } else {
                gpoWrite = 0b01010;
                gpioTestState = true;
            }
            cmd.Add(gpoWrite);
            // The boxes are updated before the send, so they show the pattern even when the write
            // fails.
            UpdateGpOBox(gpoWrite);
            
            try
            {
                byte[] reply = Form1.Comm.ExecuteCommand(cmd.ToArray(), (byte)cmd.Count, 128);
                DisplayMessage(reply);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Bits 0 to 4 of gpo tick Out0 to Out4; higher bits are ignored.
        /// </summary>
        private void UpdateGpOBox(byte gpo) {
            if ((gpo & 0x01) > 0)
                checkBoxGPO0.Checked = true;
            else
                checkBoxGPO0.Checked = false;

            if ((gpo & 0x02) > 0)
                checkBoxGPO1.Checked = true;
            else
                checkBoxGPO1.Checked = false;

            if ((gpo & 0x04) > 0)
                checkBoxGPO2.Checked = true;
            else
                checkBoxGPO2.Checked = false;

            if ((gpo & 0x08) > 0)
                checkBoxGPO3.Checked = true;
            else
                checkBoxGPO3.Checked = false;

            if ((gpo & 0x10) > 0)
                checkBoxGPO4.Checked = true;
            else
                checkBoxGPO4.Checked = false;
        }

        /// <summary>
        /// Reads the isolated inputs with command 173 from reply bytes 2-3. The inputs are treated
        /// as active low: a 0 bit ticks its In box.
        /// </summary>
        private void readMcuGpi() {
            // Read isolatedinputs
            List<byte> cmd = new List<byte>();
            cmd.Clear();
            cmd.Add((byte)173);
            try {
                byte[] reply = Form1.Comm.ExecuteCommand(cmd.ToArray(), (byte)cmd.Count, 128);
                DisplayMessage(reply);

                // Get correct GPIO for Isolatedinputs
                UInt16 gpi = BitConverter.ToUInt16(reply, 2);

                // gpiRead keeps the inverted low five bits for comparison with the written
                // pattern; raw 0x1E gives 0b00001, with only In0 ticked.
                gpiRead = (byte)gpi;

                // Invert bits
                gpiRead = (byte)(~gpiRead & 0b011111);

                if ((gpi & 0x01) > 0)
                    checkBoxGPI0.Checked = false;
                else
                    checkBoxGPI0.Checked = true;

                if ((gpi & 0x02) > 0)
                    checkBoxGPI1.Checked = false;
                else
                    checkBoxGPI1.Checked = true;

                if ((gpi & 0x04) > 0)
                    checkBoxGPI2.Checked = false;
                else
                    checkBoxGPI2.Checked = true;

                if ((gpi & 0x08) > 0)
                    checkBoxGPI3.Checked = false;
                else
                    checkBoxGPI3.Checked = true;

                if ((gpi & 0x10) > 0)
                    checkBoxGPI4.Checked = false;
                else
                    checkBoxGPI4.Checked = true;

            } catch (Exception) { }
        }

        /// <summary>
        /// Step 0 of the polling cycle: reads the selected variable from each ticked axis and
        /// blanks the boxes of unticked axes.
        /// </summary>
        private void readXcdVars() {
            byte presentXCDX = (byte)((checkXcd1.Checked ? 1 : 0) | (checkXcd2.Checked ? 2 : 0) | (checkXcd3.Checked ? 4 : 0) |
                                        (checkXcd4.Checked ? 8 : 0) | (checkXcd5.Checked ? 16 : 0));

            // Read 
            short command = (short)(comboBoxReadParam.SelectedIndex);
            // With no axis ticked, every box is cleared and no read is made.
            if (presentXCDX == 0) {
                textBoxReadX.Text = "";
                textBoxReadY.Text = "";
                textBoxReadZ.Text = "";
                textBoxReadT.Text = "";
                textBoxReadW.Text = "";
            }

            if (presentXCDX > 0) {
                // The variable number is the list index plus 1000, as in the User Set Param
                // request, so V18 is read as 1018.
                command += 1000;
                int axisBit;
                for (byte i = 0; i < 5; i++)
                {
                    axisBit = presentXCDX & (1 << i);
                    if (axisBit > 0)
                    {
                        switch (axisBit)
                        {
                            case (1):
                                try
                                {
                                    // Bit i reads from axis i+1; a read error blanks that box
                                    // instead of leaving an old value.
                                    float returnValue = Form1.Comm.ReadVarAxis(command, (byte)(i+1));
                                    textBoxReadX.Text = returnValue.ToString();

                                } catch(Exception)
                                {
                                    textBoxReadX.Text = "";
                                }
                                break;
                            case (2):
                                try
                                {
                                    float returnValue = Form1.Comm.ReadVarAxis(command, (byte)(i+1));
                                    textBoxReadY.Text = returnValue.ToString();

                                }
                                catch (Exception)
                                {
                                    textBoxReadY.Text = "";
                                }

                                break;
                            case (4):

                                try
                                {
                                    float returnValue = Form1.Comm.ReadVarAxis(command, (byte)(i+1));
                                    textBoxReadZ.Text = returnValue.ToString();

                                }
                                catch (Exception)
                                {
                                    textBoxReadZ.Text = "";
                                }
                                break;
                            case (8):

                                try
                                {
                                    float returnValue = Form1.Comm.ReadVarAxis(command, (byte)(i+1));
                                    textBoxReadT.Text = returnValue.ToString();

                                }
                                catch (Exception)
                                {
                                    textBoxReadT.Text = "";
                                }
                                break;
                            case (16):
                                try
                                {
                                    float returnValue = Form1.Comm.ReadVarAxis(command, (byte)(i+1));
                                    textBoxReadW.Text = returnValue.ToString();

                                }
                                catch (Exception)
                                {
                                    textBoxReadW.Text = "";
                                }
                                break;

                        }
                    } else {
                        // Unticked axes are blanked so that no box shows a value for an axis that
                        // was not read.
                        switch(i) {
                        case 0:
                            textBoxReadX.Text = "";
                            break;
                        case 1:
                            textBoxReadY.Text = "";
                            break;
                        case 2:
                            textBoxReadZ.Text = "";
                            break;
                        case 3:
                            textBoxReadT.Text = "";
                            break;
                        case 4:
                            textBoxReadW.Text = "";
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// One-shot form of readXcdVars: the same reads for ticked axes, but unticked boxes and the
        /// no-axis case are left unchanged.
        /// </summary>
        private void buttonReadVars_Click(object sender, EventArgs e)
        {
            byte presentXCDX = (byte)((checkXcd1.Checked ? 1 : 0) | (checkXcd2.Checked ? 2 : 0) | (checkXcd3.Checked ? 4 : 0) |
                                        (checkXcd4.Checked ? 8 : 0) | (checkXcd5.Checked ? 16 : 0));

            // Read 
            short command = (short)(comboBoxReadParam.SelectedIndex);

            if (presentXCDX > 0)
            {
                command += 1000;
                int axisBit;
                for (byte i = 0; i < 5; i++)
                {
                    axisBit = presentXCDX & (1 << i);
                    if (axisBit > 0)
                    {
                        switch (axisBit)
                        {
                            case (1):
                                try
                                {
                                    float returnValue = Form1.Comm.ReadVarAxis(command, (byte)(i + 1));
                                    textBoxReadX.Text = returnValue.ToString();

                                }
                                catch (Exception)
                                {
                                    textBoxReadX.Text = "";
                                }
                                break;
                            case (2):
                                try
                                {
                                    float returnValue = Form1.Comm.ReadVarAxis(command, (byte)(i + 1));
                                    textBoxReadY.Text = returnValue.ToString();

                                }
                                catch (Exception)
                                {
                                    textBoxReadY.Text = "";
                                }

                                break;
                            case (4):

                                try
                                {
                                    float returnValue = Form1.Comm.ReadVarAxis(command, (byte)(i + 1));
                                    textBoxReadZ.Text = returnValue.ToString();

                                }
                                catch (Exception)
                                {
                                    textBoxReadZ.Text = "";
                                }
                                break;
                            case (8):

                                try
                                {
                                    float returnValue = Form1.Comm.ReadVarAxis(command, (byte)(i + 1));
                                    textBoxReadT.Text = returnValue.ToString();

                                }
                                catch (Exception)
                                {
                                    textBoxReadT.Text = "";
                                }
                                break;
                            case (16):
                                try
                                {
                                    float returnValue = Form1.Comm.ReadVarAxis(command, (byte)(i + 1));
                                    textBoxReadW.Text = returnValue.ToString();

                                }
                                catch (Exception)
                                {
                                    textBoxReadW.Text = "";
                                }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only flips the flag and the button text; the test itself runs in step 2 of
        /// timerReadVars_Tick.
        /// </summary>
        private void buttonGpoTest_Click(object sender, EventArgs e) {
            if (gpoTest) {
                buttonGpoTest.Text = "Start";
                gpoTest = false;
            } else {
                buttonGpoTest.Text = "Stop";
                gpoTest = true;
            }
        }

        /// <summary>
        /// The IP and mask are only validated here; the bytes written come from flash2, so the text
        /// boxes are not encoded again.
        /// </summary>
        private void buttonLimitsSelectSave_Click(object sender, EventArgs e) {
            
            // Check IP settings
            IPAddress adr;
            IPAddress mask;
            if (!IPAddress.TryParse(textIpAddress.Text, out adr))
            {
                MessageBox.Show("Invalid IP Address", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else if (!IPAddress.TryParse(textIpMask.Text, out mask))
            {
                MessageBox.Show("Invalid Net Mask", "Error", 
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation); 
            } else {

                DialogResult result = MessageBox.Show("You are going to change the XCDs Limits Configuration!\rAre You Sure?", "Warning",
                                       System.Windows.Forms.MessageBoxButtons.YesNo,
                                       System.Windows.Forms.MessageBoxIcon.Exclamation);

                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    // The user-flash erase (the same request as btUfErase_Click) runs first; its
                    // reply is logged and any exception is ignored.
                    byte[] cmdChange = { 0x8e , 0x01 }; // erase user flash first
                    try {
                        byte[] reply = Form1.Comm.ExecuteCommand(cmdChange, 2, 128, 5000);
                        DisplayMessage(reply);
                    }
                    catch (Exception) { }

                    // Limits byte: bit 0 for axis 1 up to bit 4 for axis 5.
                    byte limits = 0;
                    limits |= (byte)Convert.ToByte(checkBoxXCD1Limit.Checked);
                    limits |= (byte)(Convert.ToByte(checkBoxXCD2Limit.Checked) << 1);
                    limits |= (byte)(Convert.ToByte(checkBoxXCD3Limit.Checked) << 2);
                    limits |= (byte)(Convert.ToByte(checkBoxXCD4Limit.Checked) << 3);
                    limits |= (byte)(Convert.ToByte(checkBoxXCD5Limit.Checked) << 4);
                    
                    try {
                        // flash2 holds the block as loaded or last saved; only its limits change.
                        Buffer.BlockCopy(BitConverter.GetBytes((short)limits), 0, flash2, ConfigSize - 10, 2);

                        byte[] cmd2 = new byte[2];
                        byte[] reply;
                        // Erase Flash 2 
                        cmd2[0] = 0x50; cmd2[1] = 2;
                        // Flash 2 must erase with status 1 before the block is written back and
                        // command 175 writes the limits byte. Any failure is shown.
                        reply = Form1.Comm.ExecuteCommand(cmd2, 2, 128, 5000);
                        if ((reply == null) || (reply[1] != 1))
                            throw new Exception("Cannot write to Flash 2");

                        // The erase cleared the whole block, so IP, mask, inserts, serial and
                        // licence are written back as buttonXCDsSave_Click writes them.
                        byte[] cmd = new byte[4 + MaxFlashSizeWrite];
                        // 84-byte write: 0x4e, 2, two zero bytes and the 80 bytes of flash2, the
                        // same framing buttonXCDsSave_Click uses.
                        cmd[0] = 0x4e; cmd[1] = 2;
                        Buffer.BlockCopy(flash2, 0, cmd, 4, MaxFlashSizeWrite);
                        reply = Form1.Comm.ExecuteCommand(cmd, (byte)cmd.Length, 128);
                        if ((reply == null) || (reply[1] != 1))
                            throw new Exception("Cannot write to Flash 2");

                        // Write Flash 2
                        cmd2[0] = (byte)175; cmd2[1] = limits;
                        // Command 175 with the limits byte is sent last and must also return
                        // status 1.
                        reply = Form1.Comm.ExecuteCommand(cmd2, 2, 128);
                        if ((reply == null) || (reply[1] != 1))
                            throw new Exception("Cannot write to Flash 2");
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
        }

        /// <summary>
        /// Sends the erase request with the longer fourth argument (5000) and logs the reply; this
        /// handler has no try.
        /// </summary>
        private void btUfErase_Click(object sender, EventArgs e)
        {
            byte[] cmd = { 0x8e , 0x01 };
            byte[] rpl = Form1.Comm.ExecuteCommand(cmd, 2, 128, 5000);
            DisplayMessage(rpl);
        }

        /// <summary>
        /// Builds 0x8d, 1, a 32-bit offset, a 32-bit length and the data bytes, sent as 10 + length
        /// bytes. Any parse error, count mismatch or send failure is dropped silently by the catch.
        /// </summary>
        private void btUfWrite_Click(object sender, EventArgs e)
        {
            try
            {
                byte[] cmd = new byte[70];
                cmd[0] = 0x8d; cmd[1] = 0x01;
                uint adr = Convert.ToUInt32(tbUfOffset.Text);
                uint len = Convert.ToUInt32(tbUfLength.Text);
                System.Buffer.BlockCopy(BitConverter.GetBytes(adr), 0, cmd, 2, 4);
                System.Buffer.BlockCopy(BitConverter.GetBytes(len), 0, cmd, 6, 4);
                // Data is typed as hex byte text split on spaces and line breaks, e.g. 01 02 0A
                // FF.
                string[] vals = tbUfData.Text.Split(new char[] { ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                // The number of bytes typed must equal the length field exactly.
                if (vals.Length != len)
                    throw new Exception();
                for (int i = 0; i < len; i++)
                {
                    // cmd holds 70 bytes, so at most 60 data bytes fit; a longer length throws
                    // here.
                    cmd[i + 10] = Convert.ToByte(vals[i], 16);
                }

                // Offset 0, length 4 and data 01 02 0A FF give a 14-byte request with the data at
                // bytes 10-13.
                byte[] rpl = Form1.Comm.ExecuteCommand(cmd, (byte)(10 + len), 128);
                DisplayMessage(rpl);
            } catch
            {
            }
        }

        /// <summary>
        /// Sends 0x8c, 1, the offset and the length (10 bytes), then lists the reply payload from
        /// byte 2 in hex, 16 bytes per line, so a length of 32 fills two lines.
        /// </summary>
        private void btUfRead_Click(object sender, EventArgs e)
        {
            try
            {
                byte[] cmd = new byte[10];
                cmd[0] = 0x8c; cmd[1] = 0x01;
                uint adr = Convert.ToUInt32(tbUfOffset.Text);
                uint len = Convert.ToUInt32(tbUfLength.Text);
                System.Buffer.BlockCopy(BitConverter.GetBytes(adr), 0, cmd, 2, 4);
                System.Buffer.BlockCopy(BitConverter.GetBytes(len), 0, cmd, 6, 4);

                byte[] rpl = Form1.Comm.ExecuteCommand(cmd, 10, 128);
                DisplayMessage(rpl);

                tbUfData.Clear();
                if (rpl != null)
                {
                    for (int i = 0; i < rpl.Length - 2; i++)
                    {
                        tbUfData.AppendText(rpl[i + 2].ToString("X2") + " ");
                        if (i % 16 == 15)
                            tbUfData.AppendText("\r\n");
                    }
                }
            }
            catch
            {
            }
        }
    }
}
