/*
 * Two integer enums shared by the connection classes: MsgType tags the severity of each Log call,
 * from MSG (1) to TRACE (5), and ecErrors is the result code that Open, Close, Reopen and SendSms
 * return, with NO_ERRORS (0) as the only success value.
 */
using System;

namespace ARM
{
    public enum MsgType : int
    {
        MSG = 1,
        ERROR = 2,
        WARNING = 3,
        DEBUG = 4,
        TRACE = 5
    }

    /// <summary>
    /// Every value is given explicitly, and 18 and 19 are skipped, so the numbers after NoRequests
    /// do not follow on from ProcessDataExcption.
    /// </summary>
    public enum ecErrors : int
    {
        NO_ERRORS = 0,
        PacketTooShort = 1,
        BadStartChar = 2,
        BadProtocolConfig = 3,
        BadStopChar = 4,
        BadBufferPointer = 5,
        BadCheckSum = 6,
        SizeOutOfRange = 7,
        UnknownType = 8,
        BadLinkAddres = 9,
        BufferTooShort = 10,
        NotSuported = 11,
        BadNetworkStream = 12,
        ReadError = 13,
        MakePackError = 14,
        WriteError = 15,
        RequestFinished = 16,
        ProcessDataExcption = 17,
        NoRequests = 20,
        SyncMaxError = 21,
        Exception = 22,
        ConnectionTimeLimit = 23,
        WrongCommonAsduAdress = 24,
        FileOperationError = 25,
        NoClient = 26,
        CreateConnectionFail = 27,
        DataBaseParametrError = 28,
        CloseConnectionFail = 29,
        ParametrError = 30,
        PortNotFound = 31,
        UnknownResult = 32,
        InitError = 33,
        HandShakeError = 34,
        DataBaseConnectionError = 35,
        PortError = 36,
        DataBaseWriteError = 37,
        CloseDeviceError = 38,
        Cancel = 39,
        NotFullData = 40,
        CreateConnectionFail_Busy = 41,
        NoReadData = 42,
        CrcError = 43
    }
}
