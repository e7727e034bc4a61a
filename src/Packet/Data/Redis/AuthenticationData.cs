/*
 * Keeps an account's device type, auth key, crypto key and two timestamps, and checks a presented
 * key against the stored one. Initialize sets both keys to empty and builds both times with
 * DateUtility.XMLSafeConvertToDateTime from DateTime.MinValue.
 */
using System;
using VELDANIA;
using Packet.Define;

namespace Packet.Data.Redis
{
	public class AuthenticationData
	{
		public enum eAuthKeyCheckResult
		{
			SUCCEED = 0,
			EXPIRED_UPDATE_TIME = 1,
			INVALID_AUTH_KEY = 2,
		}

		public AuthenticationData()
		{
			Initialize();
		}

		public long AccountSN { get; set; }
		public eDeviceType DeviceType { get; set; }
		public string AuthKey { get; set; }
		public DateTime AuthKeyUpdateDateTime { get; set; }
		public string CryptoKey { get; set; }
		public DateTime RegDateTime { get; set; }

		public void Initialize()
		{
			AccountSN = 0;
			DeviceType = eDeviceType.MAX;
			AuthKey = string.Empty;
			AuthKeyUpdateDateTime = DateUtility.XMLSafeConvertToDateTime(DateTime.MinValue, false);
			CryptoKey = string.Empty;
			RegDateTime = DateUtility.XMLSafeConvertToDateTime(DateTime.MinValue, false);
		}

		public eAuthKeyCheckResult CheckAuthKey(string authKey)
		{
			// The age check runs before the key check, so an entry older than 3600 seconds returns
			// EXPIRED_UPDATE_TIME even when the key matches. For example, a key updated at 10:00
			// fails once DateTime.Now passes 11:00.
			if (AuthKeyUpdateDateTime.AddSeconds(3600) < DateTime.Now)
			{
				return eAuthKeyCheckResult.EXPIRED_UPDATE_TIME;
			}

			// This uses plain string equality, so the comparison is case-sensitive.
			if (authKey != AuthKey)
			{
				return eAuthKeyCheckResult.INVALID_AUTH_KEY;
			}

			return eAuthKeyCheckResult.SUCCEED;
		}
	}
}
