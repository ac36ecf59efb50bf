/*
 * Tests ZkUSB_SLK against the zkfp2 stub. xUnit makes a new instance for each test, which creates
 * its own temporary sensor folder, points ZKFP_SENSOR at it and deletes it on Dispose; each file
 * Touch writes there is one finger image, read in name order. Enrol runs the enrolment on the test
 * thread while a Windows Forms timer closes and counts every open form. The tests cover:
 * connecting with and without a reader, merging three touches, idle CPU while waiting, refusing an
 * already enrolled finger, the disconnect event, and errors for operations the reader lacks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DeviceConnections;
using Xunit;

namespace ZkUSB_SLK.Tests
{
    // ZKFP_SENSOR is process-wide: the tests of this one class run one after another.
    public class ZkUSB_SLKTests : IDisposable
    {
        /// <summary>
        /// The Guid keeps the folders of separate instances apart.
        /// </summary>
        private readonly string _sensor = Path.Combine(Path.GetTempPath(), "zkfp-sensor-" + Guid.NewGuid().ToString("N"));
        private int _touches = 0;
        /// <summary>
        /// Counts the forms the timer closed; the enrol test checks it.
        /// </summary>
        private int _prompts = 0;

        public ZkUSB_SLKTests()
        {
            Directory.CreateDirectory(_sensor);
            Environment.SetEnvironmentVariable("ZKFP_SENSOR", _sensor);
        }

        public void Dispose()
        {
            // The variable is cleared before the folder goes, so nothing later in the process
            // points at a deleted folder.
            Environment.SetEnvironmentVariable("ZKFP_SENSOR", null);
            Directory.Delete(_sensor, true);
        }

        private static ZkUSB_SLK NewReader()
        {
            // Same settings as the example, but id "7", which the event tests check for.
            return new ZkUSB_SLK("7", "Leitor USB", "Entrada", 0, "USB", 0, true, 1, true, false,
                false, false, false, false, 0, false, 0, 0, 0, false, false, 0, false);
        }

        // One touch of a finger on the stand-in's glass: the same seed is the same finger.
        private void Touch(int finger)
        {
            byte[] image = new byte[256 * 288];
            // Random with a fixed seed gives the same bytes every time, so equal seeds give
            // identical images and templates. 256 x 288 bytes fills the whole image buffer.
            new Random(finger).NextBytes(image);
            // D3 names the files 000, 001, ..., so ordinal order matches touch order; without
            // padding, '10' would sort before '2'.
            File.WriteAllBytes(Path.Combine(_sensor, string.Format("{0:D3}", _touches++)), image);
        }

        // Enrols while a timer on this thread closes each prompt that the plug-in shows between touches.
        private DataTable Enrol(ZkUSB_SLK reader)
        {
            // This timer raises Tick on this thread, and only while its messages are pumped, so it
            // can close forms that the enrolment shows here.
            using (Timer closer = new Timer { Interval = 50 })
            {
                closer.Tick += (s, e) =>
                {
                    // ToList copies the list first, because Close removes a form from OpenForms
                    // during the loop.
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        _prompts++;
                        form.Close();
                    }
                };
                closer.Start();
                return reader.ReadFingerPrintZKUSBv10();
            }
        }

        [Fact]
        public void ConnectIsTrueWithAReaderAndLogsThatNoneIsConnectedWithout()
        {
            // The sensor folder exists, so the stub reports one device.
            Assert.True(NewReader().ConnectCOM());

            StringWriter log = new StringWriter();
            TextWriterTraceListener listener = new TextWriterTraceListener(log);
            Trace.Listeners.Add(listener);
            // A folder that does not exist makes the device count 0.
            Environment.SetEnvironmentVariable("ZKFP_SENSOR", Path.Combine(_sensor, "absent"));
            try
            {
                Assert.False(NewReader().ConnectCOM());
            }
            finally
            {
                // Flushed before the log text is read below.
                listener.Flush();
                Trace.Listeners.Remove(listener);
            }
            Assert.Contains("[Leitor USB] No device connected!", log.ToString());
        }

        [Fact]
        public void EnrolMergesThreeTouchesOfOneFingerAndRefusesAnotherBetweenThem()
        {
            ZkUSB_SLK reader = NewReader();
            Assert.True(reader.ConnectCOM());
            Touch(1);
            Touch(1);
            // A different finger between the touches of finger 1.
            Touch(2);
            Touch(1);

            DataTable table = Enrol(reader);

            DataRow row = Assert.Single(table.Rows.Cast<DataRow>());
            Assert.Equal(0, row["index"]);
            // 1024 is the 32 x 32 template size of the stub.
            Assert.Equal(1024, Convert.FromBase64String((string)row["template"]).Length);
            // two prompts to touch again and one that the other finger is refused
            Assert.Equal(3, _prompts);
            // All four files were read, the refused touch included.
            Assert.Empty(Directory.GetFiles(_sensor));
        }

        [Fact]
        public void EnrolWaitsForAFingerWithoutBusyPollingAndEndsWithAnErrorWhenTheReaderIsGone()
        {
            ZkUSB_SLK reader = NewReader();
            List<DeviceConnErrorEventArgs> errors = new List<DeviceConnErrorEventArgs>();
            reader.OnErrorConnectingDevice += (s, e) => errors.Add(e);
            Assert.True(reader.ConnectCOM());

            Task<DataTable> enrol = Task.Run(() => reader.ReadFingerPrintZKUSBv10());
            // Gives the enrolment time to start waiting before CPU time is sampled.
            System.Threading.Thread.Sleep(200);
            Process process = Process.GetCurrentProcess();
            TimeSpan cpu = process.TotalProcessorTime;
            System.Threading.Thread.Sleep(1000);
            process.Refresh();
            // a second with no finger on the glass takes far less than a whole core
            Assert.InRange(process.TotalProcessorTime - cpu, TimeSpan.Zero, TimeSpan.FromMilliseconds(500));

            // The unplugged path makes AcquireFingerprint report no device, which has to end the
            // wait.
            Environment.SetEnvironmentVariable("ZKFP_SENSOR", Path.Combine(_sensor, "unplugged"));
            Assert.True(enrol.Wait(5000));
            Assert.Empty(enrol.Result.Rows);
            // The generic message comes from the default branch of GetStringFromLastError.
            Assert.Equal("A operação falhou no equipamento.", Assert.Single(errors).Error);
        }

        [Fact]
        public void AFingerEnrolledOnTheConnectionIsRefusedAndAnotherStillEnrols()
        {
            ZkUSB_SLK reader = NewReader();
            Assert.True(reader.ConnectCOM());
            Touch(1);
            Touch(1);
            Touch(1);
            Assert.Single(Enrol(reader).Rows);

            // three touches again, so that a store which kept nothing merges them instead of hanging
            Touch(1);
            Touch(1);
            Touch(1);
            Assert.Empty(Enrol(reader).Rows);
            // Two files left means only one touch was read before this finger was refused.
            Assert.Equal(2, Directory.GetFiles(_sensor).Length);
            // Clears the leftovers so that finger 2's touches are the ones read next.
            Array.ForEach(Directory.GetFiles(_sensor), File.Delete);

            // Independent random images agree within 16 on about 12% of the 1024 points, a score
            // near 12, far below the threshold of 50. So DBMatch gives 0 and finger 2 counts as
            // new.
            Touch(2);
            Touch(2);
            Touch(2);
            Assert.Single(Enrol(reader).Rows);
        }

        [Fact]
        public void DisconnectTellsTheHostTheDeviceId()
        {
            ZkUSB_SLK reader = NewReader();
            string disconnected = null;
            reader.OnDisconnectedDevice += (s, idDevice) => disconnected = idDevice;
            Assert.True(reader.ConnectCOM());

            // Disconnect must succeed and hand the constructor's id to the handler.
            Assert.True(reader.Disconnect());
            Assert.Equal("7", disconnected);
        }

        [Fact]
        public void OperationsTheReaderLacksReportTheirErrorToTheHost()
        {
            ZkUSB_SLK reader = NewReader();
            List<DeviceConnErrorEventArgs> errors = new List<DeviceConnErrorEventArgs>();
            reader.OnErrorConnectingDevice += (s, e) => errors.Add(e);

            // The reader is never connected here, and each of the three calls must raise exactly
            // one error.
            Assert.Empty(reader.GetAllUserInfo().Rows);
            Assert.False(reader.DeleteEnrollData(1, 0));
            DataTable fingers = reader.GetEnrollDataStr(1, 1, 0);

            Assert.Equal(3, errors.Count);
            Assert.All(errors, e => Assert.Equal("7", e.IdDevice));
            Assert.All(errors, e => Assert.Equal("Leitor USB", e.Name));
            Assert.Equal("O equipamento não está ligado ou não suporta esta operação.", errors[0].Error);
            Assert.Equal("Não foi possível apagar a impressão digital do equipamento.", errors[1].Error);
            Assert.Empty(fingers.Rows);
            // The empty table still has the columns GenerateFingerStrTable builds.
            Assert.Equal(new[] { "index", "template" }, fingers.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
        }
    }
}
