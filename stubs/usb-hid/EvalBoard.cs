// Stand-in for the USB evaluation board and the sensor in its socket (a device: not rebuilt).
// It answers each output report the program sends as the board would, and writes its 65-byte
// input reports into a FIFO that the program opens and reads with its own FileStream.
//
// Settings, read from the environment at start (tests may set the fields):
//   HIDEVAL_UNPLUGGED=<file>   the board counts as unplugged while this file exists
//   HIDEVAL_ADAPTER=<1..8>     number of the adapter fitted on the board (8 = analog adapter);
//                              default: the adapter the selected part needs
//   HIDEVAL_SENSOR=ok|none|mismatch|vsfault|sleep   the sensor in the socket (default ok)
//   HIDEVAL_PRESSURE=<0..1>    fixed pressure as a fraction of the range (default: a sweep)
//
// Synthetic signal: pressure fraction f = 0.5 + 0.4 sin(2 pi t / 10 s) from the start of reading
// (or HIDEVAL_PRESSURE); counts = full scale * (0.1 + 0.8 f), so f = 0..1 gives 10 % .. 90 % of
// full scale, packed the way the part at that adapter ID (PinoutID) reports it; the temperature
// is 25 deg C. The sensor's 64 EEPROM words keep what is written for the run; word 20 low byte is
// its I2C address (41 at start).
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace MouseApplication1.SetInterfacesDemo
{
    public static class EvalBoard
    {
        public const string DevicePath = "usb/vid_0cca&pid_0064/evalboard";
        public const short ReportLength = 65;
        public const byte FirmwareVersion = 6;

        public static string UnplugFile = Environment.GetEnvironmentVariable("HIDEVAL_UNPLUGGED");
        public static int FittedAdapter = EnvNumber("HIDEVAL_ADAPTER", 0);
        public static string Sensor = Environment.GetEnvironmentVariable("HIDEVAL_SENSOR") ?? "ok";
        public static double Pressure = EnvNumber("HIDEVAL_PRESSURE", double.NaN);
        public static readonly ushort[] Eeprom = NewEeprom();

        // Commands (output report byte 1) and states (input report byte 1).
        const byte GET_STATE = 1, SET_IDLE = 2, PWR_OFF = 3, RD_XNOM = 4, RD_1NOM = 5, SET_ADR = 6,
                   RD_EEPROM = 7, WR_EEPROM = 8, WR_SINGLE = 9;
        const byte PWROFF = 1, IDLE = 2, READING = 3, RD_DONE = 4, WR_DONE = 5, ERROR = 6, VS_FAULT = 7;
        const byte BAD_ADAPTER = 208, NO_SENSOR = 251, SPI = 240, SLEEP_CFG = 99;
        const int EEPROM_OFFSET = 16;

        // Adapter each PinoutID needs: 1..7 digital adapters DIG-01..DIG-07, 8 the analog one.
        static readonly int[] NeededAdapter = { 0, 1, 1, 1, 3, 3, 8, 8, 5, 5, 5, 7, 7, 2, 2, 4, 6, 6, 8, 1, 1 };

        static readonly object sync = new object();
        static int fd = -1;
        static string fifo;
        static int connections;
        static byte state = PWROFF;
        static int pinout, adapter, vsSelect;
        static bool spi;
        static int streamGeneration;
        static DateTime readStart;

        public static bool IsAttached(string vendorID, string productID)
        {
            lock (sync)
            {
                if (Unplugged())
                {
                    Disconnect();
                    return false;
                }
                return DevicePath.Contains("vid_" + vendorID.ToLower() + "&pid_" + productID.ToLower());
            }
        }

        static bool Unplugged()
        {
            return UnplugFile != null && File.Exists(UnplugFile);
        }

        /// <summary>Opens a new connection and returns the FIFO its input reports go to.</summary>
        public static string Connect(string devicePath)
        {
            lock (sync)
            {
                if (devicePath != DevicePath || Unplugged())
                    return null;
                Disconnect();
                fifo = Path.Combine(Path.GetTempPath(), "hideval-" + System.Diagnostics.Process.GetCurrentProcess().Id + "-" + (++connections) + ".fifo");
                if (mkfifo(fifo, 0x180) != 0)
                    return null;
                fd = open(fifo, O_RDWR | O_NONBLOCK);
                return fifo;
            }
        }

        /// <summary>Takes one output report; false when the board is not connected.</summary>
        public static bool Receive(byte[] report)
        {
            lock (sync)
            {
                if (fd < 0 || Unplugged())
                {
                    Disconnect();
                    return false;
                }
                Send(Answer(report));
                return true;
            }
        }

        public static void Flush()
        {
            lock (sync)
            {
                byte[] drop = new byte[ReportLength];
                while (fd >= 0 && (long)read(fd, drop, (IntPtr)ReportLength) > 0)
                {
                }
            }
        }

        static byte[] Answer(byte[] cmd)
        {
            switch (cmd[1])
            {
                case GET_STATE:
                    return StateReport(state);
                case SET_IDLE:
                    return state == PWROFF ? PowerOn(cmd) : StopReading();
                case PWR_OFF:
                    StopReading();
                    state = PWROFF;
                    return StateReport(PWROFF);
                case RD_XNOM:
                    if (state == PWROFF)
                        return StateReport(ERROR);
                    int interval = (cmd[6] << 24) | (cmd[7] << 16) | (cmd[8] << 8) | cmd[9];
                    // Mode in byte 2: 1 and 4 timed, 2 synchronous to the sensor, 3 sleep.
                    int period = cmd[2] == 2 ? 50 : cmd[2] == 3 ? 100 : Math.Max(interval, 1);
                    StartReading(period);
                    return SampleReport(Math.Max(1, 20 / period));
                case RD_1NOM:
                    return state == PWROFF ? StateReport(ERROR) : SampleReport(1);
                case SET_ADR:
                    if (state == PWROFF)
                        return StateReport(ERROR);
                    StopReading();
                    // The new address comes in byte 5, or in byte 2 for the parts that take it there.
                    Eeprom[20] = (ushort)((Eeprom[20] & 0xFF00) | (cmd[5] != 0 ? cmd[5] : cmd[2]));
                    state = PWROFF;
                    return StateReport(WR_DONE);
                case RD_EEPROM:
                case WR_EEPROM:
                    if (state == PWROFF || cmd[2] < 1 || cmd[2] > 4)
                        return StateReport(ERROR);
                    int first = (cmd[2] - 1) * 16;
                    if (cmd[1] == WR_EEPROM)
                        for (int n = 0; n < 16; n++)
                            Eeprom[first + n] = (ushort)((cmd[EEPROM_OFFSET + 2 * n] << 8) | cmd[EEPROM_OFFSET + 2 * n + 1]);
                    byte[] reply = StateReport(cmd[1] == WR_EEPROM ? WR_DONE : RD_DONE);
                    PutWords(reply, first, 16);
                    return reply;
                case WR_SINGLE:
                    if (state == PWROFF || cmd[2] != 0x2A || cmd[12] >= Eeprom.Length)
                        return StateReport(ERROR);
                    Eeprom[cmd[12]] = (ushort)((cmd[13] << 8) | cmd[14]);
                    return StateReport(WR_DONE);
                default:
                    return StateReport(ERROR);
            }
        }

        static byte[] PowerOn(byte[] cmd)
        {
            pinout = cmd[3] < NeededAdapter.Length ? cmd[3] : 0;
            adapter = FittedAdapter != 0 ? FittedAdapter : NeededAdapter[pinout];
            vsSelect = cmd[4];
            spi = cmd[5] == SPI;
            if (Sensor == "vsfault")
                return StateReport(VS_FAULT);
            byte[] error = StateReport(ERROR);
            if (pinout == 0 || adapter != NeededAdapter[pinout] || Sensor == "mismatch")
            {
                error[2] = BAD_ADAPTER;
                error[3] = (byte)(pinout == 0 || Sensor == "mismatch" ? 0 : adapter);
                return error;
            }
            if (Sensor == "none")
            {
                error[2] = NO_SENSOR;
                return error;
            }
            state = IDLE;
            return StateReport(IDLE);
        }

        static byte[] StopReading()
        {
            streamGeneration++;
            if (state == READING)
                state = IDLE;
            return StateReport(IDLE);
        }

        static void StartReading(int periodMs)
        {
            int generation = ++streamGeneration;
            state = READING;
            readStart = DateTime.Now;
            // Parts read faster than every 20 ms send several samples in one report.
            int reportMs = Math.Max(periodMs, 20);
            new Thread(() =>
            {
                while (true)
                {
                    Thread.Sleep(reportMs);
                    lock (sync)
                    {
                        if (generation != streamGeneration || fd < 0)
                            return;
                        Send(SampleReport(reportMs / periodMs));
                    }
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>State report: the header, no samples, then EEPROM words 0..28.</summary>
        static byte[] StateReport(byte reportState)
        {
            byte[] r = Header(reportState);
            PutWords(r, 0, 29);
            return r;
        }

        /// <summary>Bytes 1..4: state, I2C address, configuration, firmware version.</summary>
        static byte[] Header(byte reportState)
        {
            byte[] r = new byte[ReportLength];
            r[1] = reportState;
            if (state != PWROFF)
            {
                r[2] = spi ? SPI : adapter == 8 ? (byte)0 : (byte)Eeprom[20];
                r[3] = (byte)(Sensor == "sleep" ? SLEEP_CFG : adapter);
            }
            r[4] = FirmwareVersion;
            return r;
        }

        static void PutWords(byte[] r, int first, int count)
        {
            for (int n = 0; n < count; n++)
                Put16(r, 6 + 2 * n, Eeprom[first + n]);
        }

        /// <summary>Reading report: byte 5 the number of samples, from byte 6 the samples.</summary>
        static byte[] SampleReport(int samples)
        {
            byte[] r = Header(READING);
            int size = UsesPT() ? 4 : 6;
            samples = Math.Min(samples, (ReportLength - 6) / size);
            r[5] = (byte)samples;
            double f = double.IsNaN(Pressure) ? 0.5 + 0.4 * Math.Sin(2 * Math.PI * (DateTime.Now - readStart).TotalSeconds / 10) : Pressure;
            for (int k = 0; k < samples; k++)
                PutSample(r, 6 + k * size, f);
            return r;
        }

        static bool UsesPT()
        {
            return (pinout >= 1 && pinout <= 3) || (pinout >= 8 && pinout <= 10) || pinout >= 19;
        }

        static void PutSample(byte[] r, int at, double f)
        {
            int vs = vsSelect == 0 ? 3300 : 5000;       // supply in mV
            switch (pinout)
            {
                case 4: case 5: case 15:                // status, 24-bit P, T on a 150 deg span
                    Put24T(r, at, f, 28399);
                    break;
                case 13: case 14:                       // T on a 125 deg span
                    Put24T(r, at, f, 34079);
                    break;
                case 16: case 17:                       // T on 11 bits
                    Put24T(r, at, f, 768);
                    break;
                case 8: case 9: case 10:                // signed 16-bit P, 11-bit T
                    Put16(r, at, (int)Math.Round(26214 * (2 * f - 1)));
                    Put16(r, at + 2, 768);
                    break;
                case 6: case 7: case 11: case 12: case 18:  // P (14-bit or none), analog out, supply in mV
                    Put16(r, at, pinout == 11 || pinout == 12 ? Counts(16383, f) : 0);
                    Put16(r, at + 2, (int)Math.Round(vs * (0.1 + 0.8 * f)));
                    Put16(r, at + 4, vs);
                    break;
                default:                                // 14-bit P, 11-bit T
                    Put16(r, at, Counts(16383, f));
                    Put16(r, at + 2, 768);
                    break;
            }
        }

        static void Put24T(byte[] r, int at, double f, int t)
        {
            int p = Counts(16777215, f);
            r[at] = 64;                                 // status: powered, no fault
            r[at + 1] = (byte)(p >> 16);
            Put16(r, at + 2, p);
            Put16(r, at + 4, t);
        }

        static int Counts(int fullScale, double f)
        {
            return (int)Math.Round(fullScale * (0.1 + 0.8 * f));
        }

        static void Put16(byte[] r, int at, int value)
        {
            r[at] = (byte)(value >> 8);
            r[at + 1] = (byte)value;
        }

        static void Send(byte[] report)
        {
            if (fd >= 0)
                write(fd, report, (IntPtr)ReportLength);    // a full FIFO drops the report
        }

        static void Disconnect()
        {
            streamGeneration++;
            state = PWROFF;
            if (fd >= 0)
            {
                close(fd);                                  // the reader sees the end of the stream
                File.Delete(fifo);
                fd = -1;
            }
        }

        static ushort[] NewEeprom()
        {
            ushort[] words = new ushort[64];
            for (int n = 0; n < words.Length; n++)
                words[n] = (ushort)(0x0100 * n + n + 1);
            words[10] = 0x1A2B;     // lot
            words[11] = 0x3C4D;
            words[12] = 0x0223;     // board 2, part 23
            words[13] = 0x0102;     // lot suffix
            words[14] = 0x5E6F;
            words[19] = 0x0315;     // board 3, part 15
            words[20] = 0x0029;     // I2C address 41
            return words;
        }

        static int EnvNumber(string name, int fallback)
        {
            int value;
            return int.TryParse(Environment.GetEnvironmentVariable(name), out value) ? value : fallback;
        }

        static double EnvNumber(string name, double fallback)
        {
            double value;
            return double.TryParse(Environment.GetEnvironmentVariable(name), System.Globalization.NumberStyles.Float,
                System.Globalization.CultureInfo.InvariantCulture, out value) ? value : fallback;
        }

        const int O_RDWR = 2, O_NONBLOCK = 0x800;
        [DllImport("libc", SetLastError = true)] static extern int mkfifo(string path, uint mode);
        [DllImport("libc", SetLastError = true)] static extern int open(string path, int flags);
        [DllImport("libc", SetLastError = true)] static extern IntPtr read(int fd, byte[] buf, IntPtr count);
        [DllImport("libc", SetLastError = true)] static extern IntPtr write(int fd, byte[] buf, IntPtr count);
        [DllImport("libc", SetLastError = true)] static extern int close(int fd);
    }
}
