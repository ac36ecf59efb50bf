// Stand-in for ZKTeco's libzkfpcsharp (the C# wrapper over libzkfp) and its USB fingerprint reader,
// with only the members that ZkUSB_SLK calls. The reader's glass is the folder named by the
// environment variable ZKFP_SENSOR: each file put there is one touch of a finger, its bytes the image.
// Templates are a 32 x 32 sample of the image; they are compared, merged and stored for real.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace libzkfpcsharp
{
    public class zkfperrdef
    {
        public const int ZKFP_ERR_OK = 0;
    }

    public class zkfp
    {
        public const int ZKFP_ERR_OK = 0;
        public const int ZKFP_ERR_CAPTURE = -8;
    }

    public class zkfp2
    {
        private const int ZKFP_ERR_FAIL = -1;
        private const int ZKFP_ERR_NO_DEVICE = -3;
        private const int ZKFP_ERR_INVALID_HANDLE = -7;
        private const int ImageWidth = 256;
        private const int ImageHeight = 288;
        private const int Grid = 32;
        private const int TemplateSize = Grid * Grid;
        private const int MatchThreshold = 50;

        private static readonly Dictionary<IntPtr, Dictionary<int, byte[]>> _stores = new Dictionary<IntPtr, Dictionary<int, byte[]>>();
        private static int _lastDBHandle = 0;
        private static readonly HashSet<IntPtr> _openDevices = new HashSet<IntPtr>();

        private static string SensorFolder
        {
            get { return Environment.GetEnvironmentVariable("ZKFP_SENSOR"); }
        }

        /// <summary>
        /// This stub always returns OK and loads nothing, whereas the real library's Init starts
        /// the SDK and returns an error code when that fails.
        /// </summary>
        public static int Init()
        {
            return zkfperrdef.ZKFP_ERR_OK;
        }

        public static int Terminate()
        {
            return zkfperrdef.ZKFP_ERR_OK;
        }

        public static int GetDeviceCount()
        {
            return !string.IsNullOrEmpty(SensorFolder) && Directory.Exists(SensorFolder) ? 1 : 0;
        }

        public static IntPtr OpenDevice(int index)
        {
            if (index >= GetDeviceCount())
            {
                return IntPtr.Zero;
            }
            IntPtr handle = new IntPtr(index + 1);
            _openDevices.Add(handle);
            return handle;
        }

        public static int CloseDevice(IntPtr devHandle)
        {
            _openDevices.Remove(devHandle);
            return zkfperrdef.ZKFP_ERR_OK;
        }

        /// <summary>
        /// This stub ignores the handle and answers only code 1 (image width) and code 2 (image
        /// height), failing every other code. The real library also answers other codes of an open
        /// device, such as vendor and serial number.
        /// </summary>
        public static int GetParameters(IntPtr devHandle, int code, byte[] paramValue, ref int size)
        {
            int value;
            if (code == 1)
            {
                value = ImageWidth;
            }
            else if (code == 2)
            {
                value = ImageHeight;
            }
            else
            {
                return ZKFP_ERR_FAIL;
            }
            for (int i = 0; i < 4; i++)
            {
                paramValue[i] = (byte)(value >> (8 * i));
            }
            size = 4;
            return zkfperrdef.ZKFP_ERR_OK;
        }

        public static bool ByteArray2Int(byte[] buf, ref int value)
        {
            value = buf[0] | buf[1] << 8 | buf[2] << 16 | buf[3] << 24;
            return true;
        }

        // Returns at once: ZKFP_ERR_CAPTURE while no finger is on the glass.
        public static int AcquireFingerprint(IntPtr devHandle, byte[] imgBuffer, byte[] template, ref int size)
        {
            if (!_openDevices.Contains(devHandle))
            {
                return ZKFP_ERR_INVALID_HANDLE;
            }
            if (GetDeviceCount() == 0)
            {
                return ZKFP_ERR_NO_DEVICE;
            }
            string touch = Directory.GetFiles(SensorFolder).OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault();
            if (touch == null)
            {
                return zkfp.ZKFP_ERR_CAPTURE;
            }
            byte[] image = File.ReadAllBytes(touch);
            File.Delete(touch);
            Array.Clear(imgBuffer, 0, imgBuffer.Length);
            Array.Copy(image, imgBuffer, Math.Min(image.Length, imgBuffer.Length));
            for (int y = 0; y < Grid; y++)
            {
                for (int x = 0; x < Grid; x++)
                {
                    template[y * Grid + x] = imgBuffer[(y * ImageHeight / Grid) * ImageWidth + x * ImageWidth / Grid];
                }
            }
            size = TemplateSize;
            return zkfperrdef.ZKFP_ERR_OK;
        }

        public static IntPtr DBInit()
        {
            IntPtr handle = new IntPtr(Interlocked.Increment(ref _lastDBHandle));
            _stores[handle] = new Dictionary<int, byte[]>();
            return handle;
        }

        public static int DBAdd(IntPtr dbHandle, int fid, byte[] regTemplate)
        {
            _stores[dbHandle][fid] = regTemplate.Take(TemplateSize).ToArray();
            return zkfperrdef.ZKFP_ERR_OK;
        }

        public static int DBIdentify(IntPtr dbHandle, byte[] template, ref int fid, ref int score)
        {
            int bestFid = 0;
            int bestScore = 0;
            foreach (KeyValuePair<int, byte[]> stored in _stores[dbHandle])
            {
                int storedScore = DBMatch(dbHandle, template, stored.Value);
                if (storedScore > bestScore)
                {
                    bestFid = stored.Key;
                    bestScore = storedScore;
                }
            }
            if (bestScore == 0)
            {
                return ZKFP_ERR_FAIL;
            }
            fid = bestFid;
            score = bestScore;
            return zkfperrdef.ZKFP_ERR_OK;
        }

        public static int DBMatch(IntPtr dbHandle, byte[] template1, byte[] template2)
        {
            int close = 0;
            for (int i = 0; i < TemplateSize; i++)
            {
                if (Math.Abs(template1[i] - template2[i]) <= 16)
                {
                    close++;
                }
            }
            int score = close * 100 / TemplateSize;
            return score >= MatchThreshold ? score : 0;
        }

        public static int DBMerge(IntPtr dbHandle, byte[] template1, byte[] template2, byte[] template3, byte[] regTemplate, ref int regTemplateLength)
        {
            for (int i = 0; i < TemplateSize; i++)
            {
                regTemplate[i] = (byte)((template1[i] + template2[i] + template3[i]) / 3);
            }
            regTemplateLength = TemplateSize;
            return zkfperrdef.ZKFP_ERR_OK;
        }

        public static string BlobToBase64(byte[] blob, int length)
        {
            return Convert.ToBase64String(blob, 0, length);
        }
    }
}
