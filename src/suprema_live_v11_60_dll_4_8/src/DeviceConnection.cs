/*
 * Base for device plug-ins: enums for device kinds and error codes, the payload of a
 * connection-error event, and the abstract DeviceConnection. DeviceConnection keeps the device's
 * id, name and ip plus a last-error code, which it turns into a Portuguese message. It writes
 * time-stamped lines to Trace and raises its two events through protected wrappers that subclasses
 * call. Every device operation is abstract, so a concrete reader has to supply a body for each
 * one.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;

namespace DeviceConnections
{
    /// <summary>
    /// Both device-kind enums hold only ZkUSB_SLK, with value 0, so fields of these types read as
    /// ZkUSB_SLK until assigned.
    /// </summary>
    public enum TimeTrackDevicesType
    {
        ZkUSB_SLK
    }

    public enum DevicesType
    {
        ZkUSB_SLK
    }

    /// <summary>
    /// Members take the values 0 to 5 in order. E_FAIL is 0, so a _lastError that was never
    /// assigned reads as E_FAIL and GetStringFromLastError returns the generic message.
    /// </summary>
    public enum LastError
    {
        E_FAIL,
        E_DEVICE_NOT_CONNECTED,
        E_DELETEENROLLEDDATA,
        E_STARTENROLLDATA,
        E_SETENROLLDATA,
        E_SETACCESSPERIODOFTIME
    }

    /// <summary>
    /// Carries one error report to OnErrorConnectingDevice handlers. All five properties are
    /// get-only and fixed by the constructor, so one handler cannot change what the next one sees.
    /// </summary>
    public class DeviceConnErrorEventArgs : EventArgs
    {
        public DeviceConnErrorEventArgs(string idDevice, string name, string ip, DateTime date, string error)
        {
            IdDevice = idDevice;
            Name = name;
            Ip = ip;
            Date = date;
            Error = error;
        }

        public string IdDevice { get; }
        public string Name { get; }
        public string Ip { get; }
        public DateTime Date { get; }
        public string Error { get; }
    }

    public abstract class DeviceConnection
    {
        /// <summary>
        /// Device identity: _name goes into every LogMessage line, and the three values are what a
        /// DeviceConnErrorEventArgs needs besides a date and a text.
        /// </summary>
        protected string _idDevice;
        protected string _name;
        protected string _ip;
        protected TimeTrackDevicesType _timeTrackDeviceType;
        protected DevicesType _deviceType;
        protected Hashtable _kspIdDevRelations;
        /// <summary>
        /// Not assigned in this class, so it stays false until a subclass sets it.
        /// </summary>
        protected bool _connected;
        protected LastError _lastError;
        protected string _lastErrorString;

        /// <summary>
        /// C# lets only the declaring class invoke an event, so subclasses raise this one through
        /// ErrorConnectingDevice.
        /// </summary>
        public event EventHandler<DeviceConnErrorEventArgs> OnErrorConnectingDevice;
        /// <summary>
        /// The string argument is whatever id DisconnectedDevice is given; the tests expect the
        /// idDevice passed to the constructor.
        /// </summary>
        public event EventHandler<string> OnDisconnectedDevice;

        /// <summary>
        /// The constructor is protected, so only a subclass can call it. Of its 26 arguments, the
        /// body copies idDevice, name and ip into the identity fields.
        /// </summary>
        protected DeviceConnection(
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
            bool serialConnection,
            string serialPort,
            string serialBaudRate,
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
            bool realTimeMovs)
        {
            _idDevice = idDevice;
            _name = name;
            _ip = ip;
        }

        /// <summary>
        /// Maps _lastError to the text reported to users. E_FAIL, and any value without its own
        /// case (including an integer cast outside 0 to 5), falls to the default message. Example:
        /// after _lastError is set to E_DELETEENROLLEDDATA, the result is the text the tests expect
        /// for a failed DeleteEnrollData.
        /// </summary>
        protected string GetStringFromLastError()
        {
            switch (_lastError)
            {
                case LastError.E_DEVICE_NOT_CONNECTED:
                    return "O equipamento não está ligado ou não suporta esta operação.";
                case LastError.E_DELETEENROLLEDDATA:
                    return "Não foi possível apagar a impressão digital do equipamento.";
                case LastError.E_STARTENROLLDATA:
                    return "Não foi possível iniciar o registo da impressão digital.";
                case LastError.E_SETENROLLDATA:
                    return "Não foi possível enviar a impressão digital para o equipamento.";
                case LastError.E_SETACCESSPERIODOFTIME:
                    return "Não foi possível definir o período de acesso no equipamento.";
                default:
                    return "A operação falhou no equipamento.";
            }
        }

        /// <summary>
        /// Sends one line to every Trace listener, stamped with local time in 24-hour form. With
        /// _name 'Leitor USB' and the message 'No device connected!', the line ends in '[Leitor
        /// USB] No device connected!', which the connect test searches for.
        /// </summary>
        protected void LogMessage(string message)
        {
            Trace.WriteLine(string.Format("{0:yyyy-MM-dd HH:mm:ss} [{1}] {2}", DateTime.Now, _name, message));
        }

        /// <summary>
        /// With no subscribers, the ?. makes this call a no-op. The sender is passed on unchanged,
        /// so handlers see whatever object the subclass gives.
        /// </summary>
        protected void ErrorConnectingDevice(object sender, DeviceConnErrorEventArgs e)
        {
            OnErrorConnectingDevice?.Invoke(sender, e);
        }

        /// <summary>
        /// idDevice is forwarded as the event argument without any check; a null reaches handlers
        /// as null.
        /// </summary>
        protected void DisconnectedDevice(object sender, string idDevice)
        {
            OnDisconnectedDevice?.Invoke(sender, idDevice);
        }

        /// <summary>
        /// A concrete reader must override every member from here on. That includes each form of
        /// the overload sets: three SetEnrollData, two SetUserInfo, two GetAllUserInfo, three
        /// SetCompleteUserInfo, two Restart and two UnlockDoor.
        /// </summary>
        public abstract bool ConnectCOM();
        public abstract bool Disconnect();
        public abstract bool CancelOperation();
        public abstract bool SetEnrollData(int dwEnrollNumber, int dwBackupNumber, int dwMachinePrivilege, string dwEnrollData, int dwPassword);
        public abstract bool SetEnrollData(int dwEnrollNumber, int dwBackupNumber, int dwMachinePrivilege, string dwEnrollData, int dwPassword, byte[] templateBytes);
        public abstract bool SetFace(int machineNumber, int dwEnrollNumber, int faceIndex, string strFaceData, int length);
        public abstract bool DeleteEnrollData(int dwEnrollnumber, int dwBackupNumber);
        public abstract bool StartEnroll(int userId, int fingerID);
        public abstract string ReadFingerPrint();
        /// <summary>
        /// Returns a table, not a string. The example and the tests read the Base64 'template' of
        /// row 0 and treat an empty table as no enrolment; the tests also expect an int 'index'
        /// column, as GenerateFingerStrTable builds.
        /// </summary>
        public abstract DataTable ReadFingerPrintZKUSBv10();
        public abstract bool SwitchRelay(string idDevice, int doorNumber, bool activate);
        public abstract bool InitSDK();
        public abstract bool SetUserInfo(int dwEnrollNumber, string name, string password, int privilege, bool enabled, string RFIDCardnumber, string startTime, string endTime);
        public abstract bool SetUserInfo(int dwEnrollNumber, string name, string password, int privilege, bool enabled, string RFIDCardnumber, bool hasAccess, string group, string startTime, string endTime);
        public abstract DataTable GetUserInfo(int dwEnrollNumber);
        public abstract DataTable GetAllUserInfo();
        public abstract DataTable GetAllUserInfo(bool getFingerPrint, bool getFaces, bool getPalm);
        public abstract int GetDeviceInfo(int dwInfo);
        public abstract string FirmwareVersion();
        public abstract bool StartIdentifyMode();
        public abstract bool EnableDevice(bool enable);
        public abstract bool Restart();
        public abstract bool ClearAdministrators();
        public abstract bool ClearLog(bool byPeriod, DateTime startDate, DateTime endDate);
        public abstract bool ClearAllData();
        public abstract bool SetDeviceTime(int timeZoneGMT);
        public abstract bool RemoveIDFromHashTable(string key);
        public abstract bool ConnectEthernet();
        public abstract bool CheckConnection();
        public abstract void SetCardNumber(int index, uint cardNumber);
        public abstract bool RefreshData();
        public abstract bool ReleaseMovimentsOnBuffer();
        public abstract bool StartRealTimeReads();
        public abstract bool StopRealTimeReads();
        public abstract bool UnlockDoor(int delay, int doorNumber);
        public abstract bool Beep(int delayMS);
        public abstract bool PlaySound(int index);
        public abstract bool ClearLCD();
        public abstract bool WriteToLCD(int row, int col, string text);
        public abstract int GetDeviceStatus(int dwInfo);
        public abstract DataTable GetGeneralLogData(bool byPeriod, DateTime startDate, DateTime endDate);
        public abstract string ProductCode();
        /// <summary>
        /// The tests expect the 'index' and 'template' columns here even when the table comes back
        /// empty.
        /// </summary>
        public abstract DataTable GetEnrollDataStr(int dwEnrollNumber, int dwEMachineNumber, int dwBackupNumber);
        public abstract bool SetAccessPeriodOfTime(DateTime startTime1, DateTime stopTime1, DateTime startTime2, DateTime stopTime2, DateTime startTime3, DateTime stopTime3);
        public abstract bool SetUserTZ(int enrollNumber, ArrayList timeZoneIds);
        public abstract bool EnableUser(int enrollNumber, bool enable);
        public abstract bool SetUserGroup(int enrollNumber, string idGroup, int userGroup);
        public abstract bool SetGroupTZ(int groupId, ArrayList timeZoneIds);
        public abstract bool SetTZInfo(int timeZoneNumber, Hashtable weekTimeZone);
        public abstract bool SetCompleteUserInfo(int enrollNumber, string name, int password, bool enabled, int privilege, uint RFIDCardnumber, int numberOfFingers, byte[] templates, int rfidCustomID, byte[] faceTemplates);
        public abstract bool SetCompleteUserInfo(int enrollNumber, string name, int password, bool enabled, int privilege, uint RFIDCardnumber, int numberOfFingers, byte[] templates, int rfidCustomID, int scheduleGroup, byte[] faceTemplates);
        /// <summary>
        /// This overload takes the card number as a string and the faces as a DataTable. The other
        /// two take a uint card number and face bytes, and only the middle one adds scheduleGroup.
        /// </summary>
        public abstract bool SetCompleteUserInfo(int enrollNumber, string name, int password, bool enabled, int privilege, string RFIDCardnumber, int numberOfFingers, byte[] templates, int cardCustomID, int scheduleGroup, DataTable dtFaces);
        public abstract DataTable GetNewRecords();
        public abstract bool Restart(string idDevice);
        public abstract bool UnlockDoor(string idDevice, int delay, int doorNumber, bool manualClosing);
        public abstract bool ReadCard();
        /// <summary>
        /// The 30 ints are three per day from Sunday to Saturday (21), plus three for each of three
        /// holiday sets (9).
        /// </summary>
        public abstract bool SetTimeZone(string idTimeZone, int Sun1, int Sun2, int Sun3, int Mon1, int Mon2, int Mon3, int Tue1, int Tue2, int Tue3, int Wed1, int Wed2, int Wed3, int Thu1, int Thu2, int Thu3, int Fri1, int Fri2, int Fri3, int Sat1, int Sat2, int Sat3, int Hol1Time1, int Hol1Time2, int Hol1Time3, int Hol2Time1, int Hol2Time2, int Hol2Time3, int Hol3Time1, int Hol3Time2, int Hol3Time3);
        public abstract bool SetUserAuthorize(string idEmployee, string idTimeZone, int AuthorizeDoorId);
        /// <summary>
        /// Four doors with six settings each (name, lock duration, punch time, sensor, status
        /// delay, lock flag) give 24 arguments, ordered door 1 to 4 within each setting.
        /// </summary>
        public abstract bool SetInBioConfigurations(string door1Name, string door2Name, string door3Name, string door4Name, int door1LockDuration, int door2LockDuration, int door3LockDuration, int door4LockDuration, int door1PunchTime, int door2PunchTime, int door3PunchTime, int door4PunchTime, string door1Sensor, string door2Sensor, string door3Sensor, string door4Sensor, int door1StatusDelay, int door2StatusDelay, int door3StatusDelay, int door4StatusDelay, bool door1Lock, bool door2Lock, bool door3Lock, bool door4Lock);
        public abstract string getDoorName();
        public abstract DataTable GetAllUserInfoInbioDoors(bool getFingerPrints, int doorsInBio);
        public abstract bool SetEnrollData(int dwEnrollNumber, int dwBackupNumber, int dwMachinePrivilege, string dwEnrollData, int dwPassword, byte[] templateBytes, int versionFingerPrint);
        public abstract string getWorkCode(string workCodeId);
        public abstract string setWorkCode(string workCodeId, string workCodeName);
        public abstract string deleteWorkCode(string workCodeId);
        public abstract bool setInbioParameters(string value);
        public abstract bool setInbioEvents(string value);
        public abstract bool deleteInbioEvents(string value);
        public abstract string ReadTag();
        public abstract bool WriteTag(string tagNumber);
        public abstract byte[] StartEnrollWithReturn(int userId, int fingerID);
        public abstract string ReadCardWithReturn();
        public abstract string ReadSystemInfo();
        public abstract string ReadConfig();
        public abstract bool SetConfigurations(bool dhcp, bool useServer, bool syncTime, string ipAddress, string gateway, string subnetMask, string serverIP, string port);
        public abstract bool setInbioMultiCard(string index, string doorId, string group1, string group2, string group3, string group4, string group5);
        public abstract bool deleteInbioMultiCard(string index, string group);
        public abstract bool SetPalm(int machineNumber, int dwEnrollNumber, int index, string template);
        /// <summary>
        /// The bool reports success and text comes back through strResult; C# requires every
        /// override to assign that out parameter before returning normally.
        /// </summary>
        public abstract bool InbioData(int type, string tableName, string data, string filter, string options, out string strResult);
        public abstract bool SendInbioInformation();
        public abstract string ScreenShot(string path);
        public abstract bool SendTextLedPanel(int window, string text, string color, int font);
        public abstract bool SendStaticTextLedPanel(int window, string text, string color, int font, int width, int height);
        public abstract bool SendPictureLedPanel(int window, int width, int height, string picture);
        public abstract bool SupremaRemoveDoor();
        public abstract bool SupremaAddDoor(string doorName, int timeout, int relay, int doorPort, int doorSwitchType);
        public abstract bool SupremaAuthConfig(string authMode, bool useServerMatching, bool useFullAccess, int authTimeout);
        public abstract bool SupremSystemConfig(int timezone, bool syncTime, bool useInterphone, bool keyEncrypted, bool useJobCode, bool useAlphanumericID, int cameraFrequency, bool secureTamper);
    }
}
