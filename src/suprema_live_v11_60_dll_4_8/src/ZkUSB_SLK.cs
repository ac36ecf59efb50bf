/*
 * Adapts a USB fingerprint reader, driven through the zkfp2 library, to the DeviceConnection
 * interface. ConnectCOM initialises the library, opens the first reader, creates an in-memory
 * template database and sizes the image buffer. ReadFingerPrintZKUSBv10 then uses those handles
 * and buffers to take three matching captures, merge them into one template, store it in that
 * database and return it as Base64 in a DataTable. Disconnect shuts the library and device down.
 * Most other overrides either return a fixed value or throw inside their own try, so that their
 * catch records a LastError code, raises ErrorConnectingDevice and returns a default.
 */
using System;
using System.Collections;
using System.Data;
using libzkfpcsharp;
using DeviceConnections;
using System.Windows.Forms;
using AccessUtils;

namespace ZkUSB_SLK
{
    /// <summary>
    /// All reader and enrollment state lives in instance fields: the two handles, the capture
    /// buffers and the counters. Every call on one instance therefore works on the same buffers,
    /// and ConnectCOM has to succeed before a capture can use them.
    /// </summary>
    public class ZkUSB_SLK : DeviceConnection
    {
        /// <summary>
        /// Forwards every setting to the base constructor. Three base arguments are fixed here to
        /// false, null and an empty string, so callers of this class cannot set them.
        /// </summary>
        public ZkUSB_SLK(
            string idDevice,
            string name,
            string location,
            int password,
            string ip,
            int port,
            bool enable,
            int machineNumber,
            bool timeDevice,
            bool accessDevice,
            bool deleteMovimentsAfterImport,
            bool isIntegrated,
            bool needCardConversion,
            bool needSentTwoCards,
            int numberToAddTwoCards,
            bool useGroups,
            int addHoursInDaylightSavings,
            int deviceTimeZone,
            int valueAddInSummerTime,
            bool timeAndAccessMovementDefinedInDevice,
            bool exclusiveTaskDevice,
            int secondsToIgnoreMovementsFromIntegrationDevice,
            bool realTimeMovs) :
            base(idDevice, name, location, password, ip, port, enable, machineNumber, timeDevice, accessDevice,
                false, null, "", deleteMovimentsAfterImport, isIntegrated, needCardConversion, needSentTwoCards,
                numberToAddTwoCards, useGroups, addHoursInDaylightSavings, deviceTimeZone, valueAddInSummerTime,
                timeAndAccessMovementDefinedInDevice, exclusiveTaskDevice, secondsToIgnoreMovementsFromIntegrationDevice, realTimeMovs)
        {
            // Both type enums are set to ZkUSB_SLK so that this instance reports the same kind for
            // time tracking and for device handling.
            _timeTrackDeviceType = TimeTrackDevicesType.ZkUSB_SLK;
            _deviceType = DevicesType.ZkUSB_SLK;
            // The relations table starts empty for each new instance.
            _kspIdDevRelations = new Hashtable();
        }

        /// <summary>
        /// Holds the raw image that AcquireFingerprint fills. ConnectCOM allocates it as width
        /// times height bytes, so a 256 by 360 reader gives 92160 bytes. It stays null until a
        /// connect gets that far.
        /// </summary>
        private byte[] FPBuffer;
        /// <summary>
        /// Number of captures merged into one template. It sizes RegTmps, bounds the capture loop
        /// and feeds the "place the finger again" count.
        /// </summary>
        private const int REGISTER_FINGER_COUNT = 3;

        /// <summary>
        /// Handle returned by OpenDevice(0). IntPtr.Zero means no reader is open.
        /// </summary>
        private IntPtr mDevHandle = IntPtr.Zero;
        /// <summary>
        /// Handle of the in-memory template database from DBInit. Enrollment checks each capture
        /// against it with DBIdentify and adds every merged template to it with DBAdd.
        /// </summary>
        private IntPtr mDBHandle = IntPtr.Zero;
        /// <summary>
        /// Counts accepted captures in the current enrollment, from 0 up to REGISTER_FINGER_COUNT.
        /// It is reset at the start of each enrollment and again once the third capture is merged.
        /// </summary>
        int RegisterCount = 0;
        /// <summary>
        /// The initializer creates only the outer array, so its three entries stay null until
        /// ConnectCOM gives each one a 2048-byte buffer. Array.Copy into an entry depends on that
        /// having happened.
        /// </summary>
        byte[][] RegTmps = new byte[REGISTER_FINGER_COUNT][];
        /// <summary>
        /// Receives the merged template from DBMerge. Only its first cbRegTmp bytes are encoded.
        /// </summary>
        byte[] RegTmp = new byte[2048];
        /// <summary>
        /// Receives the template extracted from each capture before it is identified, matched and
        /// copied into RegTmps.
        /// </summary>
        byte[] CapTmp = new byte[2048];
        /// <summary>
        /// Works in both directions. It is passed in as the capacity of CapTmp, and after
        /// AcquireFingerprint the code uses it as the captured length for Array.Copy. It is set
        /// back to 2048 before every capture so that a short earlier capture does not shrink the
        /// next one.
        /// </summary>
        int cbCapTmp = 2048;
        /// <summary>
        /// Length of the merged template. The code uses the value left here after DBMerge as the
        /// byte count for BlobToBase64.
        /// </summary>
        int cbRegTmp = 0;
        /// <summary>
        /// Id for the next DBAdd. ConnectCOM resets it to 1 and each successful merge increments
        /// it, so the first enrollment after connecting is stored as 1 and the second as 2.
        /// </summary>
        int iFid = 1;
        /// <summary>
        /// Filled in ConnectCOM from the value GetParameters returns for code 1. Together with
        /// mfpHeight it sizes FPBuffer.
        /// </summary>
        private int mfpWidth = 0;
        private int mfpHeight = 0;
        #region errorHandling
        /// <summary>
        /// Both handlers have empty bodies, so attaching them to reader events has no effect.
        /// </summary>
        public void CtrlBioUSB_OnFingerLeaving(object sender, EventArgs e)
        {
        }

        public void CtrlBioUSB_OnFingerTouching(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Steps through Init, GetDeviceCount, OpenDevice(0) and DBInit, stopping at the first one
        /// that fails. Those failures only log and return false. ErrorConnectingDevice is raised
        /// only when something throws. On success, _connected becomes true and the enrollment
        /// buffers are ready.
        /// </summary>
        public override bool ConnectCOM()
        {
            try
            {
                // Any result other than ZKFP_ERR_OK leaves the device and database untouched and
                // goes to the "Initialize fail" branch, which logs the code.
                int result = zkfp2.Init();
                if (result == zkfperrdef.ZKFP_ERR_OK)
                {
                    // With no reader attached the count is 0, and the else branch calls Terminate
                    // to undo the Init above.
                    int cnt = zkfp2.GetDeviceCount();
                    if (cnt > 0)
                    {
                        // Opens index 0, so with several readers attached only the first is used.
                        if ((mDevHandle = zkfp2.OpenDevice(0)) == IntPtr.Zero)
                        {
                            LogMessage("OpenDevice fail");
                            this._connected = false;
                        }
                        else
                        {

                            // The database is created only after the device opens. If it fails,
                            // the device opened above is closed and its handle zeroed, so no
                            // half-open state is kept.
                            if ((mDBHandle = zkfp2.DBInit()) == IntPtr.Zero)
                            {
                                LogMessage("Init DB fail");

                                zkfp2.CloseDevice(mDevHandle);
                                mDevHandle = IntPtr.Zero;
                                this._connected = false;
                            }
                            else
                            {

                                // Resets the enrollment counters and the fid sequence so each
                                // connection starts from capture 0 and id 1.
                                RegisterCount = 0;
                                cbRegTmp = 0;
                                iFid = 1;

                                // Gives each RegTmps slot its own 2048-byte buffer, the same size
                                // as CapTmp, so a full capture always fits in one slot.
                                for (int i = 0; i < REGISTER_FINGER_COUNT; i++)
                                {
                                    RegTmps[i] = new byte[2048];
                                }
                                // GetParameters writes the value as 4 bytes and ByteArray2Int
                                // converts them. Size is set back to 4 before the second call
                                // because the first call receives it by ref and may change it.
                                byte[] paramValue = new byte[4];
                                int size = 4;
                                zkfp2.GetParameters(mDevHandle, 1, paramValue, ref size);
                                zkfp2.ByteArray2Int(paramValue, ref mfpWidth);

                                size = 4;
                                zkfp2.GetParameters(mDevHandle, 2, paramValue, ref size);
                                zkfp2.ByteArray2Int(paramValue, ref mfpHeight);

                                // Sizes the image buffer from the two values just read. It must
                                // come after both reads, since width times height with either one
                                // still 0 would give an empty buffer.
                                FPBuffer = new byte[mfpWidth * mfpHeight];

                                this._connected = true;
                            }
                        }
                    }
                    else
                    {
                        // Undoes the successful Init because no reader is available.
                        zkfp2.Terminate();
                        this._connected = false;
                        LogMessage("No device connected!");
                    }
                }
                else
                {
                    this._connected = false;
                    LogMessage("Initialize fail, ret=" + result + " !");
                }

                // Returns whichever value the branches above stored, so the result and _connected
                // always agree.
                return this._connected;
            }
            catch
            {
                // Exceptions from the library calls end up here. The connect reports E_FAIL
                // through ErrorConnectingDevice and returns false. _connected keeps whatever value
                // it had before.
                _lastError = LastError.E_FAIL;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Clears _connected first, then calls Terminate and CloseDevice on the stored handle and
        /// raises DisconnectedDevice. If any of these throws, the catch reports
        /// E_DEVICE_NOT_CONNECTED and returns false, and _connected stays false.
        /// </summary>
        public override bool Disconnect()
        {
            try
            {
                this._connected = false;
                zkfp2.Terminate();
                zkfp2.CloseDevice(mDevHandle);
                DisconnectedDevice(this, _idDevice);
                return true;
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Reports success without contacting the reader. Nothing inside the try throws, so the
        /// catch does not run.
        /// </summary>
        public override bool CancelOperation()
        {
            try
            {
                return true;
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        #endregion errorHandling


        #region User

        /// <summary>
        /// Both SetEnrollData overloads funnel into PerformSetEnrollData. This one passes an empty
        /// byte array as the template.
        /// </summary>
        public override bool SetEnrollData(int dwEnrollNumber, int dwBackupNumber, int dwMachinePrivilege, string dwEnrollData, int dwPassword)
        {
            return PerformSetEnrollData(dwEnrollNumber, dwBackupNumber, dwMachinePrivilege, dwEnrollData, dwPassword, new byte[0]);
        }

        /// <summary>
        /// Passes the caller's template bytes through unchanged.
        /// </summary>
        public override bool SetEnrollData(int dwEnrollNumber, int dwBackupNumber, int dwMachinePrivilege, string dwEnrollData, int dwPassword, byte[] templateBytes)
        {
            return PerformSetEnrollData(dwEnrollNumber, dwBackupNumber, dwMachinePrivilege, dwEnrollData, dwPassword, templateBytes);
        }

        /// <summary>
        /// Uses the pattern most overrides below share. The try throws at once, the catch sets
        /// _lastError, builds _lastErrorString from it, raises ErrorConnectingDevice with this
        /// device's id, name, IP and the current time, and then returns a default. Here that
        /// default is false.
        /// </summary>
        public override bool SetFace(int machineNumber, int dwEnrollNumber, int faceIndex, string strFaceData, int length)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// result starts at -1 and is never changed, so the check for 1 fails. The method always
        /// throws, reports E_DELETEENROLLEDDATA and returns false.
        /// </summary>
        public override bool DeleteEnrollData(int dwEnrollnumber, int dwBackupNumber)
        {
            try
            {
                int result = -1;
                if (result == 1)
                {
                    return true;
                }
                
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DELETEENROLLEDDATA;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Returns true without contacting the reader. Enrollment on this class runs through
        /// ReadFingerPrintZKUSBv10 instead.
        /// </summary>
        public override bool StartEnroll(int userId, int fingerID)
        {
            try
            {
                return true;
            }
            catch
            {
                _lastError = LastError.E_STARTENROLLDATA;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Returns false from the try, so neither SetEnrollData overload that calls it raises
        /// ErrorConnectingDevice or changes _lastError. They simply report failure.
        /// </summary>
        private bool PerformSetEnrollData(int dwEnrollNumber, int dwBackupNumber, int dwMachinePrivilege, string dwEnrollData, int dwPassword, byte[] templateBytes)
        {
            try
            {
                return false;
            }
            catch
            {
                _lastError = LastError.E_SETENROLLDATA;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// The try is empty, so this returns -1 for every input.
        /// </summary>
        private int GetUserIndex(int dwEnrollnumber, int index)
        {
            try
            {
            }
            catch
            {
                // Nothing
            }
            return -1;
        }



        /// <summary>
        /// Returns -1 for every index.
        /// </summary>
        private int GetEnrollNumber(int index)
        {
            return -1;
        }

        /// <summary>
        /// Always throws, records E_FAIL and returns an empty string. The capture path on this
        /// class is ReadFingerPrintZKUSBv10.
        /// </summary>
        public override string ReadFingerPrint()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_FAIL;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return string.Empty;
            }
        }

        /// <summary>
        /// Blocks until it has three matching captures, finds a duplicate, or gets a capture error.
        /// It relies on mDevHandle, mDBHandle, FPBuffer and the RegTmps slots from a successful
        /// ConnectCOM. It returns a table with an int "index" column and a string "template"
        /// column. The table holds one row when the merge and store succeed, and no rows when the
        /// finger is already stored or the merge fails.
        /// </summary>
        public override DataTable ReadFingerPrintZKUSBv10()
        {
            try
            {
                // Built before the loop, so the duplicate and merge-failure exits still return
                // these two columns with no rows.
                DataTable dt = new DataTable();
                dt.Columns.Add("index", typeof(int));
                dt.Columns.Add("template", typeof(string));
                // Starts each enrollment from zero, so an earlier run that stopped part way does
                // not leave stale captures counted.
                RegisterCount = 0;
                cbRegTmp = 0;
                // Loops until three captures are accepted. Each break below also ends it, and
                // there is no timeout, so the call waits as long as no finger is placed.
                while (RegisterCount < REGISTER_FINGER_COUNT)
                {
                    // Restores the full capacity because the previous AcquireFingerprint may have
                    // written a smaller length into cbCapTmp.
                    cbCapTmp = 2048;
                    // Writes the image into FPBuffer and the extracted template into CapTmp, with
                    // the template length going back through cbCapTmp.
                    int ret = zkfp2.AcquireFingerprint(mDevHandle, FPBuffer, CapTmp, ref cbCapTmp);
                    if (ret == zkfp.ZKFP_ERR_OK)
                    {
                        int score = 0;
                        int fid = 0;

                        // Searches every template already added to mDBHandle. A hit means this
                        // finger was enrolled earlier on the same connection, for example under
                        // fid 1.
                        ret = zkfp2.DBIdentify(mDBHandle, CapTmp, ref fid, ref score);
                        if (zkfp.ZKFP_ERR_OK == ret)
                        {
                            // Tells the user the finger is already registered to another user,
                            // then breaks, so the returned table has no rows.
                            System.Windows.Forms.MessageBox.Show("O dedo introduzido já se encontra registado noutro utilizador!");
                            break;
                        }
                        // The first capture is accepted without matching. Each later one is
                        // compared with the previous accepted capture, and a score of 0 or less
                        // rejects it.
                        if (RegisterCount > 0 && zkfp2.DBMatch(mDBHandle, CapTmp, RegTmps[RegisterCount - 1]) <= 0)
                        {
                            // Asks for the same finger three times. The capture is dropped and
                            // RegisterCount is unchanged, so the loop waits for another attempt at
                            // the same step.
                            System.Windows.Forms.MessageBox.Show("Tem de colocar o mesmo dedos 3 vezes!");
                        }
                        else
                        {
                            // Copies exactly cbCapTmp bytes into the slot for this step. A capture
                            // longer than 2048 bytes would not fit the slot.
                            Array.Copy(CapTmp, RegTmps[RegisterCount], cbCapTmp);

                            RegisterCount++;


                            // True on the third accepted capture, when RegisterCount goes from 2
                            // to 3.
                            if (RegisterCount >= REGISTER_FINGER_COUNT)
                            {

                                // Reset here so the counter is back at 0 whether or not the merge
                                // below succeeds.
                                RegisterCount = 0;
                                // Combines the three accepted captures into RegTmp. The code then
                                // treats cbRegTmp as the merged length.
                                if (zkfp.ZKFP_ERR_OK == (ret = zkfp2.DBMerge(mDBHandle, RegTmps[0],
                                    RegTmps[1], RegTmps[2], RegTmp, ref cbRegTmp)))
                                {
                                    // do the job with regtemp
                                    zkfp2.DBAdd(mDBHandle, iFid, RegTmp);
                                    // Advances the id so the next enrollment on this connection is
                                    // stored under a new fid, and DBIdentify can then flag this
                                    // finger as a duplicate.
                                    iFid++;

                                    // The index column is always 0. The template is the Base64 of
                                    // the first cbRegTmp bytes of RegTmp.
                                    dt.Rows.Add(new object[] { 0, zkfp2.BlobToBase64(RegTmp, cbRegTmp) });
                                }
                                else
                                {
                                }
                                // Ends the loop after the third capture whether or not the merge
                                // succeeded. A failed merge returns the table with no rows.
                                break;
                            }
                            else
                            {
                                // Shows how many captures remain. After the first accepted capture
                                // it shows 3 - 1 = 2, and after the second it shows 1.
                                System.Windows.Forms.MessageBox.Show(string.Format("Coloque o dedo novamente mais {0} vezes", (REGISTER_FINGER_COUNT - RegisterCount)));
                            }

                        }
                    }
                    else if (ret != zkfp.ZKFP_ERR_CAPTURE)
                    {
                        // Any capture result other than OK or ZKFP_ERR_CAPTURE aborts the
                        // enrollment. The catch then reports E_FAIL and returns a table with no
                        // columns.
                        throw new Exception();
                    }
                    else
                    {
                        // ZKFP_ERR_CAPTURE is treated as "no finger yet", so the loop polls again
                        // every 200 ms.
                        System.Threading.Thread.Sleep(200);
                    }
                }

                // Returns the table with its two columns, holding one row only after a successful
                // merge.
                return dt;
            }
            catch
            {
                _lastError = LastError.E_FAIL;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                // This table has neither columns nor rows, unlike the one returned after a
                // duplicate or failed merge.
                return new DataTable();
            }
        }

        #endregion


        
        #region Others

        /// <summary>
        /// Reports success for any door and state without sending anything to the reader.
        /// </summary>
        public override bool SwitchRelay(string idDevice, int doorNumber, bool activate)
        {
            try
            {
                return true;
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Always fails with E_DEVICE_NOT_CONNECTED and returns false. Setup for this class happens
        /// in ConnectCOM.
        /// </summary>
        public override bool InitSDK()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Always throws, raises the error event and returns false.
        /// </summary>
        public override bool SetUserInfo(int dwEnrollNumber, string name, string password, int privilege, bool enabled, string RFIDCardnumber, string startTime, string endTime)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }
        /// <summary>
        /// Raises the error event like the eight-argument overload, but returns true from its
        /// catch.
        /// </summary>
        public override bool SetUserInfo(int dwEnrollNumber, string name, string password, int privilege, bool enabled, string RFIDCardnumber, bool hasAccess, string group, string startTime, string endTime)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        /// <summary>
        /// Returns the DataTable created before the try. It has no columns or rows, and
        /// ErrorConnectingDevice has already been raised.
        /// </summary>
        public override DataTable GetUserInfo(int dwEnrollNumber)
        {
            DataTable dtUser = new DataTable();
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
            }
            return dtUser;
        }

        /// <summary>
        /// Same result as GetUserInfo: the error event is raised and an empty table without columns
        /// is returned.
        /// </summary>
        public override DataTable GetAllUserInfo()
        {
            DataTable dtUser = new DataTable();
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
            }
            return dtUser;
        }

        /// <summary>
        /// The three flags are not read. The result is the same empty table and error event as the
        /// overload without arguments.
        /// </summary>
        public override DataTable GetAllUserInfo(bool getFingerPrint, bool getFaces, bool getPalm)
        {
            DataTable dtUser = new DataTable();
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
            }
            return dtUser;
        }

        /// <summary>
        /// Raises the error event and returns -1 for every dwInfo.
        /// </summary>
        public override int GetDeviceInfo(int dwInfo)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return -1;
            }
        }

        /// <summary>
        /// Raises the error event and returns an empty string.
        /// </summary>
        public override string FirmwareVersion()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return string.Empty;
            }
        }

        /// <summary>
        /// Always fails. This class identifies fingers only through DBIdentify during enrollment.
        /// </summary>
        public override bool StartIdentifyMode()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Returns false for both values of enable after raising the error event.
        /// </summary>
        public override bool EnableDevice(bool enable)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Raises the error event and returns false.
        /// </summary>
        public override bool Restart()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Raises the error event and returns false.
        /// </summary>
        public override bool ClearAdministrators()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// The period arguments are not read. The call fails the same way for every range.
        /// </summary>
        public override bool ClearLog(bool byPeriod, DateTime startDate, DateTime endDate)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Fails without touching mDBHandle, so templates added during enrollment stay in the
        /// database.
        /// </summary>
        public override bool ClearAllData()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Raises the error event and returns false for every offset.
        /// </summary>
        public override bool SetDeviceTime(int timeZoneGMT)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Fails without touching _kspIdDevRelations, even when the key is present.
        /// </summary>
        public override bool RemoveIDFromHashTable(string key)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Always fails. This reader connects only through ConnectCOM.
        /// </summary>
        public override bool ConnectEthernet()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Returns true without checking _connected or the handles, so it also reports true before
        /// ConnectCOM or after Disconnect.
        /// </summary>
        public override bool CheckConnection()
        {
            return true;
        }

        /// <summary>
        /// Has no return value, so the error event and _lastError are the only signs of failure.
        /// </summary>
        public override void SetCardNumber(int index, uint cardNumber)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
            }
        }

        /// <summary>
        /// Raises the error event and returns false.
        /// </summary>
        public override bool RefreshData()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Raises the error event and returns false.
        /// </summary>
        public override bool ReleaseMovimentsOnBuffer()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Both real-time methods report success without starting or stopping anything.
        /// </summary>
        public override bool StartRealTimeReads()
        {
            return true;
        }

        public override bool StopRealTimeReads()
        {
            return true;
        }

        /// <summary>
        /// Raises the error event and returns false.
        /// </summary>
        public override bool UnlockDoor(int delay, int doorNumber)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Raises the error event and returns false.
        /// </summary>
        public override bool Beep(int delayMS)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Raises the error event and returns false.
        /// </summary>
        public override bool PlaySound(int index)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Raises the error event and returns false.
        /// </summary>
        public override bool ClearLCD()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Raises the error event and returns false.
        /// </summary>
        public override bool WriteToLCD(int row, int col, string text)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Raises the error event and returns -1, the same as GetDeviceInfo.
        /// </summary>
        public override int GetDeviceStatus(int dwInfo)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return -1;
            }
        }

        /// <summary>
        /// The period arguments are not read. The result is always an empty table without columns,
        /// after ErrorConnectingDevice has been raised.
        /// </summary>
        public override DataTable GetGeneralLogData(bool byPeriod, DateTime startDate, DateTime endDate)
        {
            DataTable output = new DataTable();
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
            }
            return output;
        }

        /// <summary>
        /// Raises the error event and returns an empty string.
        /// </summary>
        public override string ProductCode()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return string.Empty;
            }
        }

        public override DataTable GetEnrollDataStr(int dwEnrollNumber, int dwEMachineNumber, int dwBackupNumber)
        {
            // The table from AccessUtils.GenerateFingerStrTable is built before the try and
            // returned from the catch without rows being added, so callers still get that table's
            // schema.
            DataTable _dtFinger = AccessUtils.AccessUtils.GenerateFingerStrTable();
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return _dtFinger;
            }
        }

        /// <summary>
        /// Uses E_SETACCESSPERIODOFTIME rather than E_DEVICE_NOT_CONNECTED, and returns true after
        /// raising the error event.
        /// </summary>
        public override bool SetAccessPeriodOfTime(DateTime startTime1, DateTime stopTime1, DateTime startTime2, DateTime stopTime2, DateTime startTime3, DateTime stopTime3)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_SETACCESSPERIODOFTIME;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        /// <summary>
        /// Raises the error event, then returns true.
        /// </summary>
        public override bool SetUserTZ(int enrollNumber, ArrayList timeZoneIds)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        /// <summary>
        /// Raises the error event, then returns true, whatever the enable flag.
        /// </summary>
        public override bool EnableUser(int enrollNumber, bool enable)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        /// <summary>
        /// Raises the error event, then returns true.
        /// </summary>
        public override bool SetUserGroup(int enrollNumber, string idGroup, int userGroup)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        /// <summary>
        /// Raises the error event, then returns true.
        /// </summary>
        public override bool SetGroupTZ(int groupId, ArrayList timeZoneIds)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        /// <summary>
        /// Raises the error event, then returns true.
        /// </summary>
        public override bool SetTZInfo(int timeZoneNumber, Hashtable weekTimeZone)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        /// <summary>
        /// Raises the error event, then returns true.
        /// </summary>
        public override bool SetCompleteUserInfo(int enrollNumber, string name, int password, bool enabled, int privilege, uint RFIDCardnumber, int numberOfFingers, byte[] templates, int rfidCustomID, byte[] faceTemplates)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        /// <summary>
        /// Behaves the same as the overload without scheduleGroup: error event, then true.
        /// </summary>
        public override bool SetCompleteUserInfo(int enrollNumber, string name, int password, bool enabled, int privilege, uint RFIDCardnumber, int numberOfFingers, byte[] templates, int rfidCustomID, int scheduleGroup, byte[] faceTemplates)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        /// <summary>
        /// Unlike the other two overloads, this returns true with no exception and no error event.
        /// </summary>
        public override bool SetCompleteUserInfo(int enrollNumber, string name, int password, bool enabled, int privilege, string RFIDCardnumber, int numberOfFingers, byte[] templates, int cardCustomID, int scheduleGroup, DataTable dtFaces)
        {
            return true;
        }

        #endregion


        #region Functions that are old and not used
        /// <summary>
        /// The catch calls GetGeneralLogData, which fails the same way, so each call raises
        /// ErrorConnectingDevice twice. The last error is left as E_DEVICE_NOT_CONNECTED, and the
        /// result is an empty table without columns.
        /// </summary>
        public override DataTable GetNewRecords()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return GetGeneralLogData(false, DateTime.Now, DateTime.Now);
            }
        }

        /// <summary>
        /// Raises the error event, then returns true, unlike Restart without arguments, which
        /// returns false.
        /// </summary>
        public override bool Restart(string idDevice)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        /// <summary>
        /// Raises the error event, then returns true, unlike the two-argument UnlockDoor, which
        /// returns false.
        /// </summary>
        public override bool UnlockDoor(string idDevice, int delay, int doorNumber, bool manualClosing)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        /// <summary>
        /// Raises the error event and returns false.
        /// </summary>
        public override bool ReadCard()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// None of the schedule values are read. The method raises the error event, then returns
        /// true.
        /// </summary>
        public override bool SetTimeZone(
            string idTimeZone,
            int Sun1, int Sun2, int Sun3,
            int Mon1, int Mon2, int Mon3,
            int Tue1, int Tue2, int Tue3,
            int Wed1, int Wed2, int Wed3,
            int Thu1, int Thu2, int Thu3,
            int Fri1, int Fri2, int Fri3,
            int Sat1, int Sat2, int Sat3,
            int Hol1Time1, int Hol1Time2, int Hol1Time3,
            int Hol2Time1, int Hol2Time2, int Hol2Time3,
            int Hol3Time1, int Hol3Time2, int Hol3Time3)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        /// <summary>
        /// Raises the error event, then returns true.
        /// </summary>
        public override bool SetUserAuthorize(string idEmployee, string idTimeZone, int AuthorizeDoorId)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }


        /// <summary>
        /// Throws NotImplementedException out to the caller. Unlike the try/catch overrides, it
        /// raises no ErrorConnectingDevice and returns no default.
        /// </summary>
        public override bool SetInBioConfigurations(
            string door1Name, string door2Name, string door3Name, string door4Name,
            int door1LockDuration, int door2LockDuration, int door3LockDuration, int door4LockDuration,
            int door1PunchTime, int door2PunchTime, int door3PunchTime, int door4PunchTime,
            string door1Sensor, string door2Sensor, string door3Sensor, string door4Sensor,
            int door1StatusDelay, int door2StatusDelay, int door3StatusDelay, int door4StatusDelay,
            bool door1Lock, bool door2Lock, bool door3Lock, bool door4Lock)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Throws NotImplementedException to the caller.
        /// </summary>
        public override string getDoorName()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Throws NotImplementedException to the caller.
        /// </summary>
        public override DataTable GetAllUserInfoInbioDoors(bool getFingerPrints, int doorsInBio)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Unlike the other two SetEnrollData overloads, which return false quietly, this one
        /// records E_FAIL and raises the error event before returning false.
        /// </summary>
        public override bool SetEnrollData(
            int dwEnrollNumber,
            int dwBackupNumber,
            int dwMachinePrivilege,
            string dwEnrollData,
            int dwPassword,
            byte[] templateBytes,
            int versionFingerPrint)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_FAIL;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// These three work-code methods all throw NotImplementedException to the caller.
        /// </summary>
        public override string getWorkCode(string workCodeId)
        {
            throw new NotImplementedException();
        }

        public override string setWorkCode(string workCodeId, string workCodeName)
        {
            throw new NotImplementedException();
        }

        public override string deleteWorkCode(string workCodeId)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// These three methods all throw NotImplementedException to the caller.
        /// </summary>
        public override bool setInbioParameters(string value)
        {
            throw new NotImplementedException();
        }

        public override bool setInbioEvents(string value)
        {
            throw new NotImplementedException();
        }

        public override bool deleteInbioEvents(string value)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Raises the error event and returns an empty string.
        /// </summary>
        public override string ReadTag()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return "";
            }
        }

        /// <summary>
        /// Raises the error event and returns false.
        /// </summary>
        public override bool WriteTag(string tagNumber)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Returns null from the try, so no error event is raised. Callers need to handle null
        /// rather than an empty array.
        /// </summary>
        public override byte[] StartEnrollWithReturn(int userId, int fingerID)
        {
            try
            {
                return null;
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return null;
            }
        }

        /// <summary>
        /// Raises the error event and returns an empty string.
        /// </summary>
        public override string ReadCardWithReturn()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return "";
            }
        }
        /// <summary>
        /// Raises the error event and returns an empty string.
        /// </summary>
        public override string ReadSystemInfo()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return "";
            }
        }
        /// <summary>
        /// Raises the error event and returns an empty string.
        /// </summary>
        public override string ReadConfig()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return "";
            }
        }

        /// <summary>
        /// None of the network settings are read. The method raises the error event, then returns
        /// true.
        /// </summary>
        public override bool SetConfigurations(bool dhcp, bool useServer, bool syncTime, string ipAddress, string gateway, string subnetMask, string serverIP, string port)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        /// <summary>
        /// Raises the error event, then returns true.
        /// </summary>
        public override bool setInbioMultiCard(string index, string doorId, string group1, string group2, string group3, string group4, string group5)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        /// <summary>
        /// Raises the error event, then returns true.
        /// </summary>
        public override bool deleteInbioMultiCard(string index, string group)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        /// <summary>
        /// Raises the error event and returns false.
        /// </summary>
        public override bool SetPalm(int machineNumber, int dwEnrollNumber, int index, string template)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        public override bool InbioData(int type, string tableName, string data, string filter, string options, out string strResult)
        {
            // Assigned before the try because C# requires an out parameter to be set on every
            // path, including the catch that returns false.
            strResult = "";
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.E_DEVICE_NOT_CONNECTED;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// This method and every remaining one return a fixed value with no exception and no error
        /// event. They report true, or an empty string for ScreenShot.
        /// </summary>
        public override bool SendInbioInformation()
        {
            return true;
        }

        public override string ScreenShot(string path)
        {
            return "";
        }

        public override bool SendTextLedPanel(int window, string text, string color, int font)
        {
            return true;
        }

        public override bool SendStaticTextLedPanel(int window, string text, string color, int font, int width, int height)
        {
            return true;
        }

        public override bool SendPictureLedPanel(int window, int width, int height, string picture)
        {
            return true;
        }

        public override bool SupremaRemoveDoor()
        {
            return true;
        }

        public override bool SupremaAddDoor(string doorName, int timeout, int relay, int doorPort, int doorSwitchType)
        {
            return true;
        }

        public override bool SupremaAuthConfig(string authMode, bool useServerMatching, bool useFullAccess, int authTimeout)
        {
            return true;
        }

        public override bool SupremSystemConfig(int timezone, bool syncTime, bool useInterphone, bool keyEncrypted, bool useJobCode, bool useAlphanumericID, int cameraFrequency, bool secureTamper)
        {
            return true;
        }
        #endregion
    }
}
