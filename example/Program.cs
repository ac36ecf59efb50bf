/*
 * Console run of one ZkUSB_SLK reader. Once ConnectCOM succeeds, it enrols the requested fingers
 * one at a time, prints each Base64 template or a failure, disconnects and exits with 0. A failed
 * connection exits with 1 and skips Disconnect.
 */
using System;
using System.Data;
using System.Diagnostics;

namespace Example
{
    // The host's part: creates the plug-in with its settings, shows its log and events,
    // connects, enrols as many fingers as the argument says (1 when none), disconnects.
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            // The first argument must be an integer, because int.Parse throws FormatException
            // otherwise; a count of 0 or less makes the loop below enrol nothing.
            int fingers = args.Length > 0 ? int.Parse(args[0]) : 1;
            // Routes the plug-in's Trace log lines to the console.
            Trace.Listeners.Add(new ConsoleTraceListener());
            ZkUSB_SLK.ZkUSB_SLK reader = new ZkUSB_SLK.ZkUSB_SLK("1", "Leitor USB", "Entrada", 0, "USB", 0, true, 1, true, false,
                false, false, false, false, 0, false, 0, 0, 0, false, false, 0, false);
            // Subscribing before ConnectCOM lets errors raised while connecting reach the console
            // too.
            reader.OnErrorConnectingDevice += (s, e) => Console.WriteLine("Erro no equipamento {0} ({1}, {2}) às {3}: {4}", e.IdDevice, e.Name, e.Ip, e.Date, e.Error);
            reader.OnDisconnectedDevice += (s, idDevice) => Console.WriteLine("Equipamento {0} desligado", idDevice);

            if (!reader.ConnectCOM())
            {
                Console.WriteLine("Não foi possível ligar ao leitor.");
                return 1;
            }
            for (int i = 1; i <= fingers; i++)
            {
                Console.WriteLine("Dedo {0}: coloque o dedo 3 vezes no leitor.", i);
                DataTable finger = reader.ReadFingerPrintZKUSBv10();
                // An empty table means this finger was not enrolled; only row 0 is printed.
                if (finger.Rows.Count > 0)
                {
                    Console.WriteLine("Dedo {0} registado: {1}", i, finger.Rows[0]["template"]);
                }
                else
                {
                    Console.WriteLine("Dedo {0} não registado.", i);
                }
            }
            reader.Disconnect();
            return 0;
        }
    }
}
