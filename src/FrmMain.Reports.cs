using System;
using System.Runtime.InteropServices;

namespace GenericHid
{
    partial class FrmMain
    {
        /// <summary>One 16-bit EEPROM register, also seen as its low and high bytes.</summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct tReg
        {
            [FieldOffset(0)] public UInt16 ui16;
            [FieldOffset(0)] public byte ui8EL;
            [FieldOffset(1)] public byte ui8EH;
        }

        /// <summary>One pressure / temperature sample.</summary>
        public struct tPT
        {
            public int P;
            public UInt16 T;
        }

        /// <summary>A sample with a status byte, 24-bit pressure and 16-bit temperature.</summary>
        public struct tP24T
        {
            public int P;
            public UInt16 T;
            public int Status;
        }

        /// <summary>A sample with pressure counts, the analog output and the supply, in volts.</summary>
        public struct tPAVs
        {
            public int P;
            public double Aout;
            public double Vs;
        }

        /// <summary>Board state reported in byte 1 of every input report.</summary>
        public enum teCmdState : byte
        {
            esPwrOff = 1, esIdle, esNOM_READING, esRD_DONE, esWR_DONE, esERROR, esVS_FAULT
        }

        public enum teAppState
        {
            esDiscon, esUSBCon, esDUTOff, esDUTOn, esReading, esError, esVSFault
        }

        /// <summary>Command in byte 1 of an output report.</summary>
        public enum tCOMMANDS : byte
        {
            CMD_GET_STATE = 1, CMD_SET_IDLE, CMD_PWR_OFF, CMD_RD_XNOM, CMD_RD_1NOM, CMD_SET_ADR,
            CMD_RD_EEPROM, CMD_WR_EEPROM, CMD_WR_SINGLE
        }

        /// <summary>
        /// Output report: byte 0 report ID, 1 command, 2 parameter, 3 adapter ID, 4 supply, 5 I2C
        /// address, 6-9 interval (MSB first), 10 oversampling, 11 device bytes, 12-14 single
        /// EEPROM write (address, MSB, LSB), from EEPROMoffset 16 registers high byte first.
        /// </summary>
        public class cEvalOutReport
        {
            public byte[] RawBuf = new byte[65];
            public readonly int EEPROMoffset = 16;

            public byte ui8ReportID { get { return RawBuf[0]; } set { RawBuf[0] = value; } }
            public tCOMMANDS tCmdCommand { get { return (tCOMMANDS)RawBuf[1]; } set { RawBuf[1] = (byte)value; } }
            public byte ui8Param { get { return RawBuf[2]; } set { RawBuf[2] = value; } }
            public byte ui8AdapterID { get { return RawBuf[3]; } set { RawBuf[3] = value; } }
            public byte ui8VsSelect { get { return RawBuf[4]; } set { RawBuf[4] = value; } }
            public byte ui8I2CAdr { get { return RawBuf[5]; } set { RawBuf[5] = value; } }
            public byte ui8IntervalMSB { get { return RawBuf[6]; } set { RawBuf[6] = value; } }
            public byte ui8IntervalB3 { get { return RawBuf[7]; } set { RawBuf[7] = value; } }
            public byte ui8IntervalB2 { get { return RawBuf[8]; } set { RawBuf[8] = value; } }
            public byte ui8IntervalLSB { get { return RawBuf[9]; } set { RawBuf[9] = value; } }
            public byte ui8OverSampCmd { get { return RawBuf[10]; } set { RawBuf[10] = value; } }
            public byte ui8DeviceBytes { get { return RawBuf[11]; } set { RawBuf[11] = value; } }
            public byte ui8EE_WrAdr { get { return RawBuf[12]; } set { RawBuf[12] = value; } }
            public byte ui8EE_WrMSB { get { return RawBuf[13]; } set { RawBuf[13] = value; } }
            public byte ui8EE_WrLSB { get { return RawBuf[14]; } set { RawBuf[14] = value; } }
        }

        /// <summary>
        /// Input report: byte 0 report ID, 1 state, 2 I2C address or error code, 3 configuration
        /// (the fitted adapter in an error), 4 firmware version, 5 number of samples, from byte 6
        /// the samples or the EEPROM registers (high byte first). All values are MSB first.
        /// </summary>
        public class cEvalInReport
        {
            public byte[] RawBuf = new byte[65];

            /// <summary>
            /// Clears the report's data. The state byte keeps the board's last reported state
            /// until the next report replaces it, so the polling loops see it.
            /// </summary>
            public void Clear()
            {
                RawBuf[0] = 0;
                Array.Clear(RawBuf, 2, RawBuf.Length - 2);
            }

            public teCmdState evalState { get { return (teCmdState)RawBuf[1]; } }
            public byte I2Cadr { get { return RawBuf[2]; } }
            public byte ComCfg { get { return RawBuf[3]; } }
            public byte EVMver { get { return RawBuf[4]; } }
            public int Npoints { get { return RawBuf[5]; } }

            public tReg EEPROM(int n)
            {
                tReg reg = new tReg();
                reg.ui8EH = RawBuf[6 + 2 * n];
                reg.ui8EL = RawBuf[7 + 2 * n];
                return reg;
            }

            /// <summary>Sample k: 16-bit pressure, 16-bit temperature.</summary>
            public tPT aPT(int k)
            {
                tPT s;
                s.P = Word(6 + 4 * k);
                s.T = (UInt16)Word(8 + 4 * k);
                return s;
            }

            /// <summary>Sample k: status, 24-bit pressure, 16-bit temperature.</summary>
            public tP24T aP24T(int k)
            {
                int at = 6 + 6 * k;
                tP24T s;
                s.Status = RawBuf[at];
                s.P = (RawBuf[at + 1] << 16) | Word(at + 2);
                s.T = (UInt16)Word(at + 4);
                return s;
            }

            /// <summary>Sample k: 16-bit pressure, analog output and supply in millivolts.</summary>
            public tPAVs aPAVs(int k)
            {
                int at = 6 + 6 * k;
                tPAVs s;
                s.P = Word(at);
                s.Aout = Word(at + 2) / 1000.0;
                s.Vs = Word(at + 4) / 1000.0;
                return s;
            }

            private int Word(int at)
            {
                return (RawBuf[at] << 8) | RawBuf[at + 1];
            }
        }
    }
}
