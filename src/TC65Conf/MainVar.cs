/*
 * Shared static state: the current task id and type, plus display lists for connection types and
 * baud rates.
 */
namespace TC65Conf
{
    public static class MainVar
    {
        public static int curTaskId;
        public static int curTaskType;

        public static string[] conType = { "COM порт", "Модем", "TCP/IP" };
        public static string[] baudrates = { "460800", "230400", "115200", "57600", "38400", "19200", "9600", "4800", "2400", "1200" };

    }
}
