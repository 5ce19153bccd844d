// Stand-in for the radio library (Mototrbo): finds the radios and reads their details. Where the
// library looks for radios on the PC's network adapters, this stand-in asks the addresses listed
// in the environment variable RADIO_ADDRESSES (comma-separated).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Mototrbo.Xcmp.Messages;
using Mototrbo.Xnl;

namespace Mototrbo.Controller
{
    public class RadioInfoController
    {
        private static readonly RadioInfoController _instance = new RadioInfoController();

        private RadioInfoController()
        {
        }

        public static RadioInfoController Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// One entry for each listed address whose radio answers; the others are skipped. The
        /// flag of the library's call has no use here.
        /// </summary>
        public ICollection<RadioInfo> GetRadioInfo(bool flag)
        {
            var radios = new List<RadioInfo>();
            var addresses = Environment.GetEnvironmentVariable("RADIO_ADDRESSES") ?? string.Empty;

            foreach (var address in addresses.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                try
                {
                    var radio = new RadioInfo { LocalIPAddress = IPAddress.Parse(address.Trim()) };
                    GetRadioXcmpInfo(radio, XnlConnection.Port);
                    radios.Add(radio);
                }
                catch (Exception)
                {
                }
            }

            return radios;
        }

        /// <summary>
        /// Reads the radio's details again into the given object; throws when it doesn't answer.
        /// </summary>
        public void GetRadioXcmpInfo(RadioInfo radio, ushort port)
        {
            var connection = XnlConnection.Open(radio.LocalIPAddress.ToString(), port);
            try
            {
                connection.Send(XnlOpcode.RadioInfoRequest);
                var frame = connection.Receive();
                if (frame == null || (XnlOpcode)frame.ReadByte() != XnlOpcode.RadioInfoReply)
                    throw new IOException("The radio at " + radio.LocalIPAddress + " sent no details.");

                radio.SerialNumber = frame.ReadString();
                radio.ID = frame.ReadUInt32();
                radio.RadioFwVer = frame.ReadString();
                radio.GobHWVer = frame.ReadString();
                radio.GobFWVer = frame.ReadString();
                radio.GOBActiveApp = (StartVectorAddress)frame.ReadUInt32();

                var sysmap = new KeyValuePair<DeviceType, ushort>[frame.ReadByte()];
                for (int i = 0; i < sysmap.Length; i++)
                    sysmap[i] = new KeyValuePair<DeviceType, ushort>((DeviceType)frame.ReadByte(), frame.ReadUInt16());
                radio.SysmapArray = sysmap;
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// The board's address in the system map; 0 when the radio has no board.
        /// </summary>
        public ushort GetGobAddress(KeyValuePair<DeviceType, ushort>[] sysmap)
        {
            foreach (var device in sysmap)
                if (device.Key == DeviceType.GobMcu)
                    return device.Value;

            return 0;
        }
    }
}
