/*
 * Serializable settings: a port number, a log file setting and two string lists each paired with a
 * Count. The DefaultValue(-1) attributes only inform serializers; unset int properties still start
 * at 0.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DriverLib
{

	[Serializable]
	public class SeComSFSDK
	{
        [DefaultValue(-1)]
        public int PortNumber { get; set; }
        public string LogToFile { get; set; }
		public SupportedVID SupportedVID { get; set; }
		public AMSupportedHS AMSupportedHS { get; set; }
	}

	[Serializable]
	public class SupportedVID
	{
		[DefaultValue(-1)]
		public int Count { get; set; }
		public List<string> VID = new List<string>();
	}
	[Serializable]
	public class AMSupportedHS
	{
		[DefaultValue(-1)]
		public int Count { get; set; }
		public List<string> HeadsetModel = new List<string>();
	}
}
