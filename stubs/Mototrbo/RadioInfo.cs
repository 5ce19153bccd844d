// Stand-in for the radio library (Mototrbo): the details of one radio, as read by RadioInfoController.
using System.Collections.Generic;
using System.Net;
using Mototrbo.Xcmp.Messages;

namespace Mototrbo
{
    public class RadioInfo
    {
        public uint ID { get; set; }
        public string SerialNumber { get; set; }
        public IPAddress LocalIPAddress { get; set; }
        public string RadioFwVer { get; set; }
        public string GobFWVer { get; set; }
        public string GobHWVer { get; set; }
        /// <summary>
        /// The application the option board runs; Undefined when the radio has no board.
        /// </summary>
        public StartVectorAddress GOBActiveApp { get; set; }
        /// <summary>
        /// The radio's system map: each device on it with its address.
        /// </summary>
        public KeyValuePair<DeviceType, ushort>[] SysmapArray { get; set; }

        /// <summary>
        /// Two entries for the same radio (same address and serial) are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as RadioInfo;
            return other != null && Equals(LocalIPAddress, other.LocalIPAddress) && SerialNumber == other.SerialNumber;
        }

        public override int GetHashCode()
        {
            return (LocalIPAddress == null ? 0 : LocalIPAddress.GetHashCode()) ^ (SerialNumber ?? string.Empty).GetHashCode();
        }
    }
}
