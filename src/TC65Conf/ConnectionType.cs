namespace TC65Conf
{
    public enum ConnectionType
    {
        ctSerial2Modem = (int)sDevice.DeviceType.TC65
    }
}
