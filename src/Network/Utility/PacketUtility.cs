/*
 * Converts between packet objects and a comma-separated text form "packetId,accountSN,data".
 * ExtractPacketHeader splits incoming text into a RequestParameter, and Unmarshal then turns that
 * parameter's PacketId and PacketData into a packet, so the two are called in that order. Marshal
 * and GetPacketString build the same three-field text from a packet. Both directions pick the
 * marshaller's key through GetCryptoKey, so a packet id is encoded and decoded with the same key.
 * Null arguments make the text side return an empty string and the object side return null.
 */
namespace Network.Utility
{
    using System;

    using Network.Base;

    using global::Packet;
    using global::Packet.Base;

    public static class PacketUtility
    {
        #region delegate

        /// <summary>
        /// Format-style logging callback; ExtractPacketHeader calls it only from its exception
        /// handler, and only when one is supplied.
        /// </summary>
        public delegate void LOG_FUNC(String format, params object[] args);
        #endregion delegate

        #region public static method

        /// <summary>
        /// Splits on the first two commas only. For example, "12,ABC,{"a":1,"b":2}" gives PacketId
        /// from 12, AccountSN "ABC" and PacketData "{"a":1,"b":2}", because later commas stay
        /// inside the data. It returns false when a comma is missing, the id text is empty or the
        /// id maps to ePacketId.Max. Any exception, such as a null string, a non-numeric id or a
        /// null requestParameter, is caught and also returns false. Fields set before a failure
        /// stay written.
        /// </summary>
        public static Boolean ExtractPacketHeader(String requestParameterString, ref RequestParameter requestParameter, LOG_FUNC logger = null)
        {
            // Each step updates this before running, so the logged message names the step that
            // threw.
            var traceMessage = String.Empty;
            try
            {
                ////////////////////////////////////////////////////////////////
                // 01. Create variables.
                traceMessage = "Create variables";
                var index = 0;
                var posCurrent = -1;

                ////////////////////////////////////////////////////////////////
                // 02. Find a packet id.
                traceMessage = "Extract a packet id";
                posCurrent = requestParameterString.IndexOf(',');
                if (posCurrent == -1)   // The format of the requestParameterString is invalid.
                {
                    return false;
                }
                traceMessage = "requestParameterString.Substring(1)";
                // With index at 0, the length posCurrent takes everything before the first comma;
                // ",x,y" yields an empty id and is rejected below.
                var packetIdString = requestParameterString.Substring(index, posCurrent);
                if (packetIdString.Length == 0) // The packetIdString is empty or null.
                {
                    return false;
                }
                traceMessage = "EnumUtility.ParseEnum";
                // Convert.ToInt32 throws on non-numeric text and is handled by the catch.
                // ePacketId.Max is passed as the fallback and is rejected as an invalid id right
                // after.
                requestParameter.PacketId = VELDANIA.EnumUtility.ParseEnum<ePacketId>(Convert.ToInt32(packetIdString), ePacketId.Max);
                if (requestParameter.PacketId == ePacketId.Max) // The packetId is invalid value.
                {
                    return false;
                }

                ////////////////////////////////////////////////////////////////
                // 03. Find a account id.
                traceMessage = "Extrace account id";
                // Skip past the first comma and search for the second from there.
                index = posCurrent + 1;
                posCurrent = requestParameterString.IndexOf(',', index);
                if (posCurrent == -1)   // The format of the requestParameterString is invalid.
                {
                    return false;
                }
                traceMessage = "requestParameterString.Substring(2)";
                // Unlike the packet id, the account part has no length check, so "12,,data" gives
                // an empty AccountSN and still succeeds.
                requestParameter.AccountSN = requestParameterString.Substring(index, posCurrent - index);

                ////////////////////////////////////////////////////////////////
                // 05. Find packet data
                traceMessage = "Extract packet data";
                index = posCurrent + 1;
                // Everything after the second comma; text ending in that comma gives an empty
                // PacketData.
                requestParameter.PacketData = requestParameterString.Substring(index);
            }
            catch (Exception exception)
            {
                if (logger != null)
                {
                    logger("PacketUtility.ExtractPacketHeader Exception (TraceMessage: {0}, Message: {1})", traceMessage, exception.Message);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns createdCryptoKey only when the packet manager has constraint info for the id and
        /// it is marked encrypted; an unknown id or an unencrypted one gets the fixed default
        /// string. packetManager is dereferenced without a check, so callers test it for null
        /// first.
        /// </summary>
        public static String GetCryptoKey(IPacketManager packetManager, ePacketId packetId, String createdCryptoKey)
        {
            var cryptoKey = "DEFAULT_CRYPTO_KEY_PLACEHOLDER";
            var packetInfo = packetManager.FindPacketConstraintInfo(packetId);
            if (packetInfo != null && packetInfo.IsEncrypted == true)
            {
                cryptoKey = createdCryptoKey;
            }
            return cryptoKey;
        }

        /// <summary>
        /// Checks every reference argument except accountSN, which String.Format writes as an empty
        /// field when null, and then encodes with the key GetCryptoKey picks for this packet's id.
        /// </summary>
        public static String Marshal(Network.Base.IMarshaller marshaller, IPacketManager packetManager, IPacket packet, String accountSN, String createdCryptoKey)
        {
            if (marshaller == null)
            {
                return String.Empty;
            }

            if (packetManager == null)
            {
                return String.Empty;
            }

            if (packet == null)
            {
                return String.Empty;
            }

            return PacketUtility.GetPacketString(marshaller, packet, accountSN, PacketUtility.GetCryptoKey(packetManager, packet.GetPacketId(), createdCryptoKey));
        }

        public static String GetPacketString(Network.Base.IMarshaller marshaller, IPacket packet, String accountSN, String cryptoKey)
        {
            if (marshaller == null)
            {
                return String.Empty;
            }

            if (packet == null)
            {
                return String.Empty;
            }

            // The id is written as its integer value because ExtractPacketHeader reads the first
            // field back with Convert.ToInt32.
            return String.Format("{0},{1},{2}", (Int32)packet.GetPacketId(), accountSN, marshaller.Marshal(packet, cryptoKey));
        }

        /// <summary>
        /// Expects a RequestParameter filled by ExtractPacketHeader. It chooses the key by the same
        /// rule as Marshal, so encrypted ids are decoded with createdCryptoKey and the rest with
        /// the default.
        /// </summary>
        public static IPacket Unmarshal(Network.Base.IMarshaller marshaller, IPacketManager packetManager, RequestParameter requestParameter, String createdCryptoKey)
        {
            if (marshaller == null)
            {
                return null;
            }

            if (packetManager == null)
            {
                return null;
            }

            if (requestParameter == null)
            {
                return null;
            }

            var cryptoKey = PacketUtility.GetCryptoKey(packetManager, requestParameter.PacketId, createdCryptoKey);
            IPacket packet = marshaller.Unmarshal(requestParameter.PacketId, requestParameter.PacketData, cryptoKey, packetManager);
            return packet;
        }
        #endregion public static method
    }
}
